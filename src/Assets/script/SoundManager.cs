/*
 * Plays one-shot game sound effects through the AudioSource on this GameObject, and sets global
 * volume through AudioListener. Awake silences everything by setting the listener volume to zero,
 * and MuteAndUnMute later restores 0.2 or silences again. The static IsSoundOn flag is set by Mute
 * and UnMute and only logged within this class; it does not change the volume here.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
 

public class SoundManager : MonoBehaviour
{
	public static int IsSoundOn = 0;

	public static float volume;

	public List<AudioSource> ButtonAndMenu ;
	public AudioClip BonbonEffect;
	public AudioClip Button;

	public AudioClip FanSound;
	public AudioClip HandSound;
	public AudioClip PokeSound;

	public AudioClip BoatSound;

	public AudioClip SinkingEmileSound;
	public AudioClip FlyingEmileSound;
	
	

    void Awake()
    {
		AudioListener.volume = 0 ;
	}
	void Start()
	{

		Debug.Log ("In sound manager,  "+SoundManager.IsSoundOn);
	}
	void Update(){	
	}

	public void MuteAndUnMute (int s)
	{
		// An argument of 0 sets the volume to 0.2, and any other value (for example 1) mutes.
		if(s == 0)
		{
			AudioListener.volume = 0.2f ;
		}

		else
		{
			AudioListener.volume = 0 ;
		}
	}

	        public void PlayPokeSound()
		{
			// Each Play method looks up the AudioSource on this GameObject at every call.
			// PlayOneShot lets overlapping clips play without cutting each other off.
			GetComponent<AudioSource>().PlayOneShot(PokeSound);
		}
		public void PlayFanSound()
		{
			GetComponent<AudioSource>().PlayOneShot(FanSound);
		}
		public void PlayHandSound()
		{
		GetComponent<AudioSource>().PlayOneShot(HandSound);
		}
	    public void PlayHitBoatCollectableSound()
		{
		GetComponent<AudioSource>().PlayOneShot(BoatSound);
		}
	    public void PlayHitSweetSound()
		{
		GetComponent<AudioSource>().PlayOneShot(BonbonEffect);
		}
	    public void PlaySinkingSound()
		{
		GetComponent<AudioSource>().PlayOneShot(SinkingEmileSound);
		}
	    public void PlayFlyingEmileSound()
		{
		GetComponent<AudioSource>().PlayOneShot(FlyingEmileSound);
		}

	    public bool AudioListenerPaused()
		{
		 // The pause state is separate from volume, and MuteAndUnMute never changes it.
		 return AudioListener.pause ;
		}

		public static void Mute ()
		{
			 SoundManager.IsSoundOn = 0 ;
			
		}

		public static void UnMute ()
		{ 
    	   SoundManager.IsSoundOn = 1 ;

		}

		public void ButtonEffect()
		{
			GetComponent<AudioSource>().PlayOneShot(Button);
		}
		public void MenuEffect()
		{
		// Plays the same Button clip as ButtonEffect.
		GetComponent<AudioSource>().PlayOneShot(Button);
		}
		public void instant(AudioSource sound)
		{
		// Clones the whole GameObject of the given source; the clone is neither stored nor
		// destroyed here.
		Instantiate(sound);
		}
}
