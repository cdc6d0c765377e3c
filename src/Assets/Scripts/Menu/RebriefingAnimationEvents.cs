using UnityEngine;

public class RebriefingAnimationEvents : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Forwards to the gameplay component's rebriefing character change and holds no state.
    /// </summary>
    public void Event()
    {
        Collector.GameplayComponent.UI_Rebriefing_Character_Change();
    }
}
