/*
 * Combines GameInput sources: direction is the vector sum of every child's direction, and
 * recalibrate and update go to each child in order.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

public class CompositeInput : GameInput
{
    private readonly List<GameInput> inputs;


    public CompositeInput(params GameInput[] inputs)
    {
        this.inputs = new List<GameInput>(inputs);
    }

    /// <summary>
    /// With no children the result is the zero vector.
    /// </summary>
    public Vector3 GetDirection()
    {
        var directions = new Vector3();
        foreach (var input in inputs)
        {
            directions += input.GetDirection();
        }
        return directions;
    }

    public void recalibrate()
    {
        foreach (var input in inputs)
        {
            input.recalibrate();
        }
    }

    public void update()
    {
        foreach (var input in inputs)
        {
            input.update();
        }
    }

}
