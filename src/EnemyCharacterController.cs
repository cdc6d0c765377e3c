/*
 * Keeps one of three cycle objects shown and restarts the walk clip on respawn. Each ShowCycle
 * method first deactivates all three and then activates one, so after any such call only that
 * colour is shown.
 */
using UnityEngine;

public class EnemyCharacterController : MonoBehaviour
{
	public GameObject redCycle;
	public GameObject yellowCycle;
	public GameObject blueCycle;
	public Animation animationComponent;
	public string walkAnimation = "walk_0";

	public void HideCycle()
	{
		redCycle.SetActive(false);
		yellowCycle.SetActive(false);
		blueCycle.SetActive(false);
	}

	public void ShowCycleRed()
	{
		HideCycle();
		redCycle.SetActive(true);
	}

	public void ShowCycleYellow()
	{
		HideCycle();
		yellowCycle.SetActive(true);
	}

	public void ShowCycleBlue()
	{
		HideCycle();
		blueCycle.SetActive(true);
	}

	public void OnRespawn()
	{
		animationComponent.Play(walkAnimation);
	}
}
