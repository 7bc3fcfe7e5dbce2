/*
 * Holds the game's audio sources and exposes a play or stop call for each one. Awake keeps the
 * first instance alive across scene loads and destroys any later object that carries a duplicate.
 * Instance therefore always returns the surviving copy.
 */
using UnityEngine;

public class BGSound : MonoBehaviour {

	public AudioSource BackGroundSound;
	public AudioSource PlayAreaSound;
	public AudioSource BTSound;
	public AudioSource checkpoint;
	public AudioSource heli;

	private static BGSound instance = null;
	public static BGSound Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
		}

		DontDestroyOnLoad(this.gameObject);
	}

	public void HeliCopterStart(){

		heli.Play ();
	}

	public void HeliCopterStop(){
		heli.Stop ();
	}

	public void CheckCollect(){
		checkpoint.Play ();
	}

	public void bgPlay(){
		BackGroundSound.Play ();
	}

	public void bgStop(){
		BackGroundSound.Stop ();
	}

	public void PlayAreaPlay(){
		PlayAreaSound.Play ();
	}

	public void PlayAreaStop(){
		PlayAreaSound.Stop ();
	}

	public void BTEffect(){
		
		// The click sound is skipped when the sound2 preference is 1. An unset preference reads as
		// 0, so the sound plays.
		int soundint = PlayerPrefs.GetInt("sound2");

		if (soundint != 1) {

			BTSound.Play ();
		}
	}		
}
