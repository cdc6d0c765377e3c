using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif

public class Store : MonoBehaviour
{
	public CoinsSlidingStore coinStoreComponent;
	public WeaponStore weaponStoreComponent;
	public SlidingStore WeaponSlidingStoreComponent;
	public GameObject restorePurchaseButton;

	[Header("Declaring store items")]
	public Item[] storeItems;
     
    [Header("items helpers")]
	public GameObject storeItemPrefab;
	public GameObject ambientPrefab;
     
	public Transform transformOfStorePivot;
	public Transform transformOfItemsPivot;

	public bool isDevelopersScreenVisible;
	public GameObject developersScreenObject;
	public GameObject developersScreenButton;

	public Game GameComponent;
	public Camera CameraOfStore;
	public GameObject buttonA;
	public bool isControlEnabled;
	public bool isRestorePurchasesAvailable;
	public bool isJustStarted = true;

	public StoreItem Nazi_item;
	public StoreItem Prison_item;
	public StoreItem Swat_item;
	public StoreItem Zombie_item;
	public StoreItem Tramp_Item;
	public StoreItem China_Item;
	public StoreItem PPAP_Item;
	public StoreItem Haloween_Item;


	public SpriteRenderer UIBlackScreenSprite;
	private Color ColorOfBlackScreen;
	private int UIBlackScreenTargetOpacity;
	private bool isUIBlackScreenVisible;
	private float stepOfBlackScreenColor;
	public Animation UIWhiteScreenAnimation;

	public StoreItem[] items;
	public StoreItem selectedItem;
	public GameObject shopPivot;

	private Vector2 touchStartPos;
	private Vector2 touchEndPos;
	private bool touch;
	private int targetItem;
	private int interval = 7;
	private float minSwipe = 0.0001f;
	private float maxSwipe = 0.5f;
	private Vector3 oldPosition;
	private Vector3 shopPosition;
    
	public Vector2 pointerPosition;
	public bool isPickerStaying;
	public bool isPickerHit;
	public bool isPickerReleased;

	public GameObject itemForDeletingOnStart;
	public GameObject ambientForDeletingOnStart;

	private float oldRelativeSpeed;
	private Vector2 pointOfSwipeStart = Vector2.zero;
	private Vector2 pointOfSwipeEnd = Vector2.zero;
	private float minLengthOfSwipe = 0.05f;

	
	public TextMesh coinsAmount;
	public Animation coinsAnimation;
	private AnimationState coinsAnimNoMoney;
	public GameObject coinsHighlightObject;

	public bool isWeaponStoreActive;
	public bool isCoinsStoreActive;

	private void Start()
	{
		Destroy(itemForDeletingOnStart);
		Destroy(ambientForDeletingOnStart);

		targetItem = 0;
		Init();
		Collector.StoreComponent = this;
		ColorOfBlackScreen = UIBlackScreenSprite.material.color;
		
		coinsAnimNoMoney = coinsAnimation["NoMoneyAnim 1"];

		Camera_Aspect_Tweak();

		Collector.GameComponent.Reward_FirstLaunch_Prize_Coins();
	}


	private void Update()
	{
		UIBlackScreenUpdate();

		if (isControlEnabled)
		{
			TouchUpdate();
		}
		
		Movement();
	}

	public void Init()
	{
         // check and initing items
         if (items[0] == null)
         {
             Items_Creating();
         }

		foreach (StoreItem item in items)
		{
			item.rank = Collector.GameComponent.gameData.ranks[item.hero_id];
		}

		foreach (StoreItem item in items)
		{
			item.Reset();
		}
		
		Collector.BillingComponent.Activate();
		
		isControlEnabled = false;
		UIBlackScreenTargetOpacity = 1;
		isUIBlackScreenVisible = true;
		stepOfBlackScreenColor = 6.0f;
		touch = false;
		touchStartPos = Vector2.zero;
		UIBlackScreenHide();
		
		shopPosition = shopPivot.transform.position;
		shopPosition.x = targetItem * interval;
		shopPivot.transform.position = shopPosition;
		RebuildItems();
		SelectItem();
		UIBlackScreenHide();
		coinsAmount.text =  "+" + GameComponent.gameData.coins.ToString()+"@";
	}

	public void UI_Restore_Purchases()
	{
		Collector.BillingComponent.Restore_Purchases();
	}

