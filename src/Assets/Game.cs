/*
 * Acts as the hub component. On Start it loads the saved GameData and registers itself in
 * Collector, and other components then read and change that single gameData instance. Save data
 * goes to a main file, a backup file and cloud writes. Loading falls back from the main file to
 * the backup and then to defaults. Coin rewards are coroutines that add coins step by step,
 * refresh whichever label gameState names, and then save and back up. Screen switches run through
 * CallbackChangeScreen, which acts on one-shot flags set beforehand, and CheckSecretKey matches
 * the last eight typed characters against fixed codes.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class Game : MonoBehaviour
{
	/// <summary>
	/// Tracks the active screen as two booleans. StartGameFromStore flips them, and a new instance
	/// starts on the store.
	/// </summary>
	public class State
	{
		public bool isStore;
		public bool isGameplay;

		public State()
		{
			isStore = true;
			isGameplay = false;
		}
	}
	
	
	/// <summary>
	/// Refresh_Coins_UI reads this to pick which coin label to update. It is separate from the
	/// State instance, which this class updates on its own.
	/// </summary>
	public GameState gameState = GameState.Store;//Game initalize with Store screen
	
	public int amountOfCoinsForPrize = 10;
    public bool neetToRestorePurchases;
	public InputControl input;

	
	//store
	public Camera StoreCamera;
	public GameObject Store;
	public StoreItem selectedHero;
    public Store StoreComponent;
    public StoreWeapon [] weapon;
	
	//gameplay
	public Camera GameplayCamera;
	public GameObject Gameplay;
	public Gameplay GameplayComponent;
	public bool isLevelLoaded;
	
	//screen change
	public bool from_Store_To_Gameplay;
	public bool from_Gameplay_ToStore;

	//prize settings
	public int intervalOfPrizeInHours;
    public int amountOfCoinsForVideo;

	//scores per kill
	private int scoresPerKill = 1;
	public int ScoresPerKill { get { return scoresPerKill; } set { scoresPerKill = value; } }
	//state
	private State state;

    public GameData gameData;
    /// <summary>
    /// Both names are appended to Application.persistentDataPath, so each starts with a slash. The
    /// save file and the backup file hold the same serialized GameData.
    /// </summary>
    private string savePath = "/f_00916s.dat";
    private string backupPath = "/f_00916b.dat";
	
	/// <summary>
	/// Rolling buffer of the most recently typed characters for CheckSecretKey, kept to at most
	/// eight.
	/// </summary>
	private string codekey = string.Empty;

    public GameObject SecretConsole;
	
	//Developers mode
    public bool dev_ShowStartOnRebriefing;
    public bool dev_ShowMedalOnRebriefing;	
	
	void Start()
	{
		Application.targetFrameRate = 60;
		
		state = new State();
        // Loading must come before launches is incremented. The increased count stays in memory
        // until one of the save methods writes it out.
        gameData = GameData_LoadGameData();
        gameData.launches++;
		
		//Add reference to certain component
		Collector.GameComponent = this;
	}
	
	void Update()
	{
		input.Update();
		
		if(Input.GetKeyDown(KeyCode.I))
		{
			if(Collector.GameplayComponent != null)
			{
				for(int i = 0; i < 10; i++)
				{
					Collector.GameplayComponent.Initiate_AddScore();
				}	
			}
		}	
		
		if(Input.GetKeyDown(KeyCode.O))
		{
			if(Collector.GameplayComponent != null)
			{
				for(int o = 0; o < 100; o++)
				{
					Collector.GameplayComponent.Initiate_AddScore();
				}	
			}
		}
	}




	//-------------------------------------------
	//Platform Callbacks:
	//-------------------------------------------
	void OnApplicationPause(bool paused)
	{
	}


	public void Pause()
	{
		Debug.Log("Success!!!");
	}








	//coins
	public void Refresh_Coins_UI()
	{
		// The coin text is built from "+", the count and "@", so 42 coins reads "+42@". In
		// Rebriefing the gameplay label is written directly, and any other state refreshes
		// nothing.
		if(gameState == GameState.Store)
		{
			GameData_RefreshCoins();
		}
		else if(gameState == GameState.Gameplay)
		{
			Collector.GameplayComponent.Initiate_RefreshCoins();
		}
		else if(gameState == GameState.Rebriefing)
		{
			Collector.GameplayComponent.textCoins.text = "+" + gameData.coins.ToString() + "@";
		}
	}

    /// <summary>
    /// Counts amountOfCoinsForVideo coins in one at a time; the coroutine saves when it finishes.
    /// </summary>
    public void Reward_Coins_After_Crash()
    {
        StartCoroutine(Reward_Coins_After_Crash_Coroutine(amountOfCoinsForVideo));
    }

    public void Reward_FirstLaunch_Prize_Coins()
    {
        // The flag is set and saved at once, before the coroutine's one-second wait, so a second
        // call while coins are still counting does nothing. With fast set, 25 steps of 30 coins
        // give 750 coins, and the coroutine saves again when done.
        if(!gameData.gotFirstlaunchPrize)
        {
            StartCoroutine(Reward_Prize_Coins_Coroutine(25, true));
            gameData.gotFirstlaunchPrize = true;
            GameData_SaveGameData();
        }
    }

    IEnumerator Reward_Coins_After_Crash_Coroutine(int coins)
    {
        int coinsLeft = coins;
        // Adds one coin per step every 0.1 s, so 20 coins take about two seconds. Each step
        // refreshes the current screen's label and plays a tick.
        while(coinsLeft > 0)
        {
            Collector.GameComponent.gameData.coins++;
            Collector.GameComponent.Refresh_Coins_UI();
            Collector.soundComponent.Play_Coin_Counting();
			coinsLeft--;
            yield return new WaitForSeconds(0.1f);
        }
        // Only after the last coin does it clear isAdsRewardWaiting and write both the save file
        // and the backup.
        Collector.GameComponent.gameData.isAdsRewardWaiting = false;
		Collector.soundComponent.Play_Coin_Get();
        Collector.GameComponent.GameData_SaveGameData();
        Collector.GameComponent.GameData_BackupGameData();
    }

    /// <summary>
    /// coins is a step count, not a coin total. After an initial one-second wait, each step adds 1
    /// coin, or 30 when fast is set.
    /// </summary>
    public IEnumerator Reward_Prize_Coins_Coroutine(int coins, bool fast = false)
    {
        int coinsLeft = coins;
        yield return new WaitForSeconds(1f);
        while (coinsLeft > 0)
        {
            if(fast)
            {
                Collector.GameComponent.gameData.coins += 30;
            }
            else
            {
                Collector.GameComponent.gameData.coins++;
            }
            
            Collector.GameComponent.Refresh_Coins_UI();
            Collector.soundComponent.Play_Coin_Counting();
            coinsLeft--;
            yield return new WaitForSeconds(0.05f);
        }
        Collector.GameComponent.gameData.isAdsRewardWaiting = false;
		Collector.soundComponent.Play_Coin_Get();
        Collector.GameComponent.GameData_SaveGameData();
        Collector.GameComponent.GameData_BackupGameData();
    }

    public IEnumerator Reward_NoAds_Coins_Coroutine(int coins)
    {
        int coinsLeft = coins;
        while (coinsLeft > 0)
        {
                // Each step adds 100 coins, so coins = 5 gives 500.
                Collector.GameComponent.gameData.coins +=  100;
            
            Collector.GameComponent.Refresh_Coins_UI();
            Collector.soundComponent.Play_Coin_Counting();
            coinsLeft--;
            yield return new WaitForSeconds(0.05f);
        }
        Collector.GameComponent.gameData.isAdsRewardWaiting = false;
		Collector.soundComponent.Play_Coin_Get();
        Collector.GameComponent.GameData_SaveGameData();
        Collector.GameComponent.GameData_BackupGameData();
    }
	
	
	//change screen
	public void CallbackChangeScreen()
	{
		// Both flags are checked independently and each is cleared after its switch runs, so a
		// single call can perform both switches and each flag acts once per set.
		if(from_Store_To_Gameplay)
		{
			StartGameFromStore();
			from_Store_To_Gameplay = false;
		}

		if(from_Gameplay_ToStore)
		{
			// Gameplay is hidden before the store is shown, and ScreenStore re-runs
			// StoreComponent.Init on every return.
			ScreenGameplayHide();
			ScreenStore();
			from_Gameplay_ToStore = false;
		}
	}


    //save game
    public void GameData_Ranks_Echo()
    {
        for (int i = 0; i < gameData.ranks.Length; i++)
        {
            Debug.Log("ranks[" + i + "] = " + gameData.ranks[i]);
        }
    }
    public void GameData_Rank_Write(int hero_id, int rank)
    {

        // Ranks only rise: with 3 stored, writing 2 leaves 3 and writing 5 stores 5. hero_id must
        // index ranks, which holds ten entries in a new GameData.
        if (rank > gameData.ranks[hero_id])
        {
            gameData.ranks[hero_id] = rank;
        }
    }

    public int GameData_Rank_Read(int hero_id)
    {
        return gameData.ranks[hero_id];
    }
    
    public void GameData_Save_Purchases()
    {
        // Mirrors each store item's unlocked state into purchasingItem by index. The store must
        // not have more items than purchasingItem's length, which is ten in a new GameData.
        for (int i = 0; i < Collector.StoreComponent.items.Length; i++)
        {
            gameData.purchasingItem[i] = !Collector.StoreComponent.items[i].isLocked;
        }
    }

    public void GameData_SaveGameData()
    {
        // Purchases are copied in first so the file matches the store. After the local file is
        // written, coins, highscore, ranks and purchases are pushed through the cloud component.
        GameData_Save_Purchases();
		
		
        BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Open(Application.persistentDataPath + savePath, FileMode.OpenOrCreate);
		
        bf.Serialize(file, gameData);
		file.Close();
		

		Collector.CloudComponent.Write_Coins();
		Collector.CloudComponent.Write_Highscore();
		Collector.CloudComponent.Write_Ranks();
		Collector.CloudComponent.Write_Purchases();
    }

    public void GameDate_Delete()
    {
        File.Delete(Application.persistentDataPath + savePath);
        File.Delete(Application.persistentDataPath + backupPath);
    }

    /// <summary>
    /// Performs the same local write as GameData_SaveGameData but skips the cloud writes.
    /// </summary>
    public void GameData_FastSaving()
    {
        GameData_Save_Purchases();

        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Open(Application.persistentDataPath + savePath, FileMode.OpenOrCreate);

        bf.Serialize(file, gameData);
        file.Close();
    }

    /// <summary>
    /// Writes the same data to the backup file. GameData_LoadGameData reads that file only when the
    /// main file is missing or fails to deserialize.
    /// </summary>
    public void GameData_BackupGameData()
    {
        GameData_Save_Purchases();

        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Open(Application.persistentDataPath + backupPath, FileMode.OpenOrCreate);

        bf.Serialize(file, gameData);
        file.Close();
    }

    public void GameData_Spend_Coins(int coins_spent)
    {
		// Subtracts without saving and updates the store's coin label whatever gameState is.
		gameData.coins -= coins_spent;
		Collector.StoreComponent.coinsAmount.text = "+" + gameData.coins.ToString() + "@";
    }

    public void GameData_RefreshCoins()
    {
        Collector.StoreComponent.coinsAmount.text = "+" + gameData.coins.ToString() + "@";
    }

    public GameData GameData_LoadGameData()
    {
        // Load order is the main file, then the backup, then DefaultSettings. A failed deserialize
        // leaves this fresh object in place, so a failure in both files ends with defaults applied
        // to it.
        GameData gameData = new GameData();
        bool createdGameData = false;
        bool createdBackupGameData = false;

        if (File.Exists(Application.persistentDataPath + savePath))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + savePath, FileMode.Open);

            try
            {
                gameData = (GameData)bf.Deserialize(file);
            }
            catch (System.Exception e)
            {
                // The exception is logged and not rethrown, and the finally block closes the file
                // either way.
                Debug.Log(e);
                createdGameData = true;
            }
            finally
            {
                file.Close();
            }
        }
        else
        {
            createdGameData = true;
        }

        if (createdGameData)
        {
            if (File.Exists(Application.persistentDataPath + backupPath))
            {
                BinaryFormatter bf = new BinaryFormatter();
                FileStream file = File.Open(Application.persistentDataPath + backupPath, FileMode.Open);

                try
                {
                    gameData = (GameData)bf.Deserialize(file);
                    Debug.Log("Loading GameData from Backup");
                }
                catch (System.Exception e)
                {
                    Debug.Log(e);
                    createdBackupGameData = true;
                }
                finally
                {
                    file.Close();
                }
            }
            else
            {
                createdBackupGameData = true;
            }
        }

        // Reached only when the main file and the backup both failed. DefaultSettings then
        // overrides the field initializers, for example coins 3 becomes 0.
        if (createdBackupGameData)
        {
            gameData.DefaultSettings();
            Debug.Log("Creating GameData");
        }

        // A null weapon array marks data without weapon and character entries, whether fresh or
        // loaded. Such data takes the inspector's weapon array and one Character per hero: seven
        // get "kungfu" with kit 0, and two get their own weapon and kit.
        if (gameData.weapon == null)
        {
            gameData.weapon = weapon;
            gameData.bridgeCharacter = new Character();
            gameData.bridgeCharacter.selectedWeapon = "kungfu";
            gameData.bridgeCharacter.kit_number = 0;

            gameData.naziCharacter = new Character();
            gameData.naziCharacter.selectedWeapon = "kungfu";
            gameData.naziCharacter.kit_number = 0;

            gameData.prisonCharacter = new Character();
            gameData.prisonCharacter.selectedWeapon = "kungfu";
            gameData.prisonCharacter.kit_number = 0;

            gameData.swatCharacter = new Character();
            gameData.swatCharacter.selectedWeapon = "kungfu";
            gameData.swatCharacter.kit_number = 0;

            gameData.zombieCharacter = new Character();
            gameData.zombieCharacter.selectedWeapon = "kungfu";
            gameData.zombieCharacter.kit_number = 0;

            gameData.trampCharacter = new Character();
            gameData.trampCharacter.selectedWeapon = "kungfu";
            gameData.trampCharacter.kit_number = 0;

            gameData.chinaCharacter = new Character();
            gameData.chinaCharacter.selectedWeapon = "kungfu";
            gameData.chinaCharacter.kit_number = 0;

            gameData.ppapCharacter = new Character();
            gameData.ppapCharacter.selectedWeapon = "pen";
            gameData.ppapCharacter.kit_number = 25;

            gameData.haloweenCharacter = new Character();
            gameData.haloweenCharacter.selectedWeapon = "backbone";
            gameData.haloweenCharacter.kit_number = 31;
        }
        return gameData;
    }

	void ScreenStore()
	{
		Store.SetActive(true);
		StoreComponent.Init();
	}

	void ScreenGameplay()
	{
		Gameplay.SetActive(true);
	}

	
	void ScreenStoreHide()
	{
		Store.SetActive(false);
	}

	void ScreenGameplayHide()
	{
		Gameplay.SetActive(false);
	}
	
	void StartGameFromStore()
	{
		// Nothing happens without a selected hero. The first start builds the level with
		// Initiate_Level_Constructor and sets isLevelLoaded. Every later start, even for a
		// different hero, calls Initiate_Gameplay_Restart after current_Level_ID is updated.
		if(selectedHero != null)
		{
			ScreenStoreHide();

			state.isStore = false;
			ScreenGameplay();
			state.isGameplay = true;

			if(selectedHero.hero_id != GameplayComponent.current_Level_ID)
			{
				GameplayComponent.current_Level_ID = selectedHero.hero_id;
			}

			if(!isLevelLoaded)
			{
				isLevelLoaded = true;
				GameplayComponent.Initiate_Level_Constructor(selectedHero.hero_id);
			}
			else
			{
				GameplayComponent.Initiate_Gameplay_Restart();
			}
		}
	}
	
	
	//--------------------
	//Secret Keys
	//--------------------
	
	public void CheckSecretKey(char character)
	{
		// Keeps only the last seven characters before appending, so the buffer never exceeds
		// eight. For example, "ABABABAB" becomes "BABABAB", and adding "A" gives "BABABABA".
		if(codekey.Length > 7)
		{
			codekey = codekey.Remove(0, codekey.Length - 7);
		}
		
		codekey += character;
		
		// Every code is exactly eight characters, and a match empties the buffer, so the next code
		// must be typed in full.
		if(codekey == "AABBABAB")
		{
            Collector.InfoServiceComponent.Create_Informer("A, C, ↑, B, ↑, B, A, ↓", true);
            SecretConsole.SetActive(true);
			codekey = string.Empty;
		}
		
		if(codekey == "BBBBBBBB")
		{
			Collector.GameServiceComponent.Achievement_Special_Bicurious();
			codekey = string.Empty;
		}
		
		if(codekey == "AAAAAAAA")
		{
            Collector.InfoServiceComponent.Create_Informer("Restoring Purchases", true);
            Collector.BillingComponent.Restore_Purchases();
			codekey = string.Empty;
		}
		
		if(codekey == "AABBAABB")
		{
			Collector.StoreComponent.Show_Developers_Screen();
			codekey = string.Empty;
		}
	}
	
	/// <summary>
	/// Empties the buffer so characters typed before this call cannot complete a code.
	/// </summary>
	public void SecretKeyClean()
	{
		codekey = string.Empty;
	}
}
