/*
 * Moves a reward coin toward the rebriefing coin destination under the coin emitter; on arrival it
 * destroys itself and adds one coin to the rebriefing.
 */
using UnityEngine;

public class TransitionCoin : MonoBehaviour
{
    private Vector3 positionOfDestination;

    // Use this for initialization
    void Start ()
    {
        positionOfDestination = Collector.GameplayComponent.rebriefing.rewardCoinsDestination.position;
        transform.parent = Collector.GameplayComponent.rebriefing.rewardCoinEmitter
                                                        .transform;
    }
	
	// Update is called once per frame
	void Update ()
    {
        transform.position = Vector3.Lerp(transform.position, positionOfDestination, Time.deltaTime * 10f);
        // Lerp never lands exactly on the target, so arrival is judged by a distance threshold of
        // 0.05.
        if (Vector3.Distance(transform.position, positionOfDestination) < 0.05f)
        {
            Destroy(gameObject);
            Collector.GameplayComponent.rebriefing.Add_Coin();
        }
    }
}
