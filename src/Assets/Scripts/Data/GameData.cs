/*
 * Holds all persisted player state. Game writes and reads it whole with BinaryFormatter, so its
 * fields, the private kill counters included, make up the save format. DefaultSettings resets it
 * for a new player, and Game's loader fills in weapon and character entries when they are absent.
 */
using UnityEngine;

[System.Serializable] 
//Custom Data for saving in Disc
public class GameData
{
    //weapons
    public StoreWeapon [] weapon;
	//character
    public Character bridgeCharacter;
    public Character naziCharacter;
    public Character prisonCharacter;
    public Character swatCharacter;
    public Character zombieCharacter;
    public Character trampCharacter;
    public Character chinaCharacter;
    public Character ppapCharacter;
    public Character haloweenCharacter;

    //sound
    public bool isSoundEnabled;
	public bool isMusicEnabled;
    //game
    public bool isPresentAwarded;
    public System.DateTime timeOfGettingPrize;
    public int launches;

    public bool isAppRated;
    public int rateLaunch;

    /// <summary>
    /// The kill counter is changed only through Increase_Kills_For_Prize and Clean_Kills_For_Prize.
    /// Both counters are private but are still saved with the rest.
    /// </summary>
    private int killsForPrize;
    private int prizeKillsLimit;

    public bool isAdsRewardWaiting;

    //achievements
    public int countOfFacebookPosts;
    public bool achievement_karateKid;
    public bool achievement_superhero;
    public bool achievement_rushFighter;
    public bool achievement_alphaMale;
    public bool achievement_notAHuman;
    public bool achievement_phenomenon;

    public string name = "Edit it, and you'll lose everything!";

    /// <summary>
    /// Ten slots indexed by store item. Game.GameData_Save_Purchases overwrites them from the store
    /// on every save.
    /// </summary>
    public bool[] purchasingItem = new bool[10];

    public bool gotFirstlaunchPrize;
    public bool isAdsPurchased;

    /// <summary>
    /// One best rank per hero id, only ever raised through Game.GameData_Rank_Write.
    /// </summary>
    public int [] ranks = new int[10];
    
    /// <summary>
    /// These starting values hold only until DefaultSettings runs, which sets both to 0.
    /// </summary>
    public int hightScore = 10;
    public int coins = 3;

    public void Increase_Kills_For_Prize(int amountOfKills)
    {
        killsForPrize += amountOfKills;
    }

    public void Clean_Kills_For_Prize()
    {
        killsForPrize = 0;
    }

    public void Purchase(int item)
    {
        purchasingItem[item] = true;
    }

    public void DefaultSettings()
    {
        launches = 0;

        rateLaunch = 1;

        isAdsPurchased = false;
        isAppRated = false;

        prizeKillsLimit = 2000;
        killsForPrize = 0;
        isPresentAwarded = false;
        // Today's midnight minus 23 hours gives 01:00 on the previous day.
        timeOfGettingPrize = System.DateTime.Today - new System.TimeSpan(23, 0, 0);

        // Item 0 is owned from the start, and the other slots keep their current values.
        Purchase(0);
        hightScore = 0;
        coins = 0;
        isSoundEnabled = true;
        isMusicEnabled = true;

        countOfFacebookPosts = 0;

        for (int i = 0; i < ranks.Length; i++)
        {
            ranks[i] = 0;
        }

        gotFirstlaunchPrize = false;

        //reset achievements
        achievement_karateKid = false;
		achievement_superhero = false;
		achievement_rushFighter = false;
		achievement_alphaMale = false;
        achievement_notAHuman = false;
        achievement_phenomenon = false;
    }

    public void Echo()
    {
        Debug.Log("\\=======================");
        Debug.Log("Highscore: " + hightScore);
        Debug.Log("Coins: " + coins);
        Debug.Log("Sound: " + isSoundEnabled);
        Debug.Log("Music: " + isMusicEnabled);
        Debug.Log("\\---------------");

        Debug.Log("Purchasing items: ");
        for (int i=0; i<purchasingItem.Length; i++)
        {
            if (purchasingItem[i])
                Debug.Log("Item " + i + " purchased");
        }

        Debug.Log("\\=======================");
    }

    /// <summary>
    /// Gives this hero the same weapon and kit number as the loader does when it builds characters.
    /// </summary>
    public void Force_CreateDataForPPAP()
    {
        ppapCharacter = new Character();
        ppapCharacter.selectedWeapon = "pen";
        ppapCharacter.kit_number = 25;
    }

    public void Force_CreateDataForHaloween()
    {
        haloweenCharacter = new Character();
        haloweenCharacter.selectedWeapon = "backbone";
        haloweenCharacter.kit_number = 31;
    }
}

[System.Serializable]
public class StoreWeapon
{
    public string name;
    public bool isLocked;
    public bool isPurchased;
}

[System.Serializable]
public class Character
{
    public string selectedWeapon;
    public int kit_number;
}
