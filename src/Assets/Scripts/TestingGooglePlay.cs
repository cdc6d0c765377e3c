/*
 * A test screen for Google Play services. On Start it subscribes to the connection events and
 * connects. Buttons call the other methods to reconnect, show leaderboards or achievements, submit
 * a fixed score of 444 and unlock an achievement. The connection callbacks write their results
 * into two text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestingGooglePlay : MonoBehaviour
{
    public Text statusText;
    public Text messageText;

    // Use this for initialization
    void Start()
    {
        // The handlers are attached before Connect so an immediate result is not missed.
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

        GooglePlayConnection.Instance.Connect();
    }

    void OnDestroy()
    {
        // Unsubscribes from the static events so this destroyed object is no longer called back.
        GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
        GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Connect()
    {
        GooglePlayConnection.Instance.Connect();
    }

    public void Leaderboards()
    {
        GooglePlayManager.Instance.ShowLeaderBoardById("YOUR_LEADERBOARD_ID");
    }

    public void PostScore()
    {
        GooglePlayManager.Instance.SubmitScore("leaderboard_rush_fight", 444);
    }

    public void UnlockAchievement()
    {
        GooglePlayManager.Instance.UnlockAchievement("achievement_not_a_human");
    }

    public void Achievements()
    {
        GooglePlayManager.Instance.ShowAchievementsUI();
    }

    private void OnPlayerConnected()
    {
        statusText.text = "Google Play connected";
    }

    private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        if (result.IsSuccess)
        {
            messageText.text = "Connected!";
        }
        else
        {
            // On failure the result code is shown on screen.
            messageText.text = "Cnnection failed with code: " + result.code;
        }
    }
}