	public void Reward_Purchased_Coins(CoinPack coin_pack) {
		coinStoreComponent.Reward_Purchased_Coins(coin_pack);
    }

	public void Show_Developers_Screen() {
		developersScreenButton.SetActive(true);
		developersScreenObject.SetActive(true);
		isDevelopersScreenVisible = true;
	}

	public void Hide_Developes_Screen() {
		developersScreenButton.SetActive(false);
		developersScreenObject.SetActive(false);
		isDevelopersScreenVisible = false;
	}

	#region items creation and placing

	private void Items_Creating() {
		
		if (items.Length == storeItems.Length)
		{
			for (int i = 0; i < items.Length; i++)
			{
                // position offseting
				var pos = new Vector3(storeItems[i].positionInStore * interval, 0.0f, 0.0f);
				var newItem = Instantiate(storeItemPrefab, pos, Quaternion.identity);

				newItem.name = storeItems[i].name;
				newItem.transform.parent = transformOfItemsPivot;
				newItem.transform.localPosition = pos;
				newItem.transform.localScale = new Vector3(6.0f,6.0f,1.0f);

				var newAmbient = Instantiate(ambientPrefab, Vector3.zero, Quaternion.identity);
				newAmbient.name = "ambient_" + storeItems[i].name;
				newAmbient.transform.parent = transformOfStorePivot;
				newAmbient.transform.localPosition = new Vector3(0.01f, -0.38f, 5.55f);

				storeItems[i].isUnlocked = Collector.GameComponent.gameData.purchasingItem[i];

				items[i] = newItem.GetComponent<StoreItem>();

				items[i].Initiate_Getting_Start_Scale();
				items[i].ambient = newAmbient.GetComponent<SpriteRenderer>();
				items[i].Configure_Sprites(storeItems[i].ambientSpriteOfItem, storeItems[i].levelScreenSpriteOfItem);
				
				items[i].hero_id = storeItems[i].level_id;

				items[i].isLocked = !storeItems[i].isUnlocked;
                
                items[i].Init_Coins_Price(storeItems[i].coinsPrise);
    			
                items[i].Color(items[i].isLocked);
    			
                if (!items[i].isLocked) {
					items[i].spriteOfLock.gameObject.SetActive(false);
                }

				items[i].animatedCharacter = Instantiate(storeItems[i].characterPrefab, items[i].characterTransform.position, Quaternion.identity);
				items[i].animatedCharacter.transform.parent = items[i].transform;

				items[i].position = storeItems[i].positionInStore;

				GameComponent.input.storeButtonsList.Add(items[i].play);
				GameComponent.input.storeButtonsList.Add(items[i].cashBuy);
				GameComponent.input.storeButtonsList.Add(items[i].coinsBuy);
				GameComponent.input.storeButtonsList.Add(items[i].accept);
				GameComponent.input.storeButtonsList.Add(items[i].achievementButton);

				switch (items[i].name)
				{
					case "Nazi":
					Nazi_item = items[i];
						break;
					case "Prison":
					Prison_item = items[i];
						break;
					case "Swat":
					Swat_item = items[i];
					break;
					case "Zombie":
					Zombie_item = items[i];
						break;
					case "Tramp":
					Tramp_Item = items[i];
						break;
					case "China":
					China_Item = items[i];
						break;
					case "PPAP":
					PPAP_Item = items[i];
						break;
					case "Haloween":
					Haloween_Item = items[i];
						break;
				}
			}
		}
	}
	#endregion

