/*
 * Reports device acceleration relative to a stored reference reading, each axis clamped to -1..1;
 * recalibrate makes the current reading the new zero.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class AccelerometerInput : GameInput
	{

		private Vector3 calibration;

		public Vector3 GetDirection()
		{
			var accelerated = Input.acceleration - calibration;
			accelerated.x = Mathf.Clamp(accelerated.x, -1, 1);
			accelerated.y = Mathf.Clamp(accelerated.y, -1, 1);
			accelerated.z = Mathf.Clamp(accelerated.z, -1, 1);
			return accelerated;
		}

		public void recalibrate()
		{
			calibration = Input.acceleration;
		}

		public void update()
		{
		}
	}
}
