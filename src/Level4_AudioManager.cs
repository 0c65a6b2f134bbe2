/*
 * Extends AudioManager with a level background source and a cinematic source. Update applies the
 * Mute flag to this BGMusic before the base update runs. Two coroutines fade BGMusic down to 0 and
 * CinematicAudio up to 0.5, in steps of 0.005 per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level4_AudioManager : AudioManager {
    /// <summary>
    /// new hides the inherited BGMusic, so base-class code keeps using its own field, not this one.
    /// </summary>
    new public AudioSource BGMusic;
    public AudioSource CinematicAudio;

    protected override void Update()
    {
        if (Mute.Mute)
        {
            BGMusic.mute = true;
        }
        else if (BGMusic.mute)
        {
            BGMusic.mute = false;
        }

        base.Update();
    }

    public void FadeOutMusic () {
        StartCoroutine(I_FadeOutMusic());
	}
    IEnumerator I_FadeOutMusic()
    {
        while (BGMusic.volume > 0)
        {
            BGMusic.volume -= 0.005f;
            yield return new WaitForSeconds(0);

        }


    }
    public void FadeInCinematicAudio()
    {
        CinematicAudio.Play();
        StartCoroutine(I_FadeInMusic());
    }
    IEnumerator I_FadeInMusic()
    {
        while (CinematicAudio.volume < 0.5f) {

            CinematicAudio.volume += 0.005f;
            yield return new WaitForSeconds(0);
        }
    }
}
