using UnityEngine;

public class StoreWeaponProduct : MonoBehaviour
{
    public Transform weaponPivot;
    public Vector2 bounds;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(transform.position, new Vector3(bounds.x, bounds.y, 0));
    }
}
