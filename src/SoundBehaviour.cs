/*
 * Starts playing the attached AudioSource's own clip on start, then plays named effects on
 * request. PlaySound compares the key with fixed names, and a key it does not know plays nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundBehaviour : MonoBehaviour {
	public AudioClip backAudio, coin, bubble, bomb, spawn, jump, hit, crash, tic;
	public AudioSource audioSrc;
	static Dictionary<string,int> cz;
	// Use this for initialization

	void Start () {
		audioSrc = GetComponent<AudioSource> ();
		audioSrc.Play ();
	}
	public void PlaySound(string key)
	{

		if (key == "coin") {
			// PlayOneShot plays the effect on top without replacing the source's current clip.
			audioSrc.PlayOneShot (coin);
		}
		if (key == "bubble") {
			audioSrc.PlayOneShot (bubble);
		}

		if (key == "bomb") {
			audioSrc.PlayOneShot (bomb);
		}

		if (key == "spawn") {
			audioSrc.PlayOneShot (spawn);
		}

		if (key == "jump") {

			audioSrc.PlayOneShot (jump);
		}
		if (key == "hit") {
			audioSrc.PlayOneShot (hit);
		}

		if (key == "crash") {
			audioSrc.PlayOneShot (crash);
		}

		if (key == "tic") {
			audioSrc.PlayOneShot (tic);
		}


	}
}