	private void Camera_Aspect_Tweak()
	{
		switch (Collector.DeviceComponent.aspectRatio)
		{
		case DeviceAspectRatio.ratio_16x9:
			restorePurchaseButton.transform.localPosition = new Vector3(-2.47f, 1.23f, 2.7f);
			CameraOfStore.transform.position = new Vector3(0.0f, -0.21f, -60.19f);
			buttonA.transform.position = new Vector3(0.0f, 30.54f, 0.0f);
			
				weaponStoreComponent.PositionStore(new Vector3(0.0f, -0.21f, -57.5f));
				weaponStoreComponent.PositionBackButton (new Vector3(-3.12f, 1.54f, 0.82f));
			Debug.Log ("16x9");
			break;

		case DeviceAspectRatio.ratio_71x40:
			restorePurchaseButton.transform.localPosition = new Vector3(-2.47f, 1.23f, 2.7f);
			CameraOfStore.transform.position = new Vector3(0.0f, -0.21f, -60.19f);
			buttonA.transform.position = new Vector3(0.0f, 30.54f, 0.0f);
			
				weaponStoreComponent.PositionStore(new Vector3(0.0f, -0.21f, -57.49f));
				weaponStoreComponent.PositionBackButton (new Vector3(-3.13f, 1.54f, 0.82f));
			Debug.Log ("71x40");
			break;

		case DeviceAspectRatio.ratio_17x10:
			restorePurchaseButton.transform.localPosition = new Vector3(-2.35f, 1.23f, 2.7f);
			CameraOfStore.transform.position = new Vector3(0.0f, -0.21f, -60.4f);
			buttonA.transform.position = new Vector3(0.0f, 30.33f, 0.0f);
			
				weaponStoreComponent.PositionStore(new Vector3(0.0f, -0.21f, -57.72f));
				weaponStoreComponent.PositionBackButton (new Vector3(-2.97f, 1.54f, 0.82f));
			Debug.Log ("17x10");
			break;

		case DeviceAspectRatio.ratio_5x3:
			restorePurchaseButton.transform.localPosition = new Vector3(-2.29f, 1.23f, 2.7f);
			CameraOfStore.transform.position = new Vector3(0.0f, -0.21f, -60.4f);
			buttonA.transform.position = new Vector3(0.0f, 30.21f, 0.0f);
			
				weaponStoreComponent.PositionStore(new Vector3(0.0f, -0.21f, -57.75f));
				weaponStoreComponent.PositionBackButton(new Vector3(-2.88f, 1.52f, 0.82f));
			Debug.Log ("5x3");
		break;

		case DeviceAspectRatio.ratio_16x10:
			restorePurchaseButton.transform.localPosition = new Vector3(-2.19f, 1.23f, 2.7f);
			CameraOfStore.transform.position = new Vector3(0.0f, -0.21f, -60.60f);
			buttonA.transform.position = new Vector3(0.0f, 29.60f, 0.0f);
			
				weaponStoreComponent.PositionStore(new Vector3(0.0f, -0.21f, -57.9f));
				weaponStoreComponent.PositionBackButton(new Vector3(-2.79f, 1.55f, 0.82f));
			Debug.Log ("16x10");
		break;

		case DeviceAspectRatio.ratio_3x2:
			restorePurchaseButton.transform.localPosition = new Vector3(-2.02f, 1.23f, 2.7f);
			CameraOfStore.transform.position = new Vector3(0.0f, -0.21f, -61.2f);
			buttonA.transform.position = new Vector3(0.0f, 28.01f, 0.0f);
			
				weaponStoreComponent.PositionStore(new Vector3(0.0f, -0.21f, -58.46f));
				weaponStoreComponent.PositionBackButton(new Vector3(-2.62f, 1.56f, 0.82f));
			Debug.Log ("3x2");
		break;

		case DeviceAspectRatio.ratio_4x3:
			restorePurchaseButton.transform.localPosition = new Vector3(-1.77f, 1.23f, 2.7f);
			CameraOfStore.transform.position = new Vector3(0.0f, -0.21f, -62.0f);
			buttonA.transform.position = new Vector3(0.0f, 26.02f, 0.0f);
			
				weaponStoreComponent.PositionStore(new Vector3(0.0f, -0.21f, -59.24f));
				weaponStoreComponent.PositionBackButton(new Vector3(-2.30f, 1.59f, 0.82f));
			Debug.Log ("4x3");
		break;

		case DeviceAspectRatio.ratio_5x4:
			restorePurchaseButton.transform.localPosition = new Vector3(-1.63f, 1.23f, 2.7f);
			CameraOfStore.transform.position = new Vector3(0.0f, -0.21f, -62.6f);
			buttonA.transform.position = new Vector3(0.0f, 24.52f, 0.0f);
			
				weaponStoreComponent.PositionStore(new Vector3(0.0f, -0.21f, -59.83f));
				weaponStoreComponent.PositionBackButton(new Vector3(-2.13f, 1.6f, 0.82f));
			Debug.Log ("5x4");
			break;
		}
	}
	#region coins & Weapon Store
	public void Coins_Store_Open()
	{
		isCoinsStoreActive = true;
		
		Debug.Log("opening coins store");
		Collector.GameComponent.input.state = InputState.None;
		
		CameraOfStore.gameObject.SetActive(false);
		coinStoreComponent.gameObject.SetActive(true);
	}

