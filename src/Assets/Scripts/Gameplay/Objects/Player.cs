/*
 * Runs the player's per-frame state machine: Idle before the first scoring hit, Alive during the
 * fight, Death while the body slides, and None while the rebriefing screen is up. Taps and the A
 * and D keys become punches through Player_Animation_Manager, and each punch asks the gameplay
 * component to respawn enemies and act on the punched side. An adrenalin bar drains every second
 * at fallStep and refills by step each time Procedure_Of_Rules runs; the Rules counters raise
 * fallStep and award flying coins. The combo, refill and freeze bonus coroutines share the flags
 * isComboActive, isAdrenalineActive, isPauseDisabled and isStaminaFrozen, and each restores them
 * by reading the others when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    public bool isAlive = true;
    private bool isAdrenalineActive = true;
    private enum PlayerState
    {
        Alive,
        Death,
        Idle,
        None
    }
    private PlayerState playerState;

    public GameObject frozenAdrenalinLine;
    public GameObject adrenalinLine;
    public GameObject adrenalinIce;
    public GameObject adrenalinHighlight;
    public PlayerLightCycle playerLightCycle;
    public Gameplay GameplayComponent;
    public GameObject fallingWeaponPrefab;
    public GameObject flyingCoin;
    public GameObject playerMesh;
    public Player_Animation_Manager playerAnimationManager;
    public Gameplay gameplay;
    public GameObject adrenalinPivot;
    public bool isControlEnabled;
    private Animation animationComponent;
    private int directionOfFalling;
    private int direction;
    private int directionOfLastPunch;

    public bool isPointerHit;
    public Vector2 pointerPosition;
    public bool isConstantDifficulty;

    private int lastPunchDirection;
    private Vector3 velocityOfFall;
    private Vector3 startPosition;
    private Vector3 startScale;
    private float timerOfDelayDebriefing;
    private GameObject fallingWeapon;
    private bool isComboActive;
    private bool isPauseDisabled;
    private bool isStaminaFrozen;
    private IEnumerator staminaFreezeCoroutine;
    private System.Diagnostics.Stopwatch watch;

    private void Awake()
    {
        // Registered in Awake, so the static reference is set before any component's Start runs.
        Gameplay.player = this;
    }

    // Use this for initialization
    private void Start ()
    {
        Collector.playerComponent = this;
        // set state of player
        playerState = PlayerState.Alive;
        // rules and adrenalin must exist before Initiate_Player_Initialization, which initializes
        // both.
        rules = new Rules();
        animationComponent = playerMesh.GetComponent<Animation>();

        adrenalin = new Adrenalin();
        adrenalin.startScale = adrenalinPivot.transform.localScale;
        startPosition = playerMesh.transform.position;
        // The starting position and world scale are kept so that every new life and every fall can
        // restore the mesh.
        startScale = playerMesh.transform.lossyScale;

        Initiate_Player_Initialization();
	}

    // arrows control
    private void Update()
    {
        switch (playerState)
        {
            case PlayerState.Idle:
                GameplayComponent.Procedure_Of_BlackScreen();
                GameplayComponent.Procedure_Of_UIFightText();
                GameplayComponent.Procedure_Of_UISwingingHands();
                GameplayComponent.Procedure_Of_Enemies();

                Procedure_Of_Keyboard_Fight();

                // adrenalinCount becomes positive after the first Procedure_Of_Rules call, which
                // moves the player from Idle into the running fight.
                if (rules.adrenalinCount > 0)
                {
                    playerState = PlayerState.Alive;
                    gameplay.Initiate_Fight_Start();
                }
                break;
            case PlayerState.Alive:
                GameplayComponent.Procedure_Of_Enemies();
                Procedure_Of_Keyboard_Fight();
                Procedure_Of_Adrenalin();
                break;
            case PlayerState.Death:
                GameplayComponent.Procedure_Of_Enemies();
                Procedure_Of_Debriefing();

                Procedure_Of_Falling();
                // Enemies are hit by the falling body only while its sideways speed is above 4.
                // Starting from 8 and decaying at about exp(-3t), this lasts roughly 0.23 s.
                if(Mathf.Abs(velocityOfFall.x) > 4.0f)
                    GameplayComponent.Procedure_Of_Enemies_CollisionWithFallingPlayer(playerMesh.transform.position, directionOfFalling);
                break;
            case PlayerState.None:
                GameplayComponent.Procedure_Of_BlackScreen();
                GameplayComponent.Procedure_Of_Rebriefing();
                break;
        }
    }

    // reset player for new life
    public void Initiate_Player_Initialization()
    {
        // Removes the weapon dropped in the previous death. The new weapon is equipped below.
        if (fallingWeapon != null)
            Destroy(fallingWeapon);
        playerState = PlayerState.Idle;

        directionOfFalling = 0;
        velocityOfFall = Vector3.zero;

        // Initiate equipping
        var weaponName = string.Empty;
        // An unrecognised hero name leaves weaponName empty, and then nothing is equipped unless
        // the storage returns a weapon for it.
        switch (Collector.GameComponent.selectedHero.name)
        {
            case "Bridge":
                weaponName = Collector.GameComponent.gameData.bridgeCharacter.selectedWeapon;
                break;
            case "Nazi":
                weaponName = Collector.GameComponent.gameData.naziCharacter.selectedWeapon;
                break;
            case "Prison":
                weaponName = Collector.GameComponent.gameData.prisonCharacter.selectedWeapon;
                break;
            case "Swat":
                weaponName = Collector.GameComponent.gameData.swatCharacter.selectedWeapon;
                break;
            case "Zombie":
                weaponName = Collector.GameComponent.gameData.zombieCharacter.selectedWeapon;
                break;
            case "Tramp":
                weaponName = Collector.GameComponent.gameData.trampCharacter.selectedWeapon;
                break;
            case "China":
                weaponName = Collector.GameComponent.gameData.chinaCharacter.selectedWeapon;
                break;
            case "PPAP":
                weaponName = Collector.GameComponent.gameData.ppapCharacter.selectedWeapon;
                break;
            case "Haloween":
                weaponName = Collector.GameComponent.gameData.haloweenCharacter.selectedWeapon;
                break;
        }
        if(Collector.weaponStorage.GetWeaponByName(weaponName) != null)
        {
            var weaponPrefab = Collector.weaponStorage.GetWeaponByName(weaponName);
            playerAnimationManager.EquipWeapon(weaponPrefab);
        }

        rules.Initialize();
        // reset adrenal
        adrenalin.Initialize();
        // Each life starts with the bar half full. At the initial fallStep of 0.2 this drains in
        // 2.5 s if no scoring hits arrive.
        adrenalin.level = .5f;
        Initiate_Adrenalin_Bar_Scaling();

        playerMesh.transform.position = startPosition;
    }
    public float GetDifficulty()
    {
        return adrenalin.fallStep;
    }

    // Add step of complexity
    public void Procedure_Of_Rules()
    {
        Initiate_Adrenalin_Add();

        gameplay.Initiate_AddScore();

        rules.adrenalinCount++;
        rules.coinsCount++;
        rules.prizeCount++;

        // difficulty changing
        if (rules.adrenalinCount >= rules.limitOfTempCount && !isConstantDifficulty)
        {
            adrenalin.fallStep += rules.factorOfDifficulty;
            rules.factorOfDifficulty *= rules.factorOfCurve;

            rules.adrenalinCount = 0;
        }

        // coin generate
        if (rules.coinsCount >= rules.limitOfGettingCoin)
        {
            // Initiate coin flying
            Collector.soundComponent.Play_Coin_Get();
            Initiate_Flying_Coin_Instantiation();

            // Add to main wallet
            gameplay.Initiate_AddCoin();

            rules.coinsCount = 0;
            rules.RandomizeEnemyForCoins();
        }

        if (rules.prizeCount >= rules.limitOfGettingPrize)
        {
            rules.prizeCount = 0;
        }
    }
    private void Initiate_Flying_Coin_Instantiation()
    {
        // The coin appears 0.8 units toward the side of the last punch and is launched up and
        // slightly toward that same side.
        GameplayComponent.flyingCoin.transform.position = this.transform.position + Vector3.right * directionOfLastPunch * .8f;
        GameplayComponent.flyingCoin.gameObject.SetActive(true);
        GameplayComponent.flyingCoin.Init(new Vector3(directionOfLastPunch * 1.0f, 8.0f, 0));
    }

    // Sizing adrenalin bar
    private void Initiate_Adrenalin_Bar_Scaling()
    {
        // interpolation of length
        adrenalinPivot.transform.localScale = new Vector3(adrenalin.startScale.x * adrenalin.level, adrenalin.startScale.y, adrenalin.startScale.z);
    }

    // Checking of reduce stamina
    private void Procedure_Of_Adrenalin()
    {
        // Adrenalin changing
        if(isAdrenalineActive)
            adrenalin.level -= adrenalin.fallStep * Time.deltaTime;

        // redraw
        adrenalin.fTimerOfRedraw -= Time.deltaTime;
        // Redraws are throttled to once per fIntervalOfRedraw, while level itself changes every
        // frame.
        if (adrenalin.fTimerOfRedraw < 0)
        {
            adrenalin.fTimerOfRedraw = adrenalin.fIntervalOfRedraw;
            Initiate_Adrenalin_Bar_Scaling();
        }

        // IF DEFEAT HAS COME
        if (adrenalin.level < 0)
        {
            Debug.Log("adrenalin:" + adrenalin.fallStep.ToString());
            GameplayComponent.Initiate_Enemies_Action(directionOfLastPunch, true);
            adrenalin.level = 0;
        }
    }

    // Add stamina step
    private void Initiate_Adrenalin_Add()
    {
        // While frozen, hits do not refill the bar. Otherwise the level is capped at 1, redrawn at
        // once and the redraw timer restarted.
        if (!isStaminaFrozen)
        {
            adrenalin.level += adrenalin.step;
            if (adrenalin.level > 1)
            {
                adrenalin.level = 1;
            }

            Initiate_Adrenalin_Bar_Scaling();
            adrenalin.fTimerOfRedraw = adrenalin.fIntervalOfRedraw;
        }
    }

    // Initiate selecting objects at next step after playe death
    public void Start_Debriefing_Delay()
    {
        // Counted down by 50 per second in Procedure_Of_Debriefing, which gives a delay of 0.8 s.
        timerOfDelayDebriefing = 40;
    }

    // Checking delay of debriefing
    public void Procedure_Of_Debriefing()
    {
        if (timerOfDelayDebriefing > 0)
        {
            timerOfDelayDebriefing -= Time.deltaTime * 50;
            if (timerOfDelayDebriefing <= 0)
            {
                // Switch state to rebriefing
                playerState = PlayerState.None;

                // Show UI
                gameplay.Initiate_Rebriefing_Show();
            }
        }
    }

    // Player hit from left
    public void Initiate_Left_Tap()
    {
        // Taps are ignored after death and while the combo coroutine is punching automatically.
        if (playerState == PlayerState.Idle || playerState == PlayerState.Alive)
        {
            if(!isComboActive)
                LeftPunch();
        }
    }
    // Player hit from right
    public void Initiate_Right_Tap()
    {
        if (playerState == PlayerState.Idle || playerState == PlayerState.Alive)
        {
            if(!isComboActive)
                RightPunch();
        }
    }

    // Hit by press a keyboard buttons
    private void Procedure_Of_Keyboard_Fight()
    {
        // Left keyboard key
        if (Input.GetKeyDown(KeyCode.A) && !isComboActive)
        {
            LeftPunch();
        }

        // Right keyboard key
        if (Input.GetKeyDown(KeyCode.D) && !isComboActive)
        {
            RightPunch();
        }
    }

    // Automate punching for combo attack
    private void AutoPunch()
    {
        // An enemy direction of 1 triggers LeftPunch, -1 triggers RightPunch, and 0 means no
        // punch.
        int nextEnemyDirection = GameplayComponent.GetNextEnemyDirection();
        if (nextEnemyDirection != 0)
        {
            if (nextEnemyDirection == 1)
            {
                LeftPunch();
            }
            else if (nextEnemyDirection == -1)
            {
                RightPunch();
            }
        }
    }

    // Start combo
    public void Start_Bonus_Combo()
    {
        StartCoroutine(ComboAttack_Coroutine());
    }

    // Fill adrenalin
    public void Start_Bonus_StaminaAdd()
    {
        StartCoroutine(StaminaAdd_Coroutine());
    }

    // Deactivate adrenalin depricate
    public void Start_Bonus_StaminaFreeze()
    {
        // Only one freeze runs at a time: a new bonus restarts its full timeline.
        if (staminaFreezeCoroutine != null)
            StopCoroutine(staminaFreezeCoroutine);

        staminaFreezeCoroutine = StaminaFreeze_Coroutine();
        StartCoroutine(staminaFreezeCoroutine);
    }

    public bool IsPauseDisabled()
    {
        return isPauseDisabled;
    }

    // Combo attack
    private IEnumerator ComboAttack_Coroutine()
    {
        // Light window popup
        playerLightCycle.Popup();

        // Switching modes
        isComboActive = true;
        isAdrenalineActive = false;
        isPauseDisabled = true;

        // Attack
        float firstInterval = 0.2f;
        float secondInterval = 0.12f;
        // 5 punches 0.2 s apart, then 20 punches 0.12 s apart: about 3.4 s of automatic attacks.
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(firstInterval);
            AutoPunch();
        }
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(secondInterval);
            AutoPunch();
        }

        // Finish mode
        isComboActive = false;

        // Light window popdown
        playerLightCycle.Popdown();

        // Waiting of UI hiding
        yield return new WaitForSeconds(1f);

        // Switching normal mode
        isAdrenalineActive = !isStaminaFrozen;
        isPauseDisabled = isStaminaFrozen;

        yield return null;
    }

    // Fill adrenalin
    private IEnumerator StaminaAdd_Coroutine()
    {
        // Disable adrenalin deviation
        isAdrenalineActive = false;

        // Maximum adrenalin
        adrenalin.level = 1;

        // Glowing adrenalin
        for (int i = 0; i < 10; i++)
        {
            adrenalinHighlight.SetActive(!adrenalinHighlight.activeInHierarchy);
            yield return new WaitForSeconds(0.08f);
        }
        adrenalinHighlight.SetActive(false);

        // Waiting for timer refreshing
        yield return new WaitForSeconds(0.2f);

        // Return to normal mode
        isAdrenalineActive = !isComboActive && !isStaminaFrozen;

        yield return null;
    }

    // Freezing adrenalin on 2 seconds
    private IEnumerator StaminaFreeze_Coroutine()
    {
        // Freeze adrenalin
        isStaminaFrozen = true;
        isAdrenalineActive = false;
        isPauseDisabled = true;
        adrenalinLine.SetActive(false);
        frozenAdrenalinLine.SetActive(true);
        // The whole freeze lasts about 4.6 s: 0.8 s of blinking in, 2 s of steady ice and 1.8 s of
        // blinking out.
        for (int i = 0; i < 8; i++)
        {
            adrenalinIce.SetActive(!adrenalinIce.activeInHierarchy);
            yield return new WaitForSeconds(0.1f);
        }
        adrenalinIce.SetActive(true);

        // 2 seconds of bonus time
        yield return new WaitForSeconds(2f);

        // Flicker with adrenalin
        for (int i = 0; i < 6; i++)
        {
            adrenalinIce.SetActive(!adrenalinIce.activeInHierarchy);
            yield return new WaitForSeconds(0.3f);
        }
        adrenalinIce.SetActive(false);
        // Drain and pause return to normal unless a combo is still running.
        isAdrenalineActive = !isComboActive;
        isPauseDisabled = isComboActive;
        isStaminaFrozen = false;
        adrenalinLine.SetActive(true);
        frozenAdrenalinLine.SetActive(false);

        yield return null;
    }

    // LeftPunch
    private void LeftPunch()
    {
        playerAnimationManager.LeftPunch();
        // The side is read back from the animation manager, so coins and enemy actions use the
        // side it just recorded.
        directionOfLastPunch = playerAnimationManager.GetDirectionOfLastPunch();

        Initiate_Try_Enemy_Kill();
    }
    // RightPunch
    private void RightPunch()
    {
        playerAnimationManager.RightPunch();
        directionOfLastPunch = playerAnimationManager.GetDirectionOfLastPunch();

        Initiate_Try_Enemy_Kill();
    }

    // Front Punch
    private void Initiate_Front_Punch()
    {
    }

    // Back Punch
    private void Initiate_Back_Punch()
    {
        
    }

    // Activate enemy death
    private void Initiate_Try_Enemy_Kill()
    {
        // Enemies respawn
        GameplayComponent.Initiate_Enemies_Respawn();

        // Attack enemies on the same direction
        GameplayComponent.Initiate_Enemies_Action(directionOfLastPunch, false);
    }

    public void Initiate_Player_Death(int directionOfAttackingEnemy)
    {
        playerLightCycle.Hide();

        // Cancelling a running freeze and restoring the normal bar visuals keeps the frozen look
        // from lasting into the next life.
        if (staminaFreezeCoroutine != null)
        {
            StopCoroutine(staminaFreezeCoroutine);
            isAdrenalineActive = true;
            isPauseDisabled = false;
            adrenalinIce.SetActive(false);
            adrenalinLine.SetActive(true);
            frozenAdrenalinLine.SetActive(false);
        }

        isStaminaFrozen = false;

        Collector.soundComponent.Play_Death();

        // Add Falling
        directionOfFalling = directionOfAttackingEnemy;
        // The body slides away from the attacking enemy's side, and the weapon is dropped in that
        // same direction.
        Start_Falling(directionOfAttackingEnemy);

        // Drop weapon
        Drop_Weapon(directionOfFalling);

        // Player state
        playerState = PlayerState.Death;

        // Delayed debriefing menu 
        Start_Debriefing_Delay();

        // Stop fight
        gameplay.Initiate_Fight_Stop();
    }

    // Put character on ground
    public void Start_Falling(int _direction)
    {
        playerMesh.transform.position = startPosition;

        playerAnimationManager.StopAnimation();
        // Fall of animation
        playerAnimationManager.Fall();

        // Velocity of falling
        velocityOfFall = Vector3.right * 8f * _direction;
        // The mesh is mirrored to face the fall direction, using the x sign as in the animation
        // manager.
        playerMesh.transform.localScale = new Vector3(startScale.x * _direction, startScale.y, startScale.z);
    }

    // Falling mechanic
    private void Procedure_Of_Falling()
    {
        playerMesh.transform.Translate(velocityOfFall * Time.deltaTime);

        // At 60 fps each frame keeps 95% of the velocity, so the slide slows smoothly to a stop.
        velocityOfFall *= 1f - Time.deltaTime * 3;
    }

    // Drop weapon
    private void Drop_Weapon(int direction)
    {
        // Spawned half a unit up and half a unit back from the animation manager, replacing any
        // earlier dropped weapon.
        GameObject instance = Instantiate(fallingWeaponPrefab, playerAnimationManager.transform.position + Vector3.up / 2 - Vector3.forward / 2, Quaternion.identity);
        instance.GetComponent<FallingWeapon>().Init(direction);
        if (fallingWeapon != null)
        {
            Destroy(fallingWeapon);
        }
        fallingWeapon = instance;

        // The weapon is unparented and its scale reset, then it is attached to the falling object
        // and snapped to its position so that it falls with it.
        playerAnimationManager.weapon.transform.parent = null;
        playerAnimationManager.weapon.transform.localScale = Vector3.one;
        playerAnimationManager.weapon.transform.parent = fallingWeapon.transform;
        playerAnimationManager.weapon.transform.position = fallingWeapon.transform.position;
    }

    /// <summary>
    /// Bar state: level runs from 0 to 1, fallStep is the drain per second, and step is the gain
    /// per scoring hit.
    /// </summary>
    public class Adrenalin
    {
        public Vector3 startScale;
        public float level;
        public float fallStep;
        public float step;
        public float thresholdOfDifficulty;
        public float fIntervalOfRedraw;
        public float fTimerOfRedraw;

        public Adrenalin()
        { }

        public void Initialize()
        {
            fTimerOfRedraw = fIntervalOfRedraw;

            fallStep = 0.2f;
            thresholdOfDifficulty = 0.36f;
            step = 0.06f;
            fIntervalOfRedraw = 0.05f;
        }
    }

    private Adrenalin adrenalin;

    /// <summary>
    /// Counters that decide when difficulty rises and when coins are awarded. All of them are reset
    /// each life by Initialize.
    /// </summary>
    public class Rules
    {
        // Adrenalin circulation
        public int adrenalinCount;
        public int limitOfTempCount;
        public float factorOfDifficulty;
        public float factorOfCurve;

        // Coins circulation
        public int coinsCount;
        public int limitOfGettingCoin;

        // Coin purchase circulation
        public int prizeCount;
        public int limitOfGettingPrize;
        public int amountOfPrizeCoins;

        public Rules() { }
        public void Initialize()
        {
            adrenalinCount = 0;
            limitOfTempCount = 20;
            factorOfDifficulty = 0.0135f;
            factorOfCurve = .97f;
            coinsCount = 0;
            RandomizeEnemyForCoins();
            prizeCount = 0;
            limitOfGettingPrize = 100;
            amountOfPrizeCoins = 2;
        }

        public void RandomizeEnemyForCoins()
        {
            // The integer Random.Range excludes 21, so the limit is between 10 and 20 inclusive.
            limitOfGettingCoin = Random.Range(10, 21);
        }
    }
    public Rules rules;
}
