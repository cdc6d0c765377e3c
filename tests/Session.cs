// Test helper: loads a scene as the console player does and drives it with the player's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests change static state (the data path, the billing, cloud save and play fakes), so the
/// assembly attribute above runs them one at a time.
/// </summary>
public sealed class Session : IDisposable
{
    public readonly string DataDir;

    public Session(Action scene = null, string dataDir = null)
    {
        // A fresh temp folder per session keeps earlier saves out; passing a folder lets a test
        // reopen an existing save.
        DataDir = dataDir ?? Directory.CreateTempSubdirectory("rushfight-").FullName;
        Application.persistentDataPath = DataDir;
        // Clear every recording fake so one test's requests, scores and shares never show up in
        // the next.
        GoogleBilling.Reset();
        GoogleCloudSave.Data.Clear();
        GooglePlayManager.Instance.UnlockedAchievements.Clear();
        GooglePlayManager.Instance.SubmittedScores.Clear();
        GooglePlayManager.Instance.ShownScreens.Clear();
        AndroidSocialGate.Shares.Clear();
        AndroidNativeUtility.OpenedPages.Clear();
        EngineHost.Echo = false;
        EngineHost.LoadScene(scene ?? GameScene.Build);
        EngineHost.Frame();
    }

    public static GameData Data => Collector.GameComponent.gameData;

    public Session Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            UnityPlayer.Run(command);
        }
        return this;
    }

    public bool Shown(string text) => EngineHost.Output.Any(line => line.Contains(text));

    /// <summary>
    /// Only lines holding both "Exception" and a "   at " stack frame count, so a log line that
    /// merely mentions an exception is ignored.
    /// </summary>
    public string Errors => string.Join("\n", EngineHost.Output.Where(line => line.Contains("Exception") && line.Contains("   at ")));

    // a round without bonus enemies (a combo bonus punches by itself)
    public Session NoBonuses()
    {
        BonusService bonus = EngineHost.FindAll<BonusService>().First();
        bonus.bonusesPerRound = 0;
        bonus.Generate();
        return this;
    }

    // to the store, then into a fight with the selected hero
    public Session Fight() => Do("wait 5", "tap play", "wait 2");

    // punches the swinging enemy (or steps everyone on when nobody swings)
    public Session Punch(int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            // Nearest direction 1 is answered with A, anything else with D.
            Do(Collector.GameplayComponent.Get_Enemies_Nearest_Direction() == 1 ? "key A" : "key D");
        }
        return this;
    }

    // punches the wrong side until the player dies, then waits for the results
    public Session Die()
    {
        Do("wait 0.3");
        // Direction 0 means nobody swings; D steps everyone on until someone does, then the
        // opposite key misses.
        while (Collector.GameplayComponent.Get_Enemies_Nearest_Direction() == 0)
        {
            Do("key D");
        }
        Do(Collector.GameplayComponent.Get_Enemies_Nearest_Direction() == 1 ? "key D" : "key A", "wait 3");
        return this;
    }

    public void Dispose()
    {
        // Reset runs before the assertion, so a test that logged errors still leaves billing
        // declining for the next one.
        GoogleBilling.Reset();
        Assert.Equal("", Errors);
    }
}