	public void Coins_Store_Close()
	{
		Collector.soundComponent.Play_Button();
		isCoinsStoreActive = false;
		Debug.Log("closing coins store");
		
		oldPosition = Collector.GameComponent.input.GetPointerPosition();
		Collector.GameComponent.input.FlushInput();
			
		coinStoreComponent.gameObject.SetActive(false);
		CameraOfStore.gameObject.SetActive(true);
		Collector.GameComponent.input.state = InputState.Store;
		
		if (isRestorePurchasesAvailable)
		{
			restorePurchaseButton.SetActive(true);
		}
	}

	public void Open_Weapon_Store()
	{
		isWeaponStoreActive = true;
		
		int weaponAmount = 0;
		switch (selectedItem.name)
		{
			case "Bridge":
			weaponAmount = Collector.GameComponent.gameData.bridgeCharacter.kit_number;
				break;
			case "Nazi":
			weaponAmount = Collector.GameComponent.gameData.naziCharacter.kit_number;
				break;
			case "Prison":
			weaponAmount = Collector.GameComponent.gameData.prisonCharacter.kit_number;
				break;
			case "Swat":
			weaponAmount = Collector.GameComponent.gameData.swatCharacter.kit_number;
				break;
			case "Zombie":
			weaponAmount = Collector.GameComponent.gameData.zombieCharacter.kit_number;
				break;
			case "Tramp":
			weaponAmount = Collector.GameComponent.gameData.trampCharacter.kit_number;
				break;
			case "China":
			weaponAmount = Collector.GameComponent.gameData.chinaCharacter.kit_number;
				break;
			case "PPAP":
			weaponAmount = Collector.GameComponent.gameData.ppapCharacter.kit_number;
				break;
			case "Haloween":
			weaponAmount = Collector.GameComponent.gameData.haloweenCharacter.kit_number;
				break;
		}
		
		if (isRestorePurchasesAvailable)
		{
			restorePurchaseButton.SetActive(false);
		}
		WeaponSlidingStoreComponent.startWithItem = weaponAmount;
		
		Collector.GameComponent.input.state = InputState.None;
		weaponStoreComponent.gameObject.SetActive(true);
	}

	public void Close_Weapon_Store()
	{
		Collector.soundComponent.Play_Button();
		isWeaponStoreActive = false;
		oldPosition = Collector.GameComponent.input.GetPointerPosition();
		Collector.GameComponent.input.FlushInput();
		weaponStoreComponent.gameObject.SetActive(false);
		Collector.GameComponent.input.state = InputState.Store;
		
		if (isRestorePurchasesAvailable)
		{
			restorePurchaseButton.SetActive(true);
		}
	}

	public void EquipWeapon(string weapon, int kit_number)
	{
		Debug.Log("Equip weapon");
		switch (selectedItem.name)
		{
			case "Bridge":
			Collector.GameComponent.gameData.bridgeCharacter.selectedWeapon = weapon;
			Collector.GameComponent.gameData.bridgeCharacter.kit_number = kit_number;
				break;
			case "Nazi":
			Collector.GameComponent.gameData.naziCharacter.selectedWeapon = weapon;
			Collector.GameComponent.gameData.naziCharacter.kit_number = kit_number;
				break;
			case "Prison":
			Collector.GameComponent.gameData.prisonCharacter.selectedWeapon = weapon;
			Collector.GameComponent.gameData.prisonCharacter.kit_number = kit_number;
						break;
			case "Swat":
			Collector.GameComponent.gameData.swatCharacter.selectedWeapon = weapon;
			Collector.GameComponent.gameData.swatCharacter.kit_number = kit_number;
						break;
			case "Zombie":
			Collector.GameComponent.gameData.zombieCharacter.selectedWeapon = weapon;
			Collector.GameComponent.gameData.zombieCharacter.kit_number = kit_number;
						break;
			case "Tramp":
			Collector.GameComponent.gameData.trampCharacter.selectedWeapon = weapon;
			Collector.GameComponent.gameData.trampCharacter.kit_number = kit_number;
						break;
			case "China":
			Collector.GameComponent.gameData.chinaCharacter.selectedWeapon = weapon;
			Collector.GameComponent.gameData.chinaCharacter.kit_number = kit_number;
						break;
			case "PPAP":
			Collector.GameComponent.gameData.ppapCharacter.selectedWeapon = weapon;
			Collector.GameComponent.gameData.ppapCharacter.kit_number = kit_number;
						break;
			case "Haloween":
			Collector.GameComponent.gameData.haloweenCharacter.selectedWeapon = weapon;
			Collector.GameComponent.gameData.haloweenCharacter.kit_number = kit_number;
						break;
		}
		
		Close_Weapon_Store();
		selectedItem.Reset();
		selectedItem.Select();
		Collector.GameComponent.GameData_SaveGameData();
	}
	#endregion

