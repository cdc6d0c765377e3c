/*
 * Eases value toward target by deltaTime * speed of the gap: from 0 toward 10 at speed 5 with 0.02
 * s, it gives 1.
 */
using UnityEngine;

public static class Workman
{
    public static float chaseSmoothFloat(float value, float target, float speed)
    {
        return value + (target - value) * Time.deltaTime * speed;
    }
}
