// Stand-in for Stan's Assets "Android Native" plugin (Google Play services part): not the plugin's code.
// Google Play sign-in connects at once; scores and achievements are kept in memory and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Pattern
{
	public abstract class Singleton<T> where T : Singleton<T>, new()
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new T();
				}
				return instance;
			}
		}
	}
}

public enum GPConnectionState
{
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
}

public enum GP_ConnectionResultCode
{
	SUCCESS = 0,
	SIGN_IN_REQUIRED = 4,
	NETWORK_ERROR = 7
}

public class GooglePlayConnectionResult
{
	public GP_ConnectionResultCode code;

	public bool IsSuccess
	{
		get { return code == GP_ConnectionResultCode.SUCCESS; }
	}
}

public class GooglePlayConnection : SA.Pattern.Singleton<GooglePlayConnection>
{
	public static event Action ActionPlayerConnected = delegate { };
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };

	public static GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;

	/// <summary>
	/// Here the connection is made synchronously and always succeeds, raising both events inside
	/// the call; the plugin signs in through Google Play services asynchronously, and sign-in can
	/// fail.
	/// </summary>
	public void Connect()
	{
		State = GPConnectionState.STATE_CONNECTING;
		Debug.Log("[Google Play stand-in] connecting");
		State = GPConnectionState.STATE_CONNECTED;
		GooglePlayConnectionResult result = new GooglePlayConnectionResult();
		result.code = GP_ConnectionResultCode.SUCCESS;
		ActionConnectionResultReceived(result);
		ActionPlayerConnected();
	}
}

public class GooglePlayManager : SA.Pattern.Singleton<GooglePlayManager>
{
	// what reached Google Play, for the console and the tests to read
	public readonly Dictionary<string, long> SubmittedScores = new Dictionary<string, long>();
	public readonly List<string> UnlockedAchievements = new List<string>();
	public readonly List<string> ShownScreens = new List<string>();

	/// <summary>
	/// Only records and logs the request, whereas the plugin opens Google Play's leaderboard
	/// screen.
	/// </summary>
	public void ShowLeaderBoard(string leaderboardName)
	{
		ShownScreens.Add("leaderboard:" + leaderboardName);
		Debug.Log("[Google Play stand-in] leaderboard " + leaderboardName + Scores_Of(leaderboardName));
	}

	public void ShowLeaderBoardById(string leaderboardId)
	{
		ShowLeaderBoard(leaderboardId);
	}

	public void SubmitScore(string leaderboardName, long score)
	{
		long best;
		if (!SubmittedScores.TryGetValue(leaderboardName, out best) || score > best)
		{
			SubmittedScores[leaderboardName] = score;
		}
		Debug.Log("[Google Play stand-in] score " + score + " submitted to " + leaderboardName);
	}

	public void ShowAchievementsUI()
	{
		ShownScreens.Add("achievements");
		Debug.Log("[Google Play stand-in] achievements: " + string.Join(", ", UnlockedAchievements));
	}

	public void UnlockAchievement(string achievementName)
	{
		if (!UnlockedAchievements.Contains(achievementName))
		{
			UnlockedAchievements.Add(achievementName);
		}
		Debug.Log("[Google Play stand-in] achievement unlocked: " + achievementName);
	}

	private string Scores_Of(string leaderboardName)
	{
		long best;
		return SubmittedScores.TryGetValue(leaderboardName, out best) ? " (your best: " + best + ")" : " (no score yet)";
	}
}
