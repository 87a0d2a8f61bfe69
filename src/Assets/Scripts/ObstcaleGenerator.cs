/*
 * Pools obstacle objects and spawns them in timed bursts above the main camera. Awake makes
 * listCount inactive copies of each prefab, keyed by prefab name. Setting IsGenerateObstacle
 * starts a burst on the next FixedUpdate: one prefab type is picked by probability, then a chain
 * of coroutines activates a random number of pooled objects one at a time. After the burst the
 * chain pauses, and after TimeBetweenTwoObstacles it sets the flag again, so bursts repeat, and
 * LevelNum rises once currentObstacleNum has counted ObstacleNumTolevelUp bursts. Pressing A stops
 * every coroutine on this component, which ends the cycle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ObstcaleGenerator : MonoBehaviour
{
	public List<GameObject> Obstacles = new List<GameObject> ();
	public List<float> ObstaclesProbabilty = new List<float> ();

	public int minNumOfObs = 2;
	public int maxNumOfObs = 4;
	public int indexOfObstacles = 0;
	public float RandomValueForSelectObstacle;
	public float prob;
	Dictionary<string, List<GameObject>> obstaclesDictionary;
	public int currentObstacleNum = 0;
	public int LevelNum = 0;
	public float TimeToStartObjectCreationAtFirstTime;
	public float TimeBetweenTwoObstacles = 2f;
	public float TimeBtwObstacle = 1f;
	public int listCountTemp = 0;
	public int listCount = 5;
	public GameObject MainCamera;
	public float FallingSpeedFectorForObjects;
	int ObstacleNumTolevelUp = 10;
	//creat obj once
	public bool IsGenerateObstacle = false;
	int RemainNumberOfObstacle;
	List<GameObject> tempObj;
	Vector3 ScreenSize;
	Vector3 ScreenSizeInPixel;
	public GameObject Target;
	public float targrtRatioYPosition = -10;
	public float targrtRatioXPosition = 0;
	float widthRel;
	float heightRel;
	float worldScreenHeight;
	float worldScreenWidth;
	public int generatedObj;

	void Awake ()
	{
		obstaclesDictionary = new Dictionary<string, List<GameObject>> ();
		foreach (GameObject Obj in Obstacles) {
			// The target is set on the prefab before cloning, so every copy carries the same
			// target reference.
			Obj.GetComponent<ObjBehave> ().target = Target;
			tempObj = new List<GameObject> ();
			// Instantiate a number of objects
			for (int i = 0; i < listCount; i++) {
				GameObject obj = (GameObject)Instantiate (Obj);
				obj.SetActive (false);      // Disable the object for now
				tempObj.Add (obj);          // Add it to a temporary list for now
			}
			// Pools are keyed by prefab name, so two prefabs with the same name would make Add
			// throw.
			obstaclesDictionary.Add (Obj.name, tempObj);
		}

	}

	// Use this for initialization
	void Start ()
	{
		worldScreenHeight = Camera.main.orthographicSize * 2.0f;
		worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		widthRel = (transform.localScale.y / Screen.width) / 2;
		heightRel = (transform.localScale.x / Screen.height) / 2;
		ScreenSize = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0));
		float targetXPosition = targrtRatioXPosition / 100.0f * worldScreenWidth;
		// Both coordinates scale by the world width; e.g. with width 17.78 the default ratio -10
		// puts the target at y ≈ -1.78, and the default x ratio 0 puts it at the centre.
		float targetYPosition = targrtRatioYPosition / 100.0f * worldScreenWidth;
		Target.transform.position = new Vector3 (targetXPosition, targetYPosition, 0.2f);
	}

	void FixedUpdate ()
	{
		if (IsGenerateObstacle) {
			RandomGeneration ();
			IsGenerateObstacle = false;
		}

		if (Input.GetKeyDown (KeyCode.A)) {
			StartCoroutine (Stop ());
		}
	}

	void RandomGeneration ()
	{
		 RandomValueForSelectObstacle = Random.value;
		// Probabilities are cumulative: with 0.6 and 0.3, a value of 0.75 picks index 1, and a
		// value above 0.9 keeps the previous indexOfObstacles.
		if (RandomValueForSelectObstacle <= ObstaclesProbabilty [0]) {
			indexOfObstacles = 0;
		} else if (RandomValueForSelectObstacle <= (ObstaclesProbabilty [0] + ObstaclesProbabilty [1])) {
			indexOfObstacles = 1;
		}
		GenerateObstacles ();
	}

	void GenerateObstacles ()
	{
		// Integer Random.Range excludes the maximum, so the defaults 2 and 4 give bursts of 2 or
		// 3.
		RemainNumberOfObstacle = Random.Range (minNumOfObs, maxNumOfObs);
		StartCoroutine (CoroutineToGenerateRemainObstacles (Random.Range (1.0f, 3.0f), 0f));
	}

	IEnumerator CoroutineToGenerateRemainObstacles (float TimeBtwObs, float Pos)
	{
		yield return new WaitForSeconds (TimeBtwObs);
		float ObstacleXDistance = targrtRatioXPosition / 100.0f * worldScreenWidth;

		// Each pass spawns one obstacle and restarts itself after TimeBtwObstacle; when the count
		// runs out, it hands over to the pause coroutine that leads to the next burst.
		if (RemainNumberOfObstacle > 0) {
			Debug.Log (Pos);
			GenerateOneObstacle (ObstacleXDistance);
			StartCoroutine (CoroutineToGenerateRemainObstacles (TimeBtwObstacle, 0f));
		} else {
			StartCoroutine (CoroutineToStopInvokeFunction (Random.Range (1.0f, 3.0f)));
		}
	}

	void GenerateOneObstacle (float Pos)
	{
		RemainNumberOfObstacle--;
		if (MainCamera != null) {
			float rand = Random.value;
				GetFromDic (Obstacles [indexOfObstacles].name, Pos);
		}
	}

	IEnumerator CoroutineToGenerateNewObstacle (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		if (currentObstacleNum >= ObstacleNumTolevelUp) {
			currentObstacleNum = 0;
			LevelNum++;
			IsGenerateObstacle = true;
		} else {
			IsGenerateObstacle = true;
			currentObstacleNum++;
			generatedObj = generatedObj + 1;
		}
	}

	IEnumerator CoroutineToStopInvokeFunction (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		CancelInvoke ("GenerateOneObstacle");
		StartCoroutine (CoroutineToGenerateNewObstacle (TimeBetweenTwoObstacles));
	}

	IEnumerator Stop ()
	{
		yield return new WaitForSeconds (0);
		CancelInvoke ("GenerateOneObstacle");
		StopAllCoroutines ();

	}

	//get the gameObject from the dictionary
	void GetFromDic (string Obj, float ObstacleXDistance)
	{
		// listCountTemp walks through the pools in order and is shared across all types. When it
		// reaches listCount, it resets to 0 and nothing is activated on that call. Objects are
		// reused even if they are still active.
		if (listCountTemp < listCount) {
			Debug.Log (Obj);		
			obstaclesDictionary [Obj] [listCountTemp].SetActive (true);      // Activate the object
			obstaclesDictionary [Obj] [listCountTemp].renderer.enabled = true;
			obstaclesDictionary [Obj] [listCountTemp].GetComponent<ObjBehave> ().isActive = true;
			// The spawn point is 6 units above the camera, shifted sideways from the camera's
			// local x by the target's x offset.
			obstaclesDictionary [Obj] [listCountTemp].transform.position = new Vector3 (MainCamera.transform.localPosition.x + ObstacleXDistance, MainCamera.transform.position.y + 6, 0);
			listCountTemp++;       
		} else {
			listCountTemp = 0;
		}
	}
}
