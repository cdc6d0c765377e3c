/*
 * Pins its object at a set Position: the setter moves it at once, and each later Update puts it
 * back, overriding other movement. Before any set, Update does nothing.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    private Vector3 position;
    private bool isPositioned;

    public Vector3 Position
    {
        get { return position; }
        set
        {
            position = value;
            isPositioned = true;
            transform.position = value;
        }
    }

    void Update()
    {
        if (isPositioned)
        {
            transform.position = position;
        }
    }
}
