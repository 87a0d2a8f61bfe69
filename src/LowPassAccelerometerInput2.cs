/*
 * Smooths AccelerometerInput with an exponential low-pass filter, and GetDirection scales the
 * smoothed value by multiplier.
 */
using AssemblyCSharp;
using UnityEngine;


public class LowPassAccelerometerInput2 : GameInput
{

    private readonly AccelerometerInput input;
    private float multiplier;

    static float AccelerometerUpdateInterval = 1.0f / 60.0f;
    // The greater value - the less sensitivity. 
    // Strongly depends on AccelerometerUpdateInterval, 
    static float LowPassKernelWidthInSeconds = 0.25f;

    public LowPassAccelerometerInput2(float multiplier)
    {
        this.multiplier = multiplier;
        input = new AccelerometerInput();
        // Seeding with the current reading starts the filter there instead of ramping up from
        // zero.
        lowPassValue = input.GetDirection();
    }

    /// <summary>
    /// (1/60) / 0.25 is about 0.067.
    /// </summary>
    private readonly float LowPassFilterFactor = AccelerometerUpdateInterval/LowPassKernelWidthInSeconds;
    Vector3 lowPassValue = Vector3.zero;

    public Vector3 GetDirection()
    {
        return lowPassValue * multiplier;
    }

    public void recalibrate()
    {
    }

    public void update()
    {
        // Each call moves about 6.7% of the remaining gap toward the latest reading, so update
        // must run every frame for the filter to follow.
        lowPassValue = Vector3.Lerp(lowPassValue, input.GetDirection(), LowPassFilterFactor);
    }
}
