/*
 * Sends two custom Unity Analytics events built from key/value dictionaries: round results and
 * coin-store purchases. Start registers the component in Collector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AnaliticsService : MonoBehaviour
{
    void Start()
    {
        Collector.analiticsService = this;
    }

    public void Round_Results(int score, TimeSpan time, float difficulty)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("score", score);
        // Time is sent as whole seconds, truncated: 95.8 s becomes 95.
        data.Add("time", (int)time.TotalSeconds);
        data.Add("difficulty", difficulty);
        Analytics.CustomEvent("Round_Results", data);
    }

    public void Coins_Purchasing(string itemName)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("item", itemName);
        Analytics.CustomEvent("Coins_Purchasing", data);
    }
}
