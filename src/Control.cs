/*
 * Samples player input into plain fields once per InputUpdate call; as a non-MonoBehaviour, its
 * owner must call InputUpdate each frame. When device is 1 it reads Input Manager buttons and axes
 * (Jump, Fire1, Fire2, Fire3, Horizontal, Vertical). When device is 0 it reads fixed keys (W, A,
 * S, D, Return, LeftShift, O). Pressing Jump in keyboard mode switches to mode 1, and Space in
 * mode 1 switches back.
 */
using UnityEngine;

public class Control
{
    /// <summary>
    /// Mouse X and Mouse Y axis values, read the same way in both modes.
    /// </summary>
    public Vector2 mouse;
    public bool accelerator;
    public bool jump;
    public bool left;
    public bool right;
    public bool down;
    public bool up;
    /// <summary>
    /// The Hit fields are true only in the frame a button goes down; jump, attack and attack2 stay
    /// true while it is held.
    /// </summary>
    public bool jumpHit;
    public bool attack;
    public bool attackHit;
    public bool attack2;
    public bool rb;
    public bool lb;

    //devices
    public int device;

    public Control()
    {
        this.Init();
    }

    /// <summary>
    /// Clears every button flag and returns to keyboard mode (device 0). mouse is left as it was.
    /// </summary>
    public void Init()
    {
        this.jump = false;
        this.left = false;
        this.right = false;
        this.down = false;
        this.up = false;
        this.jumpHit = false;
        this.attack = false;
        this.attack2 = false;
        this.attackHit = false;
        this.accelerator = false;
        this.lb = false;
        this.rb = false;
        this.device = 0;
    }

    public void InputUpdate()
    {
        if (device == 1)
        {
            this.jumpHit = Input.GetButtonDown("Jump");
            this.jump = Input.GetButton("Jump");
            this.attackHit = Input.GetButtonDown("Fire1");
            this.attack = Input.GetButton("Fire1");
            this.attack2 = Input.GetButton("Fire3");

            // Input MOVING and RUNNING
            if (Input.GetAxis("Horizontal") < 0)
            {
                // Negative axis selects left, positive selects right, and exactly zero clears
                // both, so left and right are never true together in this mode.
                this.left = true;
                this.right = false;
            }
            else
                if (Input.GetAxis("Horizontal") > 0)
                {
                    this.right = true;
                    this.left = false;
                }
                else
                {
                    this.left = false;
                    this.right = false;
                }

            // Positive Vertical maps to down and negative to up; zero clears both.
            if (Input.GetAxis("Vertical") > 0)
            {
                this.down = true;
                this.up = false;
            }
            else
                if (Input.GetAxis("Vertical") < 0)
                {
                    this.up = true;
                    this.down = false;
                }
                else
                {
                    this.up = false;
                    this.down = false;
                }

            // Input super RUNNING
            if (Input.GetAxis("Fire2") > 0)
            {
                this.accelerator = true;
            }
            else
            {
                this.accelerator = false;
            }

            // Mouse axis
            this.mouse.x = Input.GetAxis("Mouse X");
            this.mouse.y = Input.GetAxis("Mouse Y");

            // The mode change takes effect on the next InputUpdate; this frame's flags already
            // came from the axis mode.
            if (Input.GetKey(KeyCode.Space))
            {
                device = 0;
            }
        }
        else
        {
            this.accelerator = Input.GetKey(KeyCode.LeftShift);
            this.jumpHit = false;
            this.jump = false;
            this.attackHit = Input.GetKeyDown(KeyCode.Return);
            // A and D are read separately, so unlike axis mode both flags can be true at once.
            this.left = Input.GetKey(KeyCode.A);
            this.right = Input.GetKey(KeyCode.D);
            this.up = Input.GetKey(KeyCode.W);
            this.down = Input.GetKey(KeyCode.S);
            this.attack = Input.GetKey(KeyCode.Return);
            this.attack2 = Input.GetKey(KeyCode.O);
            mouse.x = Input.GetAxis("Mouse X");
            mouse.y = Input.GetAxis("Mouse Y");

            // The flags for this frame still come from the keyboard; mode 1 starts on the next
            // call.
            if (Input.GetButtonDown("Jump"))
            {
                device = 1;
            }
        }
    }
}
