/*
 * Builds input summing filtered accelerometer (multiplier 1) and keyboard axes.
 */
using AssemblyCSharp;

public class InputFactory
{
    public static GameInput createInput()
    {
        return new CompositeInput(new LowPassAccelerometerInput2(1), new KeyboardInput());
    }

}
