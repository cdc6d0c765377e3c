/*
 * Contract for a game-service backend: sign-in and logout, rating and sharing, leaderboards and
 * score posting, achievements for each level's rank, and named special achievements, plus the
 * failed-login message and the service's name.
 */
using UnityEngine;

public interface INTERFACE_GameService
{
	void Initialize();
	void Authentificate();
	void RateUs_Dialog();
	void Logout();
	void Share(Texture2D image);
	void Leaderboard();
	void Post_Score(int score);
	void Achievements();
	void Achievement_Rank(int world_id, int level);
	void Achievement_Special_Bicurious();
	void Achievement_Special_Collection();
	void Achievement_Special_Publisher();
	void Achievement_Special_MilitaryReporter();
	void Achievement_Special_BigStart();
	void Achievement_Special_KarateKid();
	void Achievement_Special_SuperHero();
	void Achievement_Special_RushFighter();
	void Achievement_Special_AlphaMale();
	void Achievement_Special_NotAHuman();
	void Achievement_Special_Phenomenon();
	string Message_OnLoggingFailed();
	string GetServiceName();
}
