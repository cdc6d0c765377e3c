/*
 * Base class for buttons hit-tested against an on-screen rectangle. On Awake a button adds itself
 * to a Button3DManager found by object name. The manager then calls Press, Release and StartEvent
 * from touch input, and subclasses supply the visible change in PressingAction and
 * ReleasingAction.
 */
using UnityEngine;

public abstract class Button3D : MonoBehaviour
{
    [Header("Event")]
    public UnityEngine.Events.UnityEvent someEvent;



    [Header("Rectangle")]   
    public Vector2 bounds;
    public Vector2 position;
    [Header("Tapping way")]   
    public bool eventOnTouch;    
    public bool isActive;   

                                
    protected bool isPressed;

    [Header("Auto registering in manager")]
    public string managerName;
   

    public abstract void PressingAction();
    public abstract void ReleasingAction();

    public bool IsPressed
    {
        get
        {
            return isPressed;
        }
        set
        {
            isPressed = value;
        }
    }

    public void StartEvent()
    {
        if (someEvent != null)
        {
            someEvent.Invoke();
        }
    }

    void Awake()
    {   
        // An empty name skips registration. GameObject.Find only sees active objects, so a manager
        // that is inactive at this point is not found.
        if (managerName != string.Empty)
        {
            GameObject manager = GameObject.Find(managerName);
            if (manager != null)
            {
                Button3DManager buttonManager = manager.GetComponent<Button3DManager>();
                if (buttonManager != null)
                {
                    buttonManager.RegisterButton(this);
                }
            }
        }
    }
	
	void Start () {
	
	}

    void OnDrawGizmos()
    {
        Draw(); 
    }

    private void Draw()
    {
        float x = transform.position.x + position.x;
        float y = transform.position.y + position.y;
        float z = transform.position.z;

        Gizmos.DrawLine(new Vector3(x - bounds.x, y + bounds.y, z), new Vector3(x + bounds.x, y + bounds.y, z));
        Gizmos.DrawLine(new Vector3(x - bounds.x, y - bounds.y, z), new Vector3(x + bounds.x, y - bounds.y, z));
        Gizmos.DrawLine(new Vector3(x - bounds.x, y + bounds.y, z), new Vector3(x - bounds.x, y - bounds.y, z));
        Gizmos.DrawLine(new Vector3(x + bounds.x, y + bounds.y, z), new Vector3(x + bounds.x, y - bounds.y, z));
    }

    /// <summary>
    /// Press and Release only act on a change of state, so repeated calls run each action once.
    /// </summary>
    public void Press()
    {
        if (!isPressed)
        {
            PressingAction();
            isPressed = true;
        }
    }

    public void Release()
    {
        if (isPressed)
        {
            ReleasingAction();
            isPressed = false;
        }
    }
}
