using UnityEngine;

/// <summary>
/// Debug keys: 1 pops the light cycle up, 2 pops it down, 3 hides it.
/// </summary>
public class TESTER_lightCycle : MonoBehaviour {

    public PlayerLightCycle playerLightCycleComponent;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Alpha1)) playerLightCycleComponent.Popup();
        if (Input.GetKeyDown(KeyCode.Alpha2)) playerLightCycleComponent.Popdown();
        if (Input.GetKeyDown(KeyCode.Alpha3)) playerLightCycleComponent.Hide();
    }
}
