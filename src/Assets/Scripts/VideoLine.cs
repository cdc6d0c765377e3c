/*
 * Event handlers that show or hide an extra button, playing a prize pulse sound unless ads have
 * been purchased. Event acts only while the rebriefing line is pulsing; First_Event always acts.
 */
using UnityEngine;

public class VideoLine : MonoBehaviour
{
    public GameObject AdditiveButton;

    // Use this for initialization

    void Start ()
    {		
	}
	
	// Update is called once per frame
	void Update ()
    {		
	}

    public void Event()
    {
        if (Collector.GameplayComponent.rebriefing.isLinePulsing == true)
        {
            if (!Collector.GameComponent.gameData.isAdsPurchased)
                Collector.soundComponent.Play_Prize_Pulse();
            AdditiveButton.SetActive(true);
        }
    }

    public void First_Event()
    {
        if (!Collector.GameComponent.gameData.isAdsPurchased)
            Collector.soundComponent.Play_Prize_Pulse();
        AdditiveButton.SetActive(true);
    }

    public void Event_End()
    {
        AdditiveButton.SetActive(false);
    }
}
