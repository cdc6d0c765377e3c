/*
 * Wraps the platform game service behind INTERFACE_GameService. Start registers this component in
 * Collector and creates the Google Play implementation, and the rest of the game calls the public
 * methods here. Most forwarding methods do nothing while Service is null, that is, before Start
 * runs. Login results come back through the Callback_ methods, which set the authenticated flag or
 * show an informer message.
 */
using UnityEngine;

public class GameService : MonoBehaviour
{
	private INTERFACE_GameService Service;
	private bool IsAuthenticated;

	void Start()
	{
		Collector.GameServiceComponent = this;
		Service = new GameService_Google();
	}

    public void Activate_GameService()
    {
        if (Service != null)
        {
            Activation();
        }
    }

    void Activation()
	{
		Service.Initialize();	
	}

	/// <summary>
	/// True once Callback_Logged_In has run; nothing here sets it back to false.
	/// </summary>
	public bool Is_Authentificated()
	{
		return IsAuthenticated;
	}
	
	void Callback_Activation_Failed()
	{
		Collector.InfoServiceComponent.Create_Informer(Service.GetServiceName() + ": Logging failed", true);
	}
	
	public void Share(Texture2D image)
	{
		if(Service != null)
		{
			Service.Share(image);
		}
	}

	public void Callback_Logged_In()
	{
		IsAuthenticated = true;
	}
	
	public void Callback_Logging_Failed()
	{
		Collector.InfoServiceComponent.Create_Informer(Service.Message_OnLoggingFailed(), true);
	}
	
	/// <summary>
	/// Shows the notice first and then asks the service to authenticate again.
	/// </summary>
	public void Callback_NonSigned_Action()
	{
		if(Service != null)
		{
			Collector.InfoServiceComponent.Create_Informer(Service.GetServiceName() + ": User not signed in", true);
			Service.Authentificate();
		}
	}
	
	//SERVICE INTERFACE

	public void Leaderboard()
	{
		if(Service != null)
		{
			Service.Leaderboard();
		}
	}
	
	public void Post_Score()
	{
		if(Service != null)
		{
			// Submits the stored high score from gameData rather than a score passed in by the
			// caller.
			Service.Post_Score(Collector.GameComponent.gameData.hightScore);
		}
	}
	
	public void Achievements()
	{
		if(Service != null)
		{
			Service.Achievements();
		}
	}
	
	public void Achievement_Rank(int world_id, int level)
	{
		if(Service != null)
		{
			Service.Achievement_Rank(world_id, level);
		}
	}
	
	public void Achievement_Special_Bicurious()
	{
		if(Service != null)
		{
			Service.Achievement_Special_Bicurious();
		}
	}
	
	public void Achievement_Special_Collection()
	{
		if(Service != null)
		{
			Service.Achievement_Special_Collection();
		}
	}
	
	public void Achievement_Special_Publisher()
	{
		if(Service != null)
		{
			Service.Achievement_Special_Publisher();
		}
	}
	
	public void Achievement_Special_MilitaryReporter()
	{
		if(Service != null)
		{
			Service.Achievement_Special_MilitaryReporter();
		}
	}

	public void Achievement_Special_BigStart()
	{
		if(Service != null)
		{
			Service.Achievement_Special_BigStart();
		}
	}
	
	public void Achievement_Special_KarateKid()
	{
		if(Service != null)
		{
			Service.Achievement_Special_KarateKid();
		}
	}
	
	public void Achievement_Special_SuperHero()
	{
		if(Service != null)
		{
			Service.Achievement_Special_SuperHero();
		}
	}
	
	public void Achievement_Special_RushFighter()
	{
		if(Service != null)
		{
			Service.Achievement_Special_RushFighter();
		}
	}
	
	public void Achievement_Special_AlphaMale()
	{
		if(Service != null)
		{
			Service.Achievement_Special_AlphaMale();
		}
	}
	
	public void Achievement_Special_NotAHuman()
	{
		if(Service != null)
		{
			Service.Achievement_Special_NotAHuman();
		}
	}

	public void Achievement_Special_Phenomenon()
	{
		if(Service != null)
		{
			Service.Achievement_Special_Phenomenon();
		}
	}

	public void Show_RateUs_Dialog()
	{
		if(Service != null)
		{
			Service.RateUs_Dialog();
		}
	}
	
}
