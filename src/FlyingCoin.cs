/*
 * Moves a coin from its Init velocity under 13 units/s² of downward gravity. It deactivates once
 * life, started at 90 and reduced by 60 per second, drops below zero, which is 1.5 s after Init.
 */
using UnityEngine;

public class FlyingCoin : MonoBehaviour
{
    private float life;

    private Vector3 velocity;
    private Vector3 gravity = Vector3.down * 13f;

    public void Init(Vector3 _velocity)
    {
        this.velocity = _velocity;
        this.life = 90;
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Physics();
        if (life > 0)
        {
            life -= Time.deltaTime*60.0f;
            if (life < 0)
            {
                this.gameObject.SetActive(false);
            }
        }
    }

    void Physics()
    {
        velocity += gravity * Time.deltaTime;
        transform.Translate(velocity * Time.deltaTime);
    }
}
