/*
 * Implements the game service interface on Google Play through the singletons GooglePlayConnection
 * and GooglePlayManager, naming leaderboards and achievements by fixed string ids. Initialize
 * builds the rank achievement table, subscribes to connection events, and then either connects or
 * reports an existing connection at once. Connection results flow back to GameService through
 * Collector. A player connection calls Callback_Logged_In, and a failed result calls
 * Callback_Logging_Failed.
 */
using UnityEngine;
using SA.Pattern;

public class GameService_Google : INTERFACE_GameService
{
	/// <summary>
	/// Rows are world ids and columns are rank levels 1 to 5. InitializeAchievementMatrix fills the
	/// table during Initialize.
	/// </summary>
	private string[,] matrixOfRankAchievements = new string[5,5];
	private string leaderboardID = "YOUR_LEADERBOARD_ID";
	
	public GameService_Google()
	{
	}

    public void Initialize()
    {
        // The table is filled first, so Achievement_Rank finds its ids once Initialize has run.
        InitializeAchievementMatrix();

        // Each call to Initialize adds these handlers again, so after two calls every later event
        // reaches them twice.
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

        // When already connected, OnPlayerConnected is called directly, so GameService is marked
        // logged in without waiting for an event.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            Debug.Log(" --------------------------------------- Already connected :) -----------------------------------------");
            OnPlayerConnected();
        }
        else
        {
            Debug.Log("User not connected yet");
            Singleton<GooglePlayConnection>.Instance.Connect();
        }
    }

    public void Authentificate()
	{
		Debug.Log("GooglePlay Authentificate");
    }
	
	public void RateUs_Dialog()
	{
        AndroidNativeUtility.OpenAppRatingPage("https://play.google.com/store/apps/details?id=com.example.game");
    }

    public void Logout()
    {
    }

    public void Share(Texture2D image)
	{
    }

    public void Leaderboard()
    {
        // The leaderboard is shown and scored under the same literal id.
        Singleton<GooglePlayManager>.Instance.ShowLeaderBoard("leaderboard_rush_fight");
    }

    public void Post_Score(int score)
    {
        Singleton<GooglePlayManager>.Instance.SubmitScore("leaderboard_rush_fight", score);
    }
	
	public void Achievements()
	{
        Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
    }
	
	public void Achievement_Rank(int world_id, int level)
	{
        // world_id picks the row, and level is 1-based: world 2, level 3 unlocks [2,2],
        // "achievement_justice". A world_id of 5 or more is ignored, while a level outside 1 to 5
        // makes the array index throw.
        if (world_id < matrixOfRankAchievements.GetLength(0))
            Singleton<GooglePlayManager>.Instance.UnlockAchievement(matrixOfRankAchievements[world_id, level - 1]);
    }

	
	public void Achievement_Special_Bicurious()
	{
        Singleton<GooglePlayManager>.Instance.UnlockAchievement("achievement_bicurious");
    }
	
	public void Achievement_Special_Collection()
	{
        Singleton<GooglePlayManager>.Instance.UnlockAchievement("achievement_collection");
    }
	
	public void Achievement_Special_Publisher()
	{
        Singleton<GooglePlayManager>.Instance.UnlockAchievement("achievement_publisher");
    }
	
	public void Achievement_Special_MilitaryReporter()
	{
        Singleton<GooglePlayManager>.Instance.UnlockAchievement("achievement_military_reporter");
    }
	
	public void Achievement_Special_BigStart()
	{
        Singleton<GooglePlayManager>.Instance.UnlockAchievement("achievement_big_start");
    }
	
	public void Achievement_Special_KarateKid()
	{
        Singleton<GooglePlayManager>.Instance.UnlockAchievement("achievement_karate_kid");
    }
	
	public void Achievement_Special_SuperHero()
	{
        Singleton<GooglePlayManager>.Instance.UnlockAchievement("achievement_superhero");
    }
	
	public void Achievement_Special_RushFighter()
	{
        Singleton<GooglePlayManager>.Instance.UnlockAchievement("achievement_rush_fighter");
    }
	
	public void Achievement_Special_AlphaMale()
	{
        Singleton<GooglePlayManager>.Instance.UnlockAchievement("achievement_alphamale");
    }
	
	public void Achievement_Special_NotAHuman()
	{
        Singleton<GooglePlayManager>.Instance.UnlockAchievement("achievement_not_a_human");
    }

	public void Achievement_Special_Phenomenon()
	{
        Singleton<GooglePlayManager>.Instance.UnlockAchievement("achievement_phenomenon");
    }
	
	public string Message_OnLoggingFailed()
	{
		return "Google Play Logging Failed";
	}
	
	public string GetServiceName()
	{
		return "Google Play";
	}

    void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        Debug.Log("ActionConnectionResultReceived");

        // Success only logs; the logged-in flag comes from OnPlayerConnected instead.
        if (result.IsSuccess)
        {
            Debug.Log("************************************ Connected! ************************************");
        }
        else
        {
            Debug.Log("***************Conection failed with code: " + result.code);
            // A failed result is reported through GameService, which shows the message from
            // Message_OnLoggingFailed as an informer.
            Collector.GameServiceComponent.Callback_Logging_Failed();
        }
    }
    void OnPlayerConnected()
    {
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!Player Connected!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

        Collector.GameServiceComponent.Callback_Logged_In();
    }

	/// <summary>
	/// Each row holds five ids ordered by rank level, so column index equals level minus one.
	/// </summary>
	private void InitializeAchievementMatrix()
	{
		//Matrix0 Achievement
		matrixOfRankAchievements[0,0] = "achievement_volunteer";
		matrixOfRankAchievements[0,1] = "achievement_office_rat";
		matrixOfRankAchievements[0,2] = "achievement_principal";
		matrixOfRankAchievements[0,3] = "achievement_mayor";
		matrixOfRankAchievements[0,4] = "achievement_president";
		//Matrix1 Achievement
		matrixOfRankAchievements[1,0] = "achievement_mothers_darling";
		matrixOfRankAchievements[1,1] = "achievement_brave_soldier";
		matrixOfRankAchievements[1,2] = "achievement_medal_of_honor";
		matrixOfRankAchievements[1,3] = "achievement_war_hero";
		matrixOfRankAchievements[1,4] = "achievement_one_man_army";
		//Matrix2 Achievement
		matrixOfRankAchievements[2,0] = "achievement_where_are_my_donuts";
		matrixOfRankAchievements[2,1] = "achievement_true_cop";
		matrixOfRankAchievements[2,2] = "achievement_justice";
		matrixOfRankAchievements[2,3] = "achievement_sheriff";
		matrixOfRankAchievements[2,4] = "achievement_you_shall_not_pass";
		//Matrix3 Achievement
		matrixOfRankAchievements[3,0] = "achievement_negotiator";
		matrixOfRankAchievements[3,1] = "achievement_raid";
		matrixOfRankAchievements[3,2] = "achievement_police_brutality";
		matrixOfRankAchievements[3,3] = "achievement_swag_s.w.a.t.";
		matrixOfRankAchievements[3,4] = "achievement_die_hard";
		//Matrix4 Achievement
		matrixOfRankAchievements[4,0] = "achievement_dont_touch_my_brain";
		matrixOfRankAchievements[4,1] = "achievement_undertaker_fury";
		matrixOfRankAchievements[4,2] = "achievement_brain_collector";
		matrixOfRankAchievements[4,3] = "achievement_zombies_slaughter";
		matrixOfRankAchievements[4,4] = "achievement_bruce_kampbell";
	}
}
