/*
 * Meters play time between ads and shows Unity Ads placements. Update adds frame time to two
 * counters only while their timers run, and the Check methods compare them with the intervals (3
 * and 2 minutes by default). The rebriefing's rewarded video is guarded by its isVideoPressed
 * flag, and a finished view resets the video counter and grants the crash reward.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsService : MonoBehaviour
{
    public TimeSpan intervalOf_Video_Ads = new TimeSpan(0, 3, 0);
    public TimeSpan intervalOf_Interstitial_Ads = new TimeSpan(0, 2, 0);
    public string interstitialPlacement = "video";
    public string rewardedVideoPlacement = "rewardedVideo";

    /// <summary>
    /// Stop pauses a counter without resetting it. The video counter resets only after a finished
    /// rewarded video, and the interstitial counter only through Timer_Reset_For_Interstitial.
    /// </summary>
    private TimeSpan timeForVideo = TimeSpan.Zero;
    private TimeSpan timeForInterstitial = TimeSpan.Zero;
    private bool isVideoTimerRunning;
    private bool isInterstitialTimerRunning;

    void Start()
    {
        Collector.adsServiceComponent = this;
    }

    void Update()
    {
        if (isVideoTimerRunning)
        {
            // Time.deltaTime is scaled time, so a timeScale of 0 freezes both counters.
            timeForVideo += TimeSpan.FromSeconds(Time.deltaTime);
        }
        if (isInterstitialTimerRunning)
        {
            timeForInterstitial += TimeSpan.FromSeconds(Time.deltaTime);
        }
    }

    public void Start_Timer_For_Video()
    {
        isVideoTimerRunning = true;
    }

    public void Stop_Timer_For_Video()
    {
        isVideoTimerRunning = false;
    }

    public bool Check_Timer_For_Video()
    {
        return timeForVideo >= intervalOf_Video_Ads;
    }

    public void Start_Timer_For_Interstitial()
    {
        isInterstitialTimerRunning = true;
    }

    public void Stop_Timer_For_Interstitial()
    {
        isInterstitialTimerRunning = false;
    }

    public bool Check_Timer_For_Interstitial()
    {
        return timeForInterstitial >= intervalOf_Interstitial_Ads;
    }

    public void Timer_Reset_For_Interstitial()
    {
        timeForInterstitial = TimeSpan.Zero;
    }

    public void Show_Interstitial()
    {
        Advertisement.Show(interstitialPlacement);
    }

    public bool Is_Rewarded_Video_Ready()
    {
        return Advertisement.IsReady(rewardedVideoPlacement);
    }

    // the rebriefing's video button
    public void Show_Rewarded_Video()
    {
        // The flag is set before Show so a second press cannot start another video while one is
        // up.
        if (!Collector.GameplayComponent.rebriefing.isVideoPressed && Is_Rewarded_Video_Ready())
        {
            Collector.GameplayComponent.rebriefing.isVideoPressed = true;
            ShowOptions options = new ShowOptions();
            options.resultCallback = Callback_Rewarded_Video;
            Advertisement.Show(rewardedVideoPlacement, options);
        }
    }

    void Callback_Rewarded_Video(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            timeForVideo = TimeSpan.Zero;
            Collector.GameplayComponent.Rebriefing_Present_Line_Hide();
            Collector.GameComponent.Reward_Coins_After_Crash();
        }
        else
        {
            // A skipped or failed view clears the flag so the button works again.
            Collector.GameplayComponent.rebriefing.isVideoPressed = false;
        }
    }
}
