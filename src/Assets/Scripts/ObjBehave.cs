/*
 * Grades an object by its vertical distance to a target and reports hits and misses to the game
 * manager. While isActive, Update colours the object by how far it sits above the target. Once it
 * is more than 0.4 below, Update hides it, deactivates it and takes 5 health. A click within 1.2
 * units adds 8 health, spawns a fading Perfect or Good marker, plays the first clip and
 * deactivates the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjBehave : MonoBehaviour
{
	public bool isActive = false;
	public GameObject target;
	public AudioSource Sound_Source;
	public List<AudioClip> Clips;
	public GameManager gameManager;

	public GameObject Perfect;
	public GameObject Good;
	public GameObject AppearScore;
	// Use this for initialization
	void Start ()
	{
		Sound_Source = gameObject.AddComponent<AudioSource> ();
		if (GameObject.FindWithTag ("GameManager")) {
			gameManager = GameObject.FindWithTag ("GameManager").GetComponent<GameManager> ();
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if (isActive) {
			float RadiusR = this.gameObject.transform.position.y - target.transform.position.y;
			Debug.Log (RadiusR);

			// RadiusR is signed here: between 0.2 and 0.9 above the target the object turns green,
			// and up to 2.2 above it turns yellow; e.g. 1.5 gives yellow.
			if (RadiusR < 2.2f && RadiusR > 0.2f) {
				if (RadiusR < 0.9f && RadiusR > 0.2f) {
					this.gameObject.renderer.material.color = Color.green;					
				} else
					this.gameObject.renderer.material.color = Color.yellow;
			} else if (RadiusR < -0.4f) {
				Debug.Log ("OOOOOOOOOOOOOOOO");
				this.gameObject.renderer.enabled = false;
				isActive = false;
				gameManager.Subhealth (5.0f);
				this.gameObject.renderer.material.color = Color.white;
			} else {
				this.gameObject.renderer.material.color = Color.white;
			}

		}
	}


	void OnMouseDown()
	{
		if (isActive) {
			float RadiusR = Mathf.Abs (this.gameObject.transform.position.y - target.transform.position.y);
			if (RadiusR < 1.2f) {
				gameManager.Addhealth (8.0f);
				if (Perfect != null) {
					// RadiusR is absolute here, so clicks below the target also count; under 0.2
					// picks Perfect, and 0.2 up to 1.2 picks Good.
					if (RadiusR < 0.2f && RadiusR > -0.2f) {
						AppearScore = (GameObject)Instantiate (Perfect, this.gameObject.transform.position, Quaternion.identity);
					} else {
						AppearScore = (GameObject)Instantiate (Good, this.gameObject.transform.position, Quaternion.identity);
					}
					iTween.FadeTo (AppearScore, 0f, 						
						1.5f);
					iTween.ScaleTo (AppearScore, new Vector3 (0.01f, 0.01f, 0.01f), 1.0f);
					iTween.MoveTo (AppearScore, new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y + 2.0f, this.gameObject.transform.position.z), 1.0f);
					// The marker is destroyed at 1.6 s, just after its 1.5 s fade finishes.
					Destroy (AppearScore, 1.6f);
				}
				Sound_Source.volume = 1;
				Sound_Source.clip = Clips [0];

				Sound_Source.Play ();
				this.gameObject.renderer.enabled = false;
				isActive = false;
				
			}
		}
		
	}
}
