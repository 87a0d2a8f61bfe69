/*
 * Drops the object 0.1 units per physics step and deactivates it below y = -15; fallingSpeed
 * derives from the ObstacleGenerator-tagged object's factor.
 */
using UnityEngine;

public class GravityEffect : MonoBehaviour {
	public float fallingSpeed;
	public float StartYPosition;
	public float EndYPosition;
	public float ySpeedFector = 35;

	public float SpeedFatchTime = 1;



	// Use this for initialization
	void Start () 
	{
		StartYPosition = 5f;
		EndYPosition = 0f;
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		transform.position += new Vector3(0,-0.1f,0);

		if (gameObject.transform.position.y < -15) 
		{
			gameObject.SetActive(false);
		}
		
	}

	void GetSpeedFectorValue()
	{
		if (GameObject.FindWithTag ("ObstacleGenerator")) 
		{
			float SpeedFector = GameObject.FindWithTag ("ObstacleGenerator").GetComponent<ObstcaleGenerator> ().FallingSpeedFectorForObjects;
			// With the start of 5 and end of 0 set in Start, a factor of 10 gives -0.5.
			fallingSpeed = (EndYPosition - StartYPosition) / SpeedFector;
		}
	}


}
