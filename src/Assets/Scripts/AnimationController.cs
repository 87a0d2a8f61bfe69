/*
 * Cycles the player's material texture through movingFrames while action is move, showing the next
 * frame whenever movefs seconds have passed since the last change.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {
	public MeshRenderer Player;
	public Vector3[] moveBoardAngle;
	
	private float timeBetweenFrames;
	private float time, time1, time2;
	private float transformationStartTime;
	
	public Action action;
	private int index = 0, indexMove = 0, indexFlame = 0, indexFlameback = 0;
	// animation for running
	public float movefs;
	
	public Texture[] movingFrames;
	
	bool startedAnimation = false;

	float i;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		timeBetweenFrames = movefs;
		if (Time.time > time + timeBetweenFrames) {
			
			
			switch (action) {
			case (Action.move):
				
				// After the last frame, indexMove wraps to 0, and that tick draws nothing and
				// leaves time unchanged.
				if (indexMove >= movingFrames.Length) {
					indexMove= 0;
				} else {
					Player.renderer.material.mainTexture = movingFrames [indexMove];
					indexMove++;
					time = Time.time;
				}
				break;
			}
			
		}

	
	}
}
