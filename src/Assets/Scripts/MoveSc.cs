/*
 * Moves the player between a fixed set of lanes or, in gyro mode, slides it freely sideways. Start
 * builds the lane x positions from the orthographic camera's visible width and places the player
 * on lane 1. Swipe events and arrow keys change the target lane index through changeWay, and
 * Update glides the transform toward that lane at speed. The handlers added in OnEnable are
 * removed in OnDisable, so the static InputTouchSc events stop calling this object while it is
 * disabled.
 */
using UnityEngine;

public class MoveSc : MonoBehaviour {
	public float Axis = 0;
	public float velocity;

	public float Dis = 0;
	public int numberOfLan;
	public float widthRel;
	public float heightRel;
	private int index;
	public float worldScreenHeight;
	public float worldScreenWidth;
	public float ObstacleXDistance;
	public float[] Xpos;
	public float speed;
	public float pos;
	public InputTouchSc inputSc;

	void OnEnable() {
		InputTouchSc.SwipeRight += SwipeMoveRight;
		InputTouchSc.SwipeLeft += SwipeMoveLeft;

		InputTouchSc.SwipeUp += SwipeMoveUp;
		InputTouchSc.SwipeDown += SwipeMoveDown;

		InputTouchSc.RightHalf += HalfMoveRight;
		InputTouchSc.LeftHalf += HalfMoveLeft;
	}

	void OnDisable() {
		InputTouchSc.SwipeRight -= SwipeMoveRight;
		InputTouchSc.SwipeLeft -= SwipeMoveLeft;
		InputTouchSc.SwipeUp -= SwipeMoveUp;
		InputTouchSc.SwipeDown -= SwipeMoveDown;
		InputTouchSc.RightHalf -= HalfMoveRight;
		InputTouchSc.LeftHalf -= HalfMoveLeft;
	}

	void Start() {
		Xpos = new float[numberOfLan];
		worldScreenHeight = Camera.main.orthographicSize * 2.0f;
		// World width is the visible height times the aspect ratio; e.g. orthographicSize 5 on a
		// 1920×1080 screen gives height 10 and width about 17.78.
		worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		// Creating the position of lanes
		for (int i = 0; i < numberOfLan; i++) {
			// With 3 lanes and width 17.78, the spacing is 17.78 * 0.8 / 3 ≈ 4.74, which gives x =
			// -4.74, 0 and 4.74 with lane 1 at the centre.
			Xpos[i] = (worldScreenWidth * 0.8f) / 3 * (i - 1); // Set the steps of position (it is generic and is valid for 3 lanes only!)
			Debug.Log(Xpos[i]);
		}
		transform.position = new Vector3(Xpos[1], transform.position.y, transform.position.z); // Player position on the middle lane
		index = 1;
	}

	void Update() {
		switch (inputSc.typeOfControl) {
			case InputTouchSc.TypeOfControl.Swipe:
				if (Input.GetKeyDown(KeyCode.RightArrow)) {
					changeWay(1);
				}
				if (Input.GetKeyDown(KeyCode.LeftArrow)) {
					changeWay(-1);
				}
				float step = speed * Time.deltaTime; // calculate distance to move
				transform.position = Vector3.MoveTowards(transform.position, new Vector3(Xpos[index],
				                                                                         transform.position.y, transform.position.z), step);
				break;

			case InputTouchSc.TypeOfControl.Half:
				break;
			case InputTouchSc.TypeOfControl.Gyro:
				transform.Translate(Vector3.right * inputSc.gyroscope.x * Time.deltaTime * speed);
				break;
		}
	}

	private void changeWay(int num) {
		// A move to an index outside 0 to Xpos.Length - 1 is ignored, so swiping past an outer
		// lane leaves index unchanged.
		if ((index + num >= 0) && (index + num <= Xpos.Length - 1)) {
			index = index + num;
		}
		Debug.Log(index);
	}

	private void SwipeMoveUp() {

	}

	private void SwipeMoveDown() {

	}

	private void SwipeMoveRight() {
		changeWay(1);
	}

	private void SwipeMoveLeft() {
		changeWay(-1);
	}

	private void HalfMoveRight() {
		Axis = 1;
		transform.Translate(Vector3.right * Axis * Time.deltaTime * speed);
	}

	private void HalfMoveLeft() {
		Axis = -1;
		transform.Translate(Vector3.right * Axis * Time.deltaTime * speed);
	}
}
