/*
 * Checks the AssemblyCSharp direction inputs against values written straight into Input: the
 * accelerometer's per-axis clamp and recalibration, one low-pass step, the keyboard's axis mapping
 * and the composite's sum.
 */
using AssemblyCSharp;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class InputTests
{
	/// <summary>
	/// Input is static and xUnit builds a new instance for each test, so the state is reset here.
	/// </summary>
	public InputTests()
	{
		Input.axes.Clear();
		Input.acceleration = Vector3.zero;
	}

	[Fact]
	public void AccelerometerClampsEachAxisAndRecalibrationTakesTheReadingOff()
	{
		AccelerometerInput accelerometer = new AccelerometerInput();
		Input.acceleration = new Vector3(2, -3, 0.5f);
		Assert.Equal(new Vector3(1, -1, 0.5f), accelerometer.GetDirection());

		Input.acceleration = new Vector3(0.3f, 0.2f, -0.9f);
		accelerometer.recalibrate();
		Input.acceleration = new Vector3(0.5f, 0.2f, -0.9f);
		// (0.5, 0.2, -0.9) minus the calibrated (0.3, 0.2, -0.9) gives (0.2, 0, 0).
		Assert.Equal(new Vector3(0.2f, 0, 0), accelerometer.GetDirection());
		accelerometer.recalibrate();
		Assert.Equal(Vector3.zero, accelerometer.GetDirection());
	}

	[Fact]
	public void LowPassMovesOneFilterStepTowardANewReading()
	{
		LowPassAccelerometerInput2 input = new LowPassAccelerometerInput2(1);
		Input.acceleration = new Vector3(1, 0, 0);
		input.update();
		// One update moves x from 0 a fifteenth of the way toward 1.
		Assert.Equal(1 / 15f, input.GetDirection().x, 4);
	}

	[Fact]
	public void CompositeSumsItsInputsAndKeyboardMapsTheAxes()
	{
		Input.axes["Vertical"] = 0.25f;
		Input.axes["Horizontal"] = 0.5f;
		Assert.Equal(new Vector3(-0.25f, 0, 0.5f), new KeyboardInput().GetDirection());

		Input.acceleration = new Vector3(0.1f, 0.2f, 0.3f);
		// (0.1, 0.2, 0.3) plus the keyboard's (-0.25, 0, 0.5) gives (-0.15, 0.2, 0.8).
		Assert.Equal(new Vector3(-0.15f, 0.2f, 0.8f), new CompositeInput(new AccelerometerInput(), new KeyboardInput()).GetDirection());
	}
}
