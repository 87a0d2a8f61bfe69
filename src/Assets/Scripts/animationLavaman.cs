/*
 * Plays sprite animations for a player and its board, each on its own timer measured against
 * Time.time. Two flame layers loop on their own. The body plays crouch, jump or run frames at
 * timeBetweenFrames, which the public methods set together with the action and a reset index.
 * Crouch and jump hold their last frame. The run plays once, then a coroutine waits a random time
 * and restarts it at a new random speed.
 */
using UnityEngine;
using System.Collections;

public class animationLavaman : MonoBehaviour {
	public SpriteRenderer Player;
	public SpriteRenderer boardFlame;
	public SpriteRenderer boardFlameback;

	public GameObject PlayerBoard;
	public Vector3[] moveBoardAngle;
	public Vector3[] jumpBoardAngle;
	public Vector3[] corchBoardAngle;

	private float timeBetweenFrames;
	private float time, time1, time2;
	private float transformationStartTime;

	public Action action;
	private int index = 0, indexMove = 0, indexFlame = 0, indexFlameback = 0;
	// animation for staying on screen
	public float stillfs;
	// animation for running
	public float movefs;
	// animation for crouching
	public float crochfs;
	// animation for jumping
	public float jumpfs;
	// animation for waiting
	public float waitfs;
	// animation for winning
	public float winfs;

	public float flamefs;
	public float flameBackfs;
	public Sprite[] crochFrames;
	public Sprite[] movingFrames;
	public Sprite[] jumpFrames;
	public Sprite[] flameFrames;
	public Sprite[] flameFramesback;

	bool startedAnimation = false;

	public bool onAir = false;
	float i;

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		if (Time.time > time2 + flamefs) {
			if (indexFlame < flameFrames.Length) {
				boardFlame.sprite = flameFrames [indexFlame];
				indexFlame++;
			} else {
				// After the first pass the front flame returns to frame 4 at 0.05 s per frame, so
				// frames before 4 play only once; the wrapping tick shows no new sprite.
				indexFlame = 4;
				flamefs = 0.05f;
			}
			time2 = Time.time;
		}
		
		if (Time.time > time1 + flameBackfs) {
			indexFlameback++;
			if (indexFlameback < flameFramesback.Length) {
				
			} else {
				indexFlameback = 0;
			}
			boardFlameback.sprite = flameFramesback [indexFlameback];
			
			time1 = Time.time;
		}

		if (Time.time > time + timeBetweenFrames) {


			switch (action) {
			case (Action.waiting):
				break;
			case (Action.still):
				break;
			case (Action.winning):
				break;
			case (Action.croch):
				Player.sprite = crochFrames [index];
				PlayerBoard.transform.eulerAngles = corchBoardAngle [index];
				index++;
				time = Time.time;
				// Stepping back keeps the last pose repeating on later ticks until another action
				// resets index.
				if (index >= crochFrames.Length) {
						index--;
				}
				break;
			case (Action.jump):
				Player.sprite = jumpFrames [index];
				PlayerBoard.transform.eulerAngles = jumpBoardAngle [index];
				index++;
				time = Time.time;
				if (index >= jumpFrames.Length) {
						index--;
				}
				break;
			case (Action.move):
				
				if (indexMove >= movingFrames.Length) {
					// startedAnimation keeps the restart coroutine from starting again on each
					// tick while it waits.
					if (!startedAnimation) {
						StartCoroutine (waitAndRepeat ());
						startedAnimation = true;
					}
				} else {
					Player.sprite = movingFrames [indexMove];
					transform.parent.eulerAngles = new Vector3 (0, 0, -37 + i);
					PlayerBoard.transform.eulerAngles = moveBoardAngle [indexMove] + new Vector3 (0, 0, -37 + i);
					indexMove++;
					time = Time.time;
				}
				break;
			}

		}
		// i rises from 0 to 37 over 2.8 s after level load, e.g. 18.5 at 1.4 s, so the run tilt of
		// -37 + i goes from -37 to 0 degrees.
		i = Mathf.Lerp (0, 37, Time.timeSinceLevelLoad / 2.8f);
		
	}
	public void beStill(){
		action = Action.still;
		timeBetweenFrames = stillfs;
		index = 0;
	}
	public void inMove()
	{
		action = Action.move;
		timeBetweenFrames = movefs;
		indexMove = 0;
	}
	public void croch(float frameSpeed){
		// Repeated calls while already crouching are ignored, so the crouch frames do not restart.
		if (action != Action.croch) {
			action = Action.croch;
			timeBetweenFrames = frameSpeed;
			index = 0;
		}
	}
	public void wait(){
		action = Action.waiting;
		timeBetweenFrames = waitfs;
		index = 0;
	}
	public void OnJump(float frameSpeed){		
		
		action = Action.jump;
		timeBetweenFrames = frameSpeed;
		index = 0;
		onAir = true;

	}
	public void win(){
		action = Action.winning;
		timeBetweenFrames = winfs;
		index = 0;
		
	}

	IEnumerator waitAndRepeat ()
	{
		yield return new WaitForSeconds (Random.Range (0.15f, 1f));
		indexMove = 0;
		startedAnimation = false;
		movefs = Random.Range (0.03f, 0.175f);

	}
	
}