	private void UICoinsNoMoney()
	{
		Collector.soundComponent.Play_No_Coins();
		
		StartCoroutine(NotEnoughtCoins_Coroutine());
	}
	
	IEnumerator NotEnoughtCoins_Coroutine()
	{
		int count = 0;
		
		while (count < 6) {
			count++;
			Collector.StoreComponent.coinsHighlightObject.SetActive(!Collector.StoreComponent.coinsHighlightObject.activeInHierarchy);
			yield return new WaitForSeconds(0.06f);
		}

		Collector.StoreComponent.coinsHighlightObject.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		Collector.StoreComponent.Coins_Store_Open();

		yield return null;
	}

	public void Initialize_BuyForCoins()
	{
		if (GameComponent.gameData.coins >= selectedItem.coinsPrise)
		{
			UIWhiteScreenAnimation.Play();
			selectedItem.PurchaseWithCoins();
		}
		else
		{
			UICoinsNoMoney();
		}
	}

	public void Initialize_AcceptPurchaseForCoins()
	{
		Collector.analiticsService.Coins_Purchasing(selectedItem.name);
		UIWhiteScreenAnimation.Play();
		selectedItem.Purchasing(false);
	}

	public void Initialize_Purchasing_Effect()
	{
		UIWhiteScreenAnimation.Play();
	}
	
	public void Initialize_Buy_For_Cash()
	{
		Debug.Log("buying for cash");
		switch (selectedItem.name)
		{
			case "Nazi":
				Collector.BillingComponent.Purchase_WWII();
				break;
			case "Prison":
				Collector.BillingComponent.Purchase_Prison();
				break;
			case "Zombie":
				Collector.BillingComponent.Purchase_Zombies();
				break;
			case "Swat":
				Collector.BillingComponent.Purchase_SWAT();
				break;
		}
	}


	
	private void InitAfterDark()
	{
		isControlEnabled = true;
		GameComponent.input.Camera = CameraOfStore;

		if (!isWeaponStoreActive && !isCoinsStoreActive)
		{
			GameComponent.input.state = InputState.Store;
		}

		GameComponent.gameState = GameState.Store;
	}

	public void GoFromWeaponToCoinsStore()
	{
		Collector.StoreComponent.Close_Weapon_Store();
		Collector.StoreComponent.Coins_Store_Open();
	}

	public void StartGameWithHero()
	{
		GameComponent.from_Store_To_Gameplay = true;

		isControlEnabled = false;
		UIBlackScreenShow();
		GameComponent.input.state = InputState.None;
	}

	public void UIBlackScreenHide()
	{
		UIBlackScreenSprite.gameObject.SetActive(true);
		ColorOfBlackScreen.a = 1.0f;
		isUIBlackScreenVisible = true;
		UIBlackScreenTargetOpacity = 0;
	}

	public void UIBlackScreenShow()
	{
		UIBlackScreenSprite.gameObject.SetActive(true);
		isUIBlackScreenVisible = false;
		UIBlackScreenTargetOpacity = 1;
	}
	
	private void UIBlackScreenUpdate()
	{
		if (UIBlackScreenTargetOpacity == 1)
		{
			if (!isUIBlackScreenVisible)
			{
				ColorOfBlackScreen.a += stepOfBlackScreenColor * Time.deltaTime;

				if (ColorOfBlackScreen.a >= 1.0f)
				{
					ColorOfBlackScreen.a = 1.0f;
					isUIBlackScreenVisible = true;
					GameComponent.CallbackChangeScreen();
				}
				UIBlackScreenSprite.material.color = ColorOfBlackScreen;
			}
		}
		else
		{
			if (UIBlackScreenTargetOpacity == 0)
			{
				if (isUIBlackScreenVisible)
				{
					ColorOfBlackScreen.a -= stepOfBlackScreenColor * Time.deltaTime;

					if (ColorOfBlackScreen.a <= 0.0f)
					{
						InitAfterDark();
						ColorOfBlackScreen.a = 0.0f;
						isUIBlackScreenVisible = false;
						UIBlackScreenSprite.gameObject.SetActive(false);
						if (isJustStarted)
						{
							isJustStarted = false;
						}
					}
					UIBlackScreenSprite.material.color = ColorOfBlackScreen;
				}
			}
		}
	}

