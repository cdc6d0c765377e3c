/*
 * Button whose press and release effects are two UnityEvents assigned in the Inspector.
 */
using UnityEngine;

public class Button3DActionSwap : Button3D
{
    [Header("Swap Actions")]   
    public UnityEngine.Events.UnityEvent pressingAction;
    public UnityEngine.Events.UnityEvent releasingAction;

    public override void PressingAction()
    {
        pressingAction.Invoke();
    }

    public override void ReleasingAction()
    {
        releasingAction.Invoke();
    }
}
