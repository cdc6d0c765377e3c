/*
 * Implements INTERFACE_GameService for iOS. Most members have empty bodies, so calling them has no
 * effect. Message_OnLoggingFailed and GetServiceName return fixed strings. Achievement_Rank reads
 * an ID from a 5×5 table keyed by world and rank level.
 */
using UnityEngine;

public class GameService_Ios : INTERFACE_GameService
{
	UnityEngine.SocialPlatforms.IAchievement[] localUserAchievements;

	/// <summary>
	/// Rows are worlds 0 to 4 in the order InitializeAchievementMatrix fills them, and columns are
	/// rank levels 1 to 5 stored at 0 to 4. Entries stay null until that method fills them.
	/// </summary>
	string[,] matrixOfRankAchievements = new string[5,5];

	string leaderboardID = "grp.rushfightScores";

	public GameService_Ios () { }

	public void Initialize() { }

	public void Authentificate() { }

	public void RateUs_Dialog () { }

	public void Logout() { }

	public void Share(Texture2D image) { }

	public void Leaderboard() { }

	public void Post_Score (int score) { }

	public void Achievements() { }

	public void Achievement_Rank ( int world_id, int level){

		// level is 1-based: world 1, level 3 reads [1, 2], the third ID in the second row. A world
		// outside 0–4 or a level outside 1–5 throws IndexOutOfRangeException.
		string achievementID = matrixOfRankAchievements[world_id, level-1];
	}

	public void Achievement_Special_Bicurious(){}

	public void Achievement_Special_Collection(){}

	public void Achievement_Special_Publisher(){}

	public void Achievement_Special_MilitaryReporter(){}

	public void Achievement_Special_BigStart(){}

	public void Achievement_Special_KarateKid(){}

	public void Achievement_Special_SuperHero(){}

	public void Achievement_Special_RushFighter(){}

	public void Achievement_Special_AlphaMale(){}

	public void Achievement_Special_NotAHuman(){}

	public void Achievement_Special_Phenomenon(){}

	public string Message_OnLoggingFailed(){
		return "Game Center Logging Failed";
	}

	public string GetServiceName(){
		return "Game Center";
	}

	void InitializeAchievementMatrix(){
		matrixOfRankAchievements[0,0] = "achrank_bridge_1";
		matrixOfRankAchievements[0,1] = "achrank_bridge_2";
		matrixOfRankAchievements[0,2] = "achrank_bridge_3";
		matrixOfRankAchievements[0,3] = "achrank_bridge_4";
		matrixOfRankAchievements[0,4] = "achrank_bridge_5";

		matrixOfRankAchievements[1,0] = "achrank_wwii_1";
		matrixOfRankAchievements[1,1] = "achrank_wwii_2";
		matrixOfRankAchievements[1,2] = "achrank_wwii_3";
		matrixOfRankAchievements[1,3] = "achrank_wwii_4";
		matrixOfRankAchievements[1,4] = "achrank_wwii_5";

		matrixOfRankAchievements[2,0] = "achrank_prison_1";
		matrixOfRankAchievements[2,1] = "achrank_prison_2";
		matrixOfRankAchievements[2,2] = "achrank_prison_3";
		matrixOfRankAchievements[2,3] = "achrank_prison_4";
		matrixOfRankAchievements[2,4] = "achrank_prison_5";

		matrixOfRankAchievements[3,0] = "achrank_swat_1";
		matrixOfRankAchievements[3,1] = "achrank_swat_2";
		matrixOfRankAchievements[3,2] = "achrank_swat_3";
		matrixOfRankAchievements[3,3] = "achrank_swat_4";
		matrixOfRankAchievements[3,4] = "achrank_swat_5";

		matrixOfRankAchievements[4,0] = "achrank_zombie_1";
		matrixOfRankAchievements[4,1] = "achrank_zombie_2";
		matrixOfRankAchievements[4,2] = "achrank_zombie_3";
		matrixOfRankAchievements[4,3] = "achrank_zombie_4";
		matrixOfRankAchievements[4,4] = "achrank_zombie_5";
	}
}
