/*
 * Drives a list of sound-effect sources and one music source. Each frame it muffles and pauses the
 * effects while the game is slowed, and mirrors the UIMute flag onto every effect. Play, stop and
 * fade requests come in by index into SFX. Fades and delayed plays run as coroutines, which Reset
 * cancels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public UIMute Mute;
	public AudioLowPassFilter LowPassFilter;
	public AudioSource[] SFX;
	public AudioSource BackgroundMusic;

	protected virtual void Update()
	{
		// Any timeScale below 1 counts as paused. Because this runs every frame, every SFX source
		// is unpaused again as soon as timeScale returns to 1 or more.
		if(Time.timeScale < 1)
		{
			LowPassFilter.cutoffFrequency = 700;
			foreach(AudioSource se in SFX)
			{
				se.Pause();
			}
		}
		else
		{
			LowPassFilter.cutoffFrequency = 5000;
			foreach(AudioSource se in SFX)
			{
				se.UnPause();
			}
		}
			

		if(Mute.Mute == true)
		{
			foreach( AudioSource s in SFX)
			{
				s.mute = true;
			}
		}
		else 
		{
			foreach(AudioSource sound in SFX)
			{
				if(sound.mute == true)
				{
					sound.mute = false;
				}
			}
		}
	}

	public void PlaySoundEffect(int index ,float delay)
	{
		StartCoroutine(DelaySoundEffect(index, delay));
	}
	/// <summary>
	/// The delay uses scaled time, so while timeScale is 0 the sound never starts.
	/// </summary>
	IEnumerator DelaySoundEffect(int index, float delay)
	{
		yield return new WaitForSeconds(delay);
		SFX[index].Play();
	}

	public void PlaySoundEffect(int index)
	{
		SFX[index].Play();
	}
	public void StopSoundEffect(int index)
	{
		if(SFX[index] != null)
			SFX[index].Stop();
	}
	public virtual void FadeOutBGMusic()
	{
		StartCoroutine(I_FadeOutMusic());
	}

	IEnumerator I_FadeOutMusic()
	{
		// Lowers volume by 0.1 each frame, so fading from full volume takes about ten frames; the
		// loop ends once volume reaches 0.
		while(BackgroundMusic.volume > 0)
		{
			BackgroundMusic.volume -= 0.1f;
			yield return null;
		}
	}
	public virtual void FadeOutBGMusic(float speed)
	{
		StartCoroutine(I_FadeOutMusic(speed));
	}

	IEnumerator I_FadeOutMusic(float speed)
	{
		while(BackgroundMusic.volume > 0)
		{
			BackgroundMusic.volume -= speed;
			yield return null;
		}
	}
	public void FadeOutSFX(int index)
	{
		StartCoroutine(I_FadeOutSFX(index));
	}
	IEnumerator I_FadeOutSFX(int index)
	{
		while(SFX[index].volume > 0)
		{
			// At 0.001 per frame, a fade from full volume lasts about a thousand frames.
			SFX[index].volume -= 0.001f;
			yield return null;
		}
	}
	public void SetSfxVolume(int index, float volume)
	{
		SFX[index].volume = volume;
	}
	public void FadeOutSFX(int index, float speed)
	{
		StartCoroutine(I_FadeOutSFX(index, speed));
	}
	IEnumerator I_FadeOutSFX(int index, float speed)
	{
		while(SFX[index].volume > 0)
		{
			SFX[index].volume -= speed;
			yield return null;
		}
	}
	public void PauseSoundEffect(int index)
	{
		SFX[index].Pause();
	}
	public void UnPauseSoundEffect(int index)
	{
		SFX[index].UnPause();
	}
	/// <summary>
	/// Stops pending delayed plays and fades, leaving volumes wherever they had reached.
	/// </summary>
	public void Reset()
	{
		StopAllCoroutines();
	}
	
}
