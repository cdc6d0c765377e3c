/*
 * Moves a spinning object under constant gravity and destroys it when its life timer runs out.
 * Translate works in local space, so the direction of travel turns with the spin.
 */
using UnityEngine;

public class PrizeCoin : MonoBehaviour {

    public float life;
    public Vector3 gravity;
    public Vector3 velocity;
    public Vector3 rotation;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        Physics_Procedure();
        Life();
	}

    private void Physics_Procedure()
    {
        velocity += gravity * Time.deltaTime;
        transform.Translate(velocity * Time.deltaTime);
        transform.Rotate(rotation * Time.deltaTime);
    }

    private void Life()
    {
        life -= Time.deltaTime;
        if(life < 0)
        {
            Destroy(gameObject);
        }
    }
}
