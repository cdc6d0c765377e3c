/*
 * Runs one store card for a character level. Update moves the card through a Selected or
 * Unselected state: it eases the scale toward 1.1 times the start scale and fades the ambient
 * sprite in or out. Select and Deselect switch that state, show the play or coin-buy button
 * according to isLocked and isPurchasing, and start or stop a staggered reveal of the rank icons.
 * A coin purchase starts with PurchaseWithCoins and ends with either CancelPurchasingWithCoins or
 * Purchasing; Purchasing spends the coins, saves and backs up game data and runs the unlock
 * animation. Reset equips the character's saved weapon and returns the card to its unselected
 * look, relying on startScale from Initiate_Getting_Start_Scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]

public class StoreItem : MonoBehaviour
{   // 1. STATE CONTROL
    private enum State { Selected, Unselected };
    /// <summary>
    /// The card starts Unselected, so until Select is called Update only runs the hide and shrink
    /// steps, and these change nothing while alpha is 0 and the scale is at its start.
    /// </summary>
    private State state = State.Unselected;
    
    // _____________________ ВАЖНО ДЛЯ НАСТРОЙКИ
    [Header("Buttons")] 
    public Button2D play;      public Button2D cashBuy;
    public Button2D coinsBuy; public Button2D accept;
    public Button2D achievementButton;
    /// <summary>
    /// Ranks whose index is below this value are drawn unlocked; for example, rank 2 unlocks
    /// ranks[0] and ranks[1].
    /// </summary>
    public int rank; // Current number of PASSED levels.
    public SpriteRenderer screenOfLevel;
    public SpriteRenderer spriteOfLock;
    public Sprite spriteOfLockUnlocked;
    public Sprite spriteOfLockLocked;
    public Animation playButtomAnimation;
    public Animation acceptButtonAnimation;
    public int coinsPrise;
    public float cashPrise; 
    // 2. Calsulations for scaling and transparent
    public string Name;
    public int hero_id;      
    public bool isSelected = false; 
    public bool isLocked;
    // 3. color info
    public SpriteRenderer ambient;
    public SpriteRenderer buttonPlay;
    public SpriteRenderer buttonCoinBuy;
    public MeshRenderer shadow;
    public int position; // storeItems array order.
    public TextMesh cashPriseTextComponent;
    public TextMesh coinsPriseTextComponent;
    public StoreItemRank[] ranks;
    /// <summary>
    /// Kept so that Ranks_Hide can stop a reveal that is still stepping through the ranks.
    /// </summary>
    private IEnumerator showRanksCoroutine;
    public GameObject animatedCharacter;
    public Transform characterTransform;
    public StoreCharacterAnimation storeCharacterAnimation;
    /// <summary>
    /// Holds the ambient sprite's alpha, which the fade procedures step each frame; the RGB
    /// channels stay white.
    /// </summary>
    private Color dynamicColor;
    private Vector3 scale;
    private Vector3 bigScale;
    private Vector3 startScale;
    /// <summary>
    /// True between PurchaseWithCoins and its confirm or cancel; while it is set,
    /// Initiate_Show_Available_Buttons does not bring the coin button back over the accept
    /// animation.
    /// </summary>
    private bool isPurchasing = false;

    public void Initiate_Getting_Start_Scale()
    {
        // The baseline is read from lossyScale, the world scale, while the scaling procedures
        // later write to localScale.
        scale = transform.lossyScale; startScale = scale; 
        // For example, a start scale of (1,1,1) gives a selected target of (1.1,1.1,1.1).
        bigScale = startScale * 1.1f;
    }

    public void Configure_Sprites(Sprite ambientSprite, Sprite screenSprite)
    {
        ambient.sprite = ambientSprite; screenOfLevel.sprite = screenSprite;
    }

	// Use this for initialization
	void Start ()
	{
	    // White with alpha 0, so the ambient sprite starts invisible and only fades in on
	    // selection.
	    dynamicColor = new Color(1, 1, 1, 0);
	    ambient.color = dynamicColor;
        isPurchasing = false;
        initiate_Setup_Sorting_layers();
	}
    
	// Update is called once per frame
	void Update ()
	{
        // Runs every frame; each procedure stops changing values once it reaches its target, so in
        // the steady state only the checks run.
        switch (state)
        {
            case State.Selected:
                Procedure_Transparent_Showing_Elements();
                Procedure_Scaling_Item_Up();
                break;

            case State.Unselected:
                Procedure_Transparent_Hiding_Elements();
                Procedure_Scaling_Item_Down();
                break;
        }
    }

    private void Ranks_Show()
    {
        // The enumerator is stored before it is started so the same instance can later be passed
        // to StopCoroutine.
        showRanksCoroutine = Ranks_Show_Coroutine();
        StartCoroutine(showRanksCoroutine);
    }

    private void Ranks_Hide()
    {
        // Null until the first reveal, so a card that was never shown skips StopCoroutine.
        if (showRanksCoroutine != null)
        {
            StopCoroutine(showRanksCoroutine);    
        }

        // _____________________ COLORING
        for (int i = 0; i < ranks.Length; i++)
        {
            ranks[i].Hide();
        }

        // Hidden here and reactivated only when a reveal runs to completion.
        achievementButton.gameObject.SetActive(false);
    }

    IEnumerator Ranks_Show_Coroutine()
    {
        // _____________________ COLORING
        for (int i = 0; i < ranks.Length; i++)
        {   
            ranks[i].Show();
            // Show followed by Unlock recolours the icon; ranks at or above rank keep whatever
            // colour they already had.
            if (i < rank) ranks[i].Unlock();
            // Waits 0.1 s between icons, so five ranks take about half a second before the
            // achievement button appears.
            yield return new WaitForSeconds(0.1f);
        }
        achievementButton.gameObject.SetActive(true);
    }


    public void Reset()
    {
        // получаем компонент, если еще не получали
        if (storeCharacterAnimation == null)
        {
            // Fetched lazily from animatedCharacter and cached in the field for later calls.
            storeCharacterAnimation = animatedCharacter.gameObject.GetComponent<StoreCharacterAnimation>();
        }

        // выбираем оружие
        string equippedWeapon = string.Empty;
        // Switches on the GameObject's name, not the Name field, to choose which character's saved
        // weapon to read; a name that matches no case leaves equippedWeapon empty.
        switch (name)
        {
            case "Bridge":
                equippedWeapon = Collector.GameComponent.gameData.bridgeCharacter.selectedWeapon;
                break;
            case "Nazi":
                equippedWeapon = Collector.GameComponent.gameData.naziCharacter.selectedWeapon;
                break;
            case "Prison":
                equippedWeapon = Collector.GameComponent.gameData.prisonCharacter.selectedWeapon;
                break;
            case "Swat":
                equippedWeapon = Collector.GameComponent.gameData.swatCharacter.selectedWeapon;
                break;
            case "Zombie":
                equippedWeapon = Collector.GameComponent.gameData.zombieCharacter.selectedWeapon;
                break;
            case "Tramp":
                equippedWeapon = Collector.GameComponent.gameData.trampCharacter.selectedWeapon;
                break;
            case "China":
                equippedWeapon = Collector.GameComponent.gameData.chinaCharacter.selectedWeapon;
                break;
            case "PPAP":
                // This character's data can be null, so it is created on demand before its weapon
                // is read.
                if (Collector.GameComponent.gameData.ppapCharacter == null) Collector.GameComponent.gameData.Force_CreateDataForPPAP();
                equippedWeapon = Collector.GameComponent.gameData.ppapCharacter.selectedWeapon;
                break;
            case "Haloween":
                if (Collector.GameComponent.gameData.haloweenCharacter == null) Collector.GameComponent.gameData.Force_CreateDataForHaloween();
                equippedWeapon = Collector.GameComponent.gameData.haloweenCharacter.selectedWeapon;
                break;
        }

        // определяем, есть ли оружие в хранилище
        if (Collector.weaponStorage.GetWeaponByName(equippedWeapon) != null)
        {
            // Equips only when the storage returns a weapon for that name; an empty or unknown
            // name leaves the current weapon in place.
            GameObject weapon = Collector.weaponStorage.GetWeaponByName(equippedWeapon);
            storeCharacterAnimation.EquipWeapon(weapon);
        }

        // возвращаем все в первоначальное состояние
        isPurchasing = false;
        dynamicColor = new Color(1, 1, 1, 0);
        ambient.color = dynamicColor;

        // Snaps straight to the start scale so the card does not ease down from an enlarged size.
        transform.localScale = startScale;
        scale = startScale;
        
        // Deselect sets the Unselected state and hides the buttons and ranks. The ambient object
        // is then switched off directly, because alpha is already 0 and the fade-out step that
        // would deactivate it never runs.
        Deselect();
        ambient.gameObject.SetActive(false);

        // подсветка, если он находится в блоке
        if (!isLocked)
        {
            // For an unlocked card, the lock sprite is made fully transparent and the screenshot
            // is shown at full colour; a locked card keeps its current look.
            Color color = spriteOfLock.color;
            color.a = 0;
            spriteOfLock.color = color;
            screenOfLevel.color = new Color(255, 255, 255, 255);
        } 
    }

    private void Text()
    {
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!");
    }
    
    // ФУНКЦИИ ДЛЯ МЕНЕДЖЕРА
    public void Init_Price(int coins, float cash)
    {
        coinsPrise = coins; cashPrise = cash; 
        // Only the coin price is displayed, prefixed with "@"; the cash price is stored but not
        // shown.
        coinsPriseTextComponent.text = "@" + coins;
    }

    public void Init_Coins_Price(int coins)
    {
        coinsPrise = coins;
        // Unlike Init_Price, this shows the bare number with no prefix.
        coinsPriseTextComponent.text = coins.ToString();
    }

    public void PurchaseWithCoins()
    {
        Debug.Log(buttonCoinBuy.gameObject.activeInHierarchy);
        Debug.Log("Item.PurchaseWithCoins");
        // Marks a purchase as in progress and swaps the coin button for the accept animation;
        // Purchasing or CancelPurchasingWithCoins ends this state.
        isPurchasing = true;
        buttonCoinBuy.gameObject.SetActive(false);
        acceptButtonAnimation.gameObject.SetActive(true);
        acceptButtonAnimation.Play();
        Debug.Log(buttonCoinBuy.gameObject.activeInHierarchy);
    }

    public void CancelPurchasingWithCoins()
    {
        // Does nothing unless a coin purchase is pending, so a cancel without one changes nothing.
        if(isPurchasing)
        {
         isPurchasing = false;
         acceptButtonAnimation.Stop();
         acceptButtonAnimation.gameObject.SetActive(false);
         buttonCoinBuy.gameObject.SetActive(true); 
        }
    }

    /// <summary>
    /// When cash_purchasing is false, this also stops the accept animation and spends coinsPrise; a
    /// cash purchase skips both steps. Both paths then hide the coin button, play the play-button
    /// animation, start the unlock coroutine and save and back up game data.
    /// </summary>
    public void Purchasing(bool cash_purchasing = false)
    {
        Debug.Log("Item.Purchasing");
        isPurchasing = false;
        isLocked = false;
        if(!cash_purchasing)
        {
         acceptButtonAnimation.Stop();
         acceptButtonAnimation.gameObject.SetActive(false);
         Collector.GameComponent.GameData_Spend_Coins(coinsPrise);
        }
        buttonCoinBuy.gameObject.SetActive(false);
        // The play button appears only if the card is still selected.
        if (isSelected) buttonPlay.gameObject.SetActive(true);
        playButtomAnimation.Play();        
        StartCoroutine(Unlocking_Coroutine());
        Collector.GameComponent.GameData_SaveGameData();
        Collector.GameComponent.GameData_BackupGameData();
    }

    /// <summary>
    /// Unlocks instantly, with no animation, no save and no coin spending, unlike Purchasing.
    /// </summary>
    public void Unlock()
    {
        spriteOfLock.gameObject.SetActive(false);
        isLocked = false;
        Initiate_Hide_Buttons();
        // The buttons are hidden first and then shown again for the new unlocked state, but only
        // if the card is selected.
        if (isSelected) Initiate_Show_Available_Buttons();
        Color(false);
    }

    public void Color(bool is_locked)
    {
        if (is_locked)
        {
            // Locked levels get a dark grey, partly transparent screenshot; unlocked levels get
            // full white.
            screenOfLevel.color = new Color32(45,45,45,200);
        }
        else
        {
            screenOfLevel.color = new Color32(255, 255, 255, 255);
        }
    }

    public void Select()
    {
        this.isSelected = true;
        state = State.Selected;
        Initiate_Show_Available_Buttons();
        // Locked cards show no rank icons.
        if (!isLocked) Ranks_Show();
    }

    public void Deselect()
    {
        this.isSelected = false;
        state = State.Unselected;
        Initiate_Hide_Buttons();
        Ranks_Hide();
    }

    void initiate_Setup_Sorting_layers()
    {
        shadow.sortingLayerName = "characters";
    }

    void Initiate_Show_Available_Buttons()
    {
       // A locked card gets the coin-buy button instead of play, unless a coin purchase is
       // pending; an unlocked card gets the play button only.
       if (isLocked)
       {
            buttonPlay.gameObject.SetActive(false);
            if(!isPurchasing) buttonCoinBuy.gameObject.SetActive(true);
       }
       else
       {
           buttonPlay.gameObject.SetActive(true);
           buttonCoinBuy.gameObject.SetActive(false);
       }

       // Activates the ambient object so that the fade-in driven by Update becomes visible.
       if (isSelected) ambient.gameObject.SetActive(true);
    }

    void Initiate_Hide_Buttons()
    {
        buttonPlay.gameObject.SetActive(false);
        buttonCoinBuy.gameObject.SetActive(false);
        acceptButtonAnimation.gameObject.SetActive(false);
    }

    void Procedure_Scaling_Item_Up()
    {
        // Stops once x is within 0.01 of the target. Lerp with a factor of deltaTime*10 closes
        // about 16% of the remaining gap per frame at 60 fps.
        if (scale.x < bigScale.x - 0.01f)
        {
            scale = Vector3.Lerp(scale, bigScale, Time.deltaTime * 10f);
            transform.localScale = scale;
        }
    }

    void Procedure_Scaling_Item_Down()
    {
        if (scale.x > startScale.x + 0.01f)
        {
            scale = Vector3.Lerp(scale, startScale, Time.deltaTime * 10f);
            transform.localScale = scale;
        }
    }

    void Procedure_Transparent_Showing_Elements()
    {
        if (dynamicColor.a < 1f)
        {
            // Alpha rises by 3 per second, so a full fade-in takes about a third of a second.
            dynamicColor.a += Time.deltaTime * 3f;
            ambient.color = dynamicColor;
        }
    }

    void Procedure_Transparent_Hiding_Elements()
    {
        if (dynamicColor.a > 0f)
        {
            dynamicColor.a -= Time.deltaTime * 3f;
            ambient.color = dynamicColor;
            // Deactivates the ambient object once it is fully faded;
            // Initiate_Show_Available_Buttons turns it back on at the next selection.
            if (dynamicColor.a <= 0f) ambient.gameObject.SetActive(false);
        }
    }

    IEnumerator Unlocking_Coroutine()
    {
        Collector.soundComponent.Play_Purchasing();

        float timer = 0f;
        Color colorOfLock = spriteOfLock.color;
        Color colorObBg = screenOfLevel.color;
        // The lock sprite switches to the open icon at once and is held for 0.5 s before fading.
        Collector.StoreComponent.Initialize_Purchasing_Effect();
        spriteOfLock.sprite = spriteOfLockUnlocked;
        while (timer < 0.5f)
        {
            timer += Time.deltaTime;
            yield return null;
        }

        timer = 0;
        // Over the next second the lock fades at 2 alpha per second and the screenshot channels
        // brighten at the same rate. For example, a locked channel of 45/255 ≈ 0.18 reaches 1
        // after about 0.41 s.
        while (timer < 1f)
        {
            timer += Time.deltaTime;
            colorOfLock.a -= Time.deltaTime * 2f;
            spriteOfLock.color = colorOfLock;
            colorObBg.r += Time.deltaTime * 2f; 
            colorObBg.g += Time.deltaTime * 2f;
            colorObBg.b += Time.deltaTime * 2f;
            colorObBg.a += Time.deltaTime * 2f;
            screenOfLevel.color = colorObBg;
            yield return null;
        }
        spriteOfLock.gameObject.SetActive(false);
        // Rank icons are revealed only if the card is still selected when the animation ends.
        if(isSelected)
            Ranks_Show();
    }
}
