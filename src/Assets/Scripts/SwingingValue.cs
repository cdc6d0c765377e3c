/*
 * Holds a phase angle in degrees that Swing advances by step degrees per second in the chosen
 * direction, wrapping between 0 and 360, and returns its sine. Top, Bottom, CenterUp and
 * CenterDown jump the phase to 90, 270, 0 or 180 degrees, giving a value of 1, -1 or 0.
 */
using UnityEngine;

public class SwingingValue
{
    private float degree;
    private float step;
    private int direction;
    private float sin;
    private float degToRad;
    private float radian;

    public SwingingValue(float _step = 1, float _degree = 0, int _direction = 1)
    {
        Step = _step;
        Degree = _degree;
        Direction = _direction;
        degToRad = Mathf.Deg2Rad;
    }

    public float Degree
    {
        get
        {
            return degree;
        }

        set
        {
            degree = value;
            // Clamped rather than wrapped: setting 400 gives 360, and setting -5 gives 0.
            if (degree < 0f) degree = 0f;
            else
                if (degree > 360f) degree = 360f;
        }
    }

    public float Step {
        get
        {
            return step;
        }

        set
        {
            // Zero, negative values, and values of 361 or more fall back to 1.
            step = (value > 0f && value < 361f) ? value : 1f;
        }
    }

    public float Value {
        get
        {
            // Stays 0 until Swing or a preset is called, even if the constructor set a nonzero
            // degree.
            return sin;
        }
    }

    public int Direction
    {
        get
        {
            return direction;
        }

        set
        {
            // Only the sign matters, and 0 counts as forward.
            direction = (value > 0) ? 1 : (value < 0) ? -1 : 1; 
        }
    }

    void CalculateSin()
    {
        radian = degree * degToRad;
        sin = Mathf.Sin(radian);
    }

    public float Swing()
    {
        // For example, a step of 90 over a 0.5 s frame moves 45 degrees. Past 360 the angle resets
        // to 0 instead of carrying the remainder.
        degree += Time.deltaTime * step * direction;

        if (degree > 360f) degree = 0f;
        else
            if (degree < 0f) degree = 360f;
        
        CalculateSin();
        return sin;
    }

    public void Top() { degree = 90f; CalculateSin(); }
    public void Bottom() { degree = 270f; CalculateSin(); }
    public void CenterUp() { degree = 0f; CalculateSin(); }
    public void CenterDown() { degree = 180f; CalculateSin(); }
}
