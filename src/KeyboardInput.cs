/*
 * Maps the Vertical axis to negative x and Horizontal to z; recalibrate and update do nothing.
 */
using UnityEngine;

public class KeyboardInput : GameInput
{

    public Vector3 GetDirection()
    {
        var z = Input.GetAxis("Vertical");
        var x = Input.GetAxis("Horizontal");
        return new Vector3(-z, 0, x);
    }

    public void recalibrate()
    {
        
    }

    public void update()
    {

    }
}
