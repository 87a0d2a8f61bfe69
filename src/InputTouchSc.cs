/*
 * Turns touch or tilt into game controls each frame, chosen by typeOfControl. Gyro advances the
 * composite input from InputFactory and clamps its direction to gyroscopeLimit. Swipe tracks each
 * touch from Began and, on a Moved touch that covered more than minSwipeDistance pixels within
 * maxSwipeTime seconds, raises the static event for the dominant axis. Half raises LeftHalf or
 * RightHalf while the first touch is stationary. Three text meshes display the current states.
 */
using System;
using UnityEngine;

public class InputTouchSc : MonoBehaviour
{

    public enum HalfScreenDirection { Right, Left, None }

    public enum SwipeDirection { Up, Down, Right, Left, None };
    public enum TypeOfControl { Swipe , Half , Gyro};
    

    public delegate void SwipeAction();

    public delegate void HalfScreenControl();

    /// <summary>
    /// Static events are shared across all instances, and a handler must be subscribed before input
    /// fires them, because Invoke on an event with no subscribers throws NullReferenceException.
    /// </summary>
    public static event SwipeAction SwipeUp, SwipeRight, SwipeLeft, SwipeDown;

    public static event HalfScreenControl LeftHalf, RightHalf;

    
    public TypeOfControl typeOfControl;
    public SwipeDirection swipeDirection = SwipeDirection.None;

    public Vector3 gyroscope;

    public float gyroscopeLimit = 1;



    
    public TextMesh text;
    public TextMesh text1;
    public TextMesh text2;

    HalfScreenDirection halfScreenDirection = HalfScreenDirection.None;



    private Vector2 fingerPosition;
    private float fingerStartTime;
    private bool isSwipe;
    /// <summary>
    /// Pixels and seconds; a swipe must exceed 50 pixels within 0.5 seconds of its Began.
    /// </summary>
    private float minSwipeDistance = 50f, maxSwipeTime = 0.5f;

    void OnGUI()
    {

    }


	GameInput input;
	void Start()
	{
		input = InputFactory.createInput();
		// Keeps the screen from dimming while play relies on tilt or touch.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
    void Update()
    {
        text.text = swipeDirection.ToString();
        text1.text = halfScreenDirection.ToString();
        switch(typeOfControl){

		case TypeOfControl.Gyro :

			// update advances the low-pass filter, which only happens in Gyro mode. For example,
			// (0.8, 0, 0.9) has magnitude about 1.2 and is scaled to length 1 at the default
			// limit.
			input.update();
			gyroscope = Vector3.ClampMagnitude(input.GetDirection() , gyroscopeLimit);
			text2.text = gyroscope.ToString();
			Debug.Log(gyroscope);

			break;

		case TypeOfControl.Swipe:
			if (Input.touchCount > 0)
			{
				foreach (Touch touch in Input.touches)
				{
					switch (touch.phase)
					{
					// One start position and time are shared by all touches, so a second finger's
					// Began restarts the gesture.
					case TouchPhase.Began:
						fingerPosition = touch.position;
						fingerStartTime = Time.time;
						isSwipe = true;
						break;
					case TouchPhase.Stationary:					
						break;
					case TouchPhase.Canceled:
						isSwipe = false;
						swipeDirection = SwipeDirection.None;
						break;
					case TouchPhase.Ended:
						isSwipe = false;
						swipeDirection = SwipeDirection.None;
						break;
					case TouchPhase.Moved:
						float gestureTime = Time.time - fingerStartTime;
						float gestureDist = (touch.position - fingerPosition).magnitude;
						

						// Example: Began at (100,100), Moved to (180,130) after 0.2 s gives a
						// distance of about 85 and |dx| 80 over |dy| 30, so Right fires. Ties go
						// vertical. Clearing isSwipe stops one gesture from firing twice.
						if (isSwipe && gestureDist > minSwipeDistance && gestureTime < maxSwipeTime)
						{
							Vector2 direction = touch.position - fingerPosition;
							Vector2 swipeType = Vector2.zero;

							if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
							{
								swipeType = Vector2.right * Mathf.Sign(direction.x);
								if (swipeType.x != 0)
								{
									if (swipeType.x > 0)
									{
										swipeDirection = SwipeDirection.Right;
										SwipeRight.Invoke();
										isSwipe = false;
									}
									else
									{
										swipeDirection = SwipeDirection.Left;
										SwipeLeft.Invoke();
										isSwipe = false;									}
								}
							}
							else
							{
								swipeType = Vector2.up * Mathf.Sign(direction.y);
								if (swipeType.y != 0)
								{
									if (swipeType.y > 0)
									{
										swipeDirection = SwipeDirection.Up;
										SwipeUp.Invoke();
										isSwipe = false;
									}
									else
									{
										swipeDirection = SwipeDirection.Down;
										SwipeDown.Invoke();
										isSwipe = false;
									}
								}
							}
						}

						break;
					}
				}


			}
			break;
        case TypeOfControl.Half:
			// A touch exactly on the centre line sets neither side, and the event fires every
			// frame the touch stays stationary.
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Stationary)
			{
				Vector2 touchPosition = Input.GetTouch(0).position;
				double halfScreen = Screen.width / 2f;
				if (touchPosition.x < halfScreen)
				{
					halfScreenDirection = HalfScreenDirection.Left;
					LeftHalf.Invoke();
				}
				else if (touchPosition.x > halfScreen)
				{
					halfScreenDirection = HalfScreenDirection.Right;
					RightHalf.Invoke();
				}
			}
			else 
			{
				halfScreenDirection = HalfScreenDirection.None;
			}
        break;
		}
}
}
