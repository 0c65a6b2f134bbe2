/*
 * Plays the level's sound effects and fades its background and cinematic music. Update applies the
 * Mute flag to BGMusic every frame and changes volumes by 0.01 per frame while a fade flag is set.
 * FadeOutMusic waits 1.2 seconds, then starts CinematicMusic and begins the background fade. Its
 * fade-in is started separately by StartCinematicAudio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level4_AudioController : MonoBehaviour {

	public UIMute Mute;
	/// <summary>
	/// Universer carries all three one-shot clips, so starting one replaces any clip it is still
	/// playing.
	/// </summary>
	public AudioSource BGMusic, GuardHit,CinematicMusic, Universer;
	public AudioClip BridgeBroken, Bell, Cablecar;
	public bool B_BGFadeOut, B_CinematicFadeIn;

	// Use this for initialization
	void Start () {
		
	}
	public void BridgeBrokenPlay()
	{
		if (!Mute.Mute) {
			Universer.clip = BridgeBroken;
			Universer.Play ();
		}

	}
	public void BellPlay()
	{
		if (!Mute.Mute) {
			Universer.clip = Bell;
			Universer.Play ();
		}
	}
	public void CablecarPlay()
	{
		if (!Mute.Mute) {
			Universer.clip = Cablecar;
			Universer.Play ();
		}
	}
	// Update is called once per frame
	void Update () {

		if (Mute.Mute) {
			BGMusic.mute = true;
		}else if (BGMusic.mute) {
			BGMusic.mute = false;
	}


		if (B_BGFadeOut) {
			if (BGMusic.volume > 0) {
				// The step is per frame, not per second: from volume 1 the fade takes about 100
				// frames.
				BGMusic.volume -= 0.01f;
			} else {
				B_BGFadeOut = false;
			}
		}
		if (B_CinematicFadeIn) {
			if (CinematicMusic.volume < 0.5f) {
				CinematicMusic.volume += 0.01f;
			} else {
				B_CinematicFadeIn = false;
			}
		}
	}
	public void PlayHit()
	{
		if (!Mute.Mute) {
			GuardHit.Play ();
		}
	}

	public void StartCinematicAudio()
	{
		B_CinematicFadeIn = true;
	}

	public void FadeOutMusic()
	{
		StartCoroutine (DelayPlayCinematicMusic());
	}
	IEnumerator DelayPlayCinematicMusic()
	{
		yield return new WaitForSeconds (1.2f);
		CinematicMusic.Play ();
		B_BGFadeOut = true;
	}

}
