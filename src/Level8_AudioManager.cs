/*
 * Extends the shared audio manager for this level with background-music muting that follows
 * Mute.Mute each frame before the base update runs. It adds volume ramps for the steam sound in
 * SFX slot 4 and for the background music. The ramps change the volume by a fixed step per frame
 * rather than by elapsed time, so how long they take depends on the frame rate.
 */
using UnityEngine;
using System.Collections;

public class Level8_AudioManager : AudioManager 
{
    public AudioSource Pre_Credit;
    protected override void Update()
    {
        if (Mute.Mute)
        {
            BackgroundMusic.mute = true;
        }
        else if (BackgroundMusic.mute)
            BackgroundMusic.mute = false;

        base.Update();
    }

    public void StopBGMusic()
    {
        BackgroundMusic.Stop();
    }

    public void PlayerPreCredit()
    {
        Pre_Credit.Play();
    }

    public void FadeInSteam()
    {
        SFX[4].Play();
        StartCoroutine(I_FadeInSteam());
    }

    IEnumerator I_FadeInSteam()
    {
        // The ramp starts from whatever volume SFX[4] already has; from 0 it takes about 100
        // frames to pass 0.1.
        while (SFX[4].volume < 0.1f)
        {
            SFX[4].volume += 0.001f;
            yield return null;
        }
    }

    public void FadeOutSteam()
    {
        StartCoroutine(I_FadeOutSteam());
    }

    IEnumerator I_FadeOutSteam()
    {
        while (SFX[4].volume > 0.0f)
        {
            // The step is half the fade-in step, so from 0.1 this takes about 200 frames before
            // the loop ends and the sound stops.
            SFX[4].volume -= 0.0005f;
            yield return null;
        }
        SFX[4].Stop();
    }

    public void PlayBGM()
    {
        // Sets the level at once, where FadeInBGM climbs to the same 0.2 one step per frame.
        BackgroundMusic.volume = 0.2f;
        BackgroundMusic.Play();
    }

    public void FadeInBGM()
    {
        BackgroundMusic.Play();
        StartCoroutine(I_FadeInBGM());
    }

    IEnumerator I_FadeInBGM()
    {
        while (BackgroundMusic.volume < 0.2f)
        {
            BackgroundMusic.volume += 0.001f;
            yield return null;
        }
    }
}