	private void TouchUpdate()
	{
		touch = false;
		
		if (isPickerHit)
		{
			touchStartPos = pointerPosition;
			
			pointOfSwipeStart = pointerPosition;
		}

		if (isPickerStaying)
		{
			touch = true;
			float speed = (pointerPosition.x - oldPosition.x) / Screen.width;
			oldPosition = pointerPosition;
			shopPivot.transform.position = (shopPosition + new Vector3(oldPosition.x - touchStartPos.x, 0.0f, 0.0f) / Screen.width * 8.0f);
			oldRelativeSpeed = speed;

			if (Mathf.RoundToInt(shopPivot.transform.position.x / interval) != targetItem)
			{
				// moved to next item, we should unscale current item, and scale next
				targetItem = Mathf.RoundToInt(shopPivot.transform.position.x / interval);
				
				RebuildItems();
				SelectItem();

				Collector.GameComponent.SecretKeyClean();
			}
		}
		
		if (isPickerReleased)
		{
			pointOfSwipeEnd = pointerPosition;
			
			Vector2 estimatedTouchMoveVector = pointOfSwipeEnd - pointOfSwipeStart;
			float afterTouchDistance = Mathf.Abs(estimatedTouchMoveVector.x)/Screen.width;
			
			float speed = oldRelativeSpeed;
			
			if (Mathf.Abs(speed) > maxSwipe && afterTouchDistance > minLengthOfSwipe)
			{
				shopPosition.x = shopPivot.transform.position.x;
				targetItem = Mathf.RoundToInt(shopPivot.transform.position.x / interval);
                
				if (speed > 0.0f) targetItem = targetItem + 2;
				else targetItem = targetItem - 2;

				RebuildItems();
				SelectItem();
			}
			else
			{
				if (Mathf.Abs(speed) > minSwipe && afterTouchDistance > minLengthOfSwipe)
				{
					shopPosition.x = shopPivot.transform.position.x;
					targetItem = Mathf.RoundToInt(shopPivot.transform.position.x / interval);
			
					if (speed > 0.0f) targetItem++;
					else targetItem--;
                
					RebuildItems();
					SelectItem();
				}
				else
				{
					shopPosition.x = shopPivot.transform.position.x;
					targetItem = Mathf.RoundToInt(shopPivot.transform.position.x / interval);
                
					RebuildItems();
					SelectItem();
				}
			}
			
			touch = false;
		}
		
		isPickerHit = false;
		isPickerReleased = false;
		isPickerStaying = false;
	}

	private void SelectItem()
	{
		foreach (StoreItem item in items)
		{
			if (item.position == -targetItem)
			{
				if (Collector.GameComponent.input.state == InputState.Store)
				{
					if (!item.isSelected)
					{
						Collector.soundComponent.Play_Swipe();
					}
				}

				selectedItem = item;
				item.Select();
				GameComponent.selectedHero = item;
				selectedItem.playButtomAnimation.Play();
			}
			else
			{
				item.CancelPurchasingWithCoins();
				item.playButtomAnimation.Stop();
				item.Deselect();
			}
		}
	}
	
	private void Movement()
	{
		if (shopPosition.x != targetItem * interval && !touch)
		{
			shopPosition.x = Mathf.Lerp(shopPosition.x, targetItem * interval, Time.deltaTime * 7.0f);
			shopPivot.transform.position = (shopPosition);
		}
	}
	
	private void RebuildItems()
	{
		foreach (StoreItem item in items)
		{
			if (item.position < -targetItem - 2)
			{
				item.position = item.position + items.Length;
				item.transform.localPosition = new Vector3(item.position * interval, 0.0f, 0.0f);
			}

			if (item.position > -targetItem + 2)
			{
				item.position = item.position - items.Length;
				item.transform.localPosition = new Vector3(item.position * interval, 0.0f, 0.0f);
			}
		}
	}
}
