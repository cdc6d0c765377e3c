using UnityEngine;

public class UIProcessingSpinner : MonoBehaviour
{
    private Vector3 speedOfRotation = new Vector3(0, 0, -300);

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Spins at 300 degrees per second around z, independent of frame rate.
        transform.Rotate(speedOfRotation * Time.deltaTime);
    }
}
