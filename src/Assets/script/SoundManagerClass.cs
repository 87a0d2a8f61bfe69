/*
 * Adds three AudioSources at Awake and exposes the scene source statically, so any code can play a
 * clip through it. The static calls need Awake to have run first; before that Scene_Source is
 * null.
 */
using UnityEngine;

public class SoundManagerClass : MonoBehaviour {
	public AudioSource Bg_Source;
	public static AudioSource Scene_Source;
	public AudioSource Video_Source;

	public AudioClip Bg_Clip;
	void Awake()
	{      
		Bg_Source = gameObject.AddComponent <AudioSource>();
		Scene_Source = gameObject.AddComponent <AudioSource>();
		Video_Source = gameObject.AddComponent <AudioSource>();
		Bg_Source.loop = true;
	}
	// Use this for initialization
	void Start () {
		Bg_Source.clip = Bg_Clip;
		// Plays the first AudioSource on the object. That is Bg_Source with its looping clip only
		// if no AudioSource existed before Awake.
		GetComponent<AudioSource>().Play();
	}
	// Update is called once per frame
	void Update () {
	}
	public static void StopSoundOne ()
	{
		Scene_Source.Stop();
	}
	public static void PlaySoundOne (AudioClip clip, float volume)
	{
		// Each call replaces the current clip and cuts off whatever was playing.
		Scene_Source.volume = volume;
		Scene_Source.clip = clip;
		Scene_Source.Play();
	}

}
