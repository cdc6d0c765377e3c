/*
 * Drives one melee enemy. Each Move call shifts target_x by direction, and once the target reaches
 * ±1 the enemy plays punch clips instead of walk clips. Init resets all state and must run before
 * use; it flips the x scale by direction and makes the first step. Every frame Update eases x
 * toward target_x. After Death, a short timer runs, then the body either slides or tumbles, and
 * the GameObject is deactivated when life runs out.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public GameObject deadBody;
    public Animation animationComponent;
    public string[] walk;
    public string[] leftPunch;
    public string[] leftSwing;
    public string[] rightPunch;
    public string[] rightSwing;
    public string[] fall;
    public string[] falldown;

    /// <summary>
    /// Start sets this to 2, so walking alternates walk[2] and walk[3].
    /// </summary>
    public int indexOfWalk;
    /// <summary>
    /// Either 0 or 1. It alternates walk steps, and once punching starts it stays fixed and selects
    /// the right (0) or left (1) punch set.
    /// </summary>
    private int indexOfCurrentStep;

    public bool isAlive;

    public bool IsAlive
    {
        get
        {
            return isAlive;
        }
        set
        {
            isAlive = value;
        }
    }

    public int direction;
    public int target_x;

    private bool isKiller;

    public bool IsKiller
    {
        get
        {
            return isKiller;
        }
        set
        {
            isKiller = value;
        }
    }

    private Vector3 startScale;
    private bool readyForPunch;
    private int currentPunch;
    private bool isPunchSelected;

    private Vector3 velocityOfFall;

    /// <summary>
    /// Counts down at 70 per second once isAlive is false, and the GameObject is deactivated at
    /// zero. It starts at 200 (about 2.9 s) and is reset to 60 (about 0.9 s) for the tumbling
    /// death.
    /// </summary>
    private float life;
    private int timerOfLift;
    private bool isFalldown;

    /// <summary>
    /// Movement and stepping are allowed only while this is above zero. After death it drops 20 per
    /// second, so 1.5 expires in 0.075 s.
    /// </summary>
    private float timerOfDeath;

    private bool isPunch;

    private Vector3 positionOfTargetMovement;

    /// <summary>
    /// target_x starts at the current x truncated toward zero. The x scale becomes startScale.x
    /// times -direction, and the first walk frame is chosen at random from 0 or 1. The Move call at
    /// the end advances one unit immediately.
    /// </summary>
    public void Init(int _direction)
    {
        this.isPunch = false;
        this.isAlive = true;
        this.isKiller = false;
        this.readyForPunch = false;
        this.currentPunch = 0;
        this.isPunchSelected = false;
        this.velocityOfFall = Vector3.zero;
        this.life = 200.0f;
        this.timerOfLift = 50;
        this.isFalldown = false;
        this.timerOfDeath = 1.5f;
        this.target_x = (int)this.transform.position.x;
        this.direction = _direction;
        this.transform.localScale = new Vector3(this.startScale.x*-direction,this.startScale.y,this.startScale.z);
        this.indexOfCurrentStep = Random.Range(0,2);
        this.Move();
    }

    void Awake()
    {
        // Recording the scale once lets Init flip from the original size rather than from an
        // already flipped one.
        this.startScale = this.transform.lossyScale;
    }
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < fall.Length; i++)
        {
            this.animationComponent[fall[i]].speed = 0.6f;
        }
        this.indexOfWalk = 2;
    }

    // Update is called once per frame
    void Update()
    {
        PeriodicMovement();
        if (!isAlive)
        {
            this.DeathUpdate();
            this.Falling();
        }
    }

    void PeriodicMovement()
    {
        // Moves only while the death timer runs and the enemy is more than 0.1 from the point Move
        // set. x is replaced by Workman.chaseSmoothFloat's result for target_x, while y and z are
        // kept.
        if (timerOfDeath > 0 && Vector3.Distance(this.transform.position, positionOfTargetMovement) > 0.1f)
        {
            float x = this.transform.position.x;
            x = Workman.chaseSmoothFloat(x, target_x, 6f);
            this.transform.position = new Vector3(x, this.transform.position.y, this.transform.position.z);
        }
    }

    public void Death()
    {
        isAlive = false;
    }

    void DeathUpdate()
    {
        if (timerOfDeath > 0)
        {
            timerOfDeath -= Time.deltaTime*20.0f;
            if (timerOfDeath <= 0)
            {
                // Random.Range(0, 3) returns 0, 1 or 2. One death in three slides, with horizontal
                // speed -direction times 7 to 10 and a fall clip. The other two tumble, with life
                // reset to 60, gravity enabled through isFalldown, velocity (-4·direction, 4, -2)
                // and a falldown clip.
                int type = Random.Range(0, 3);
                if (type == 0)
                {
                    this.velocityOfFall = new Vector3(-direction*Random.Range(7,11), 0.0f, 0.0f);
                    animationComponent.Stop();
                    animationComponent.Play(fall[(Random.Range(0, fall.Length))]);
                }
                else
                {
                    this.life = 60;
                    this.isFalldown = true;
                    this.velocityOfFall = new Vector3(-direction*4, 4.0f, -2.0f);
                    animationComponent.Stop();
                    animationComponent.Play(falldown[(Random.Range(0, falldown.Length))]);
                }
            }
        }
    }

    public void Move()
    {
        // Does nothing once the death timer has expired or target_x is 0. For example, an enemy
        // spawned at x = -3 with direction 1 walks to -2. The call reaching -1 sets readyForPunch
        // and plays the swing, the call reaching 0 plays the punch, and later calls stop.
        if (timerOfDeath > 0 && target_x != 0)
        {
            this.target_x += direction;
            // Copies the current y and z, so the distance check in PeriodicMovement is driven by
            // the x gap.
            positionOfTargetMovement = this.transform.position;
            positionOfTargetMovement.x = target_x;
            if (this.target_x == this.direction)
            {
                this.Death();
               Debug.Log("error");
                this.target_x = 0;
                positionOfTargetMovement.x = 0;
            }

            if (Mathf.Abs(this.target_x) == 1)
            {
                this.readyForPunch = true;
            }

            this.NextStep();   
        }
    }

    /// <summary>
    /// Tumbling bodies accelerate downward at 20 units/s². Sliding bodies have their velocity
    /// scaled by (1 - 3·dt) each frame. Translate moves along the object's own axes.
    /// </summary>
    void Falling()
    {
        if (isFalldown)
        {
            velocityOfFall.y -= 20.0f*Time.deltaTime;
        }
        else
        {
            velocityOfFall *= (1-Time.deltaTime*3.0f);
        }

        this.transform.Translate(velocityOfFall * Time.deltaTime);

        if (life > 0)
        {
            life -= Time.deltaTime*70.0f;
            if (life <= 0)
                this.gameObject.SetActive(false);

            // For a sliding body this applies only over the last stretch of life, below 50, which
            // is about the final 0.7 s. During it the body sinks at 0.5 per second and moves
            // forward in z.
            if (life < timerOfLift && !isFalldown)
            {
                this.transform.Translate(0.0f, -0.5f * Time.deltaTime, 0.1f*Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Before punching, it plays walk[indexOfWalk + indexOfCurrentStep] and toggles the step
    /// between 0 and 1. After readyForPunch the step is frozen, so the side stays fixed. The first
    /// call then plays that side's swing, and later calls play the punch.
    /// </summary>
    void NextStep()
    {
        animationComponent.Stop();
        if (!readyForPunch)
        {
            animationComponent.Play(this.walk[indexOfWalk + indexOfCurrentStep]);
        }
        else
        {
            if (indexOfCurrentStep == 0)
            {
                if (!this.isPunchSelected)
                {
                    // The index is drawn once from the punch array's length and reused on the
                    // matching swing array, so each swing array needs at least as many entries as
                    // its punch array.
                    this.currentPunch = Random.Range(0,this.rightPunch.Length);
                    this.isPunchSelected = true;
                }

                if (!isPunch)
                {
                    animationComponent.Play(rightSwing[currentPunch]);
                    isPunch = true;
                }
                else
                {
                    animationComponent.Play(rightPunch[currentPunch]);
                }
            }
            else
            {
                if (!this.isPunchSelected)
                {
                    this.currentPunch = Random.Range(0,this.leftPunch.Length);
                    this.isPunchSelected = true;
                }

                if (!isPunch)
                {
                    animationComponent.Play(leftSwing[currentPunch]);
                    isPunch = true;
                }
                else
                {
                    animationComponent.Play(leftPunch[currentPunch]);
                }
            }
        }

        if (!readyForPunch)
        {
            if ((++indexOfCurrentStep) > 1)
            {
                indexOfCurrentStep = 0;
            }
        }
    }
}
