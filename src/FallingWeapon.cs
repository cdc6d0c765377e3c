/*
 * Throws a detached weapon. Init draws a random launch velocity and spin from min–max ranges,
 * signed by direction. Update then adds gravity to the velocity each frame and applies both, and
 * nothing moves before Init.
 */
using UnityEngine;

[System.Serializable]
public class RandomValue
{
    public float min;
    public float max;

    public float Generate()
    {
        // Unity's float Random.Range can return any value from min to max, both ends included.
        return Random.Range(min, max);
    }
}

public class FallingWeapon : MonoBehaviour
{
    public RandomValue verticalImpulse;
    public RandomValue horizontalImpulse;
    public RandomValue angularImpulse;
    public float zSpeed;
    public Vector3 gravity;

    private Vector3 velocity;
    private Vector3 angularVelocity;

    private bool isInitialized;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Physics();
    }

    public void Init(int direction)
    {
        this.isInitialized = true;
        this.velocity = this.Impulse(direction);
        this.angularVelocity = this.AngularImpulse(direction);
    }

    Vector3 Impulse(int direction)
    {
        return new Vector3(horizontalImpulse.Generate() * direction, verticalImpulse.Generate(), zSpeed);
    }

    Vector3 AngularImpulse(int direction)
    {
        // The spin sign is opposite to direction, while the horizontal speed follows it.
        return new Vector3(0, 0, angularImpulse.Generate() * -direction);
    }

    void Physics()
    {
        if (isInitialized)
        {
            velocity += gravity * Time.deltaTime;
            this.transform.Translate(velocity*Time.deltaTime);
            this.transform.Rotate(angularVelocity*Time.deltaTime);
        }
    }
}
