/*
 * A 2D click target: a rectangle of half extents bounds around its position, and an event that
 * Action fires unless isInactive is set or no event is assigned.
 */
using UnityEngine;

public class Button2D : MonoBehaviour
{
    [Header("Event")]
    public UnityEngine.Events.UnityEvent someEvent;

    [Header("Rectangle")]
    public Vector2 bounds;
    public bool isInactive;

    public void Action()
    {
        if (!isInactive && someEvent != null)
        {
            someEvent.Invoke();
        }
    }

    public Vector3 GetLeftTopPoint()
    {
        // At (1, 2) with bounds (0.5, 0.5), the corners are (0.5, 2.5) and (1.5, 1.5).
        return new Vector3(transform.position.x - bounds.x, transform.position.y + bounds.y, transform.position.z);
    }

    public Vector3 GetRightBottomPoint()
    {
        return new Vector3(transform.position.x + bounds.x, transform.position.y - bounds.y, transform.position.z);
    }
}
