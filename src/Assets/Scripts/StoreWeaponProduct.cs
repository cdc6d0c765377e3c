/*
 * A weapon card in a sliding store list that eases its local scale toward a target every frame.
 * Select sets the target to 1.1 times the recorded start scale, and Deselect sets it back.
 */
using UnityEngine;

public class StoreWeaponProduct : MonoBehaviour, INTERFACE_SlidingStoreItem
{
    public Transform weaponPivot;
    public Vector2 bounds;
    public int id;

    private bool isInitialized;
    private Vector3 startScale;
    private Vector3 targetScale;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale = Vector3.Lerp(transform.localScale, targetScale, Time.deltaTime * 10f);
	}

    public void Initialize()
    {
        // The start scale is captured only on the first call, so later calls reset to the original
        // size even if the card was enlarged at the time.
        if (!isInitialized)
        {
            startScale = transform.localScale;
            isInitialized = true;
        }
        targetScale = startScale;
        transform.localScale = startScale;
    }

    public void SetID(int id)
    {
        this.id = id;
    }

    public void Select()
    {
        targetScale = startScale * 1.1f;
    }

    public void Deselect()
    {
        targetScale = startScale;
    }

    private void OnDrawGizmos()
    {
        // Draws the bounds box in the editor, centred on the card.
        Gizmos.DrawWireCube(transform.position, new Vector3(bounds.x, bounds.y, 0));
    }
}
