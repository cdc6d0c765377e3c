/*
 * Runs developer commands typed into an InputField. Commands matches the whole field text exactly,
 * and case-sensitively, against fixed strings, changes game state through Collector's static
 * components, and reports most results with an informer message. Close hides the console by
 * deactivating its GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class Console : MonoBehaviour
{
	public UnityEngine.UI.InputField field;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	static Dictionary<string, int> sp;

	public void Commands()
	{
		switch (field.text)
		{
			// Adds 1000 coins and refreshes the UI only; no save call follows here, unlike
			// Reward_Purchased_Coins.
			case "Rushcoin": Collector.GameComponent.gameData.coins += 1000; Collector.GameComponent.Refresh_Coins_UI();
			break;
			// Flips isConstantDifficulty on the gameplay player, then shows the new value.
			case "Adrenalineless": Collector.GameComponent.GameplayComponent.playerComponent.isConstantDifficulty = !Collector.GameComponent.GameplayComponent.playerComponent.isConstantDifficulty; 
								Collector.InfoServiceComponent.Create_Informer("Adrenalineless: " + Collector.GameComponent.GameplayComponent.playerComponent.isConstantDifficulty.ToString(), true);
			break;
			case "Hit1": Collector.GameComponent.ScoresPerKill = 1; Collector.InfoServiceComponent.Create_Informer("1 score per hit", true);
			break;
			case "Hit10": Collector.GameComponent.ScoresPerKill = 10; Collector.InfoServiceComponent.Create_Informer("10 scores per hit", true);
			break;
			case "Hit100": Collector.GameComponent.ScoresPerKill = 100; Collector.InfoServiceComponent.Create_Informer("100 scores per hit", true);
			break;
			// Clears cloud data first, then local data through GameDate_Delete. Clearlocal and
			// clearcloud each do one half alone, and clearcloud matches only in lower case.
			case "Clearalldata": Collector.CloudComponent.Clear_Cloud_Data(); Collector.GameComponent.GameDate_Delete(); Collector.InfoServiceComponent.Create_Informer("all data cleaned", true);
			break;
			case "Clearlocal": Collector.GameComponent.GameDate_Delete(); Collector.InfoServiceComponent.Create_Informer("local data cleaned", true);
			break;
			case "clearcloud": Collector.CloudComponent.Clear_Cloud_Data(); Collector.InfoServiceComponent.Create_Informer("cloud data cleaned", true);
			break;
			case "Rate": Collector.GameServiceComponent.Show_RateUs_Dialog();
			break;
			// These two commands set one rebriefing flag and clear the other, so only one of star
			// or medal is forced at a time.
			case "Always star": Collector.GameComponent.dev_ShowStartOnRebriefing = true; Collector.GameComponent.dev_ShowMedalOnRebriefing = false;
			break;
			case "Always medal": Collector.GameComponent.dev_ShowStartOnRebriefing = false; Collector.GameComponent.dev_ShowMedalOnRebriefing = true;
			break;
			// TimeSpan(0,0,1) is one second between video ads.
			case "Ads": Collector.adsServiceComponent.intervalOf_Video_Ads = new System.TimeSpan(0,0,1);
			break;
			case "Achievements": Collector.GameServiceComponent.Achievements();
			break;
			case "Cleanscores": Collector.GameComponent.gameData.hightScore = 0; Collector.GameServiceComponent.Post_Score();
			break;
			default: Collector.InfoServiceComponent.Create_Informer("Invalid command", true);
			break;
		}

		// Runs after every command, the invalid case included, so the field is always left empty.
		this.field.text  = string.Empty;
	}



	public void Close()
	{
		this.gameObject.SetActive(false);
	}
}
