/*
 * Tilts gravity and a camera rig from a direction read from the input object each frame. Start
 * creates a CameraParent object, hangs the main camera under it at a fixed offset and stores the
 * original gravity. Update clamps the direction, turns it into x and z angles, and turns the rig
 * about the player from its starting rotation. It then sets gravity to three times the original,
 * turned by those angles.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class PlayerBehavior : MonoBehaviour {

		public float WORLD_ROTATION_FACTOR;

		private GameInput input;

		private Transform camera;
		private Transform cameraParent;

		private Quaternion initialRotation;

		private Vector3 originalGravity;
		public int OFFSET = 10;

		public float maximumAngularVelocity;

		
		public float gyroscopeLimit = 1;

		void Start() {
			input = InputFactory.createInput();
			camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
			cameraParent = new GameObject("CameraParent").transform;
			initialRotation = cameraParent.rotation;
			originalGravity = Physics.gravity;
			camera.localEulerAngles = new Vector3(WORLD_ROTATION_FACTOR, 180, 0);
			camera.position = new Vector3(0, OFFSET, OFFSET);
			camera.parent = cameraParent;
			Screen.sleepTimeout = SleepTimeout.NeverSleep; // Keep the screen on
			rigidbody.maxAngularVelocity = maximumAngularVelocity;
		}
		
		void Update() {
			input.update();
			// Calculate new gravity vector rotation
			Vector3 direction = Vector3.ClampMagnitude(input.GetDirection(), gyroscopeLimit);
			Debug.Log(direction);
			Vector3 rotation = direction * -WORLD_ROTATION_FACTOR;

			// Apply rotation to camera parent
			cameraParent.rotation = initialRotation;
			cameraParent.position = transform.position;
			cameraParent.Rotate(Vector3.right, rotation.x);
			cameraParent.Rotate(Vector3.forward, rotation.z);

			// Apply rotation to world gravity vector

			Physics.gravity = Quaternion.Euler(rotation.x, 0, rotation.z) * originalGravity *3;
			GameObject.FindGameObjectWithTag("Gyro").GetComponent<GUIText>().text = Physics.gravity.ToString();
		}

		private void stopPlayer() {
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
	
		public void restartPlayer() {
			stopPlayer();
		}
	
		public void resetLevel() {
			stopPlayer();
		} 
	}
}
