/*
 * Crossfades between background music and a cinematic track and fades one sound effect out. The
 * background source follows the shared mute setting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level2_AudioManager : AudioManager {

    public AudioSource BGMusic;
    public AudioSource CinematicMusic;

    protected override void Update()
    {
        if(Mute.Mute)
        {
            BGMusic.mute = true;
        }
        else if(BGMusic.mute)
        {
            BGMusic.mute = false;
        }
        base.Update();
    }

    public void PlayCinematic()
    {
        StartCoroutine(I_PlayCinematic());
    }
    /// <summary>
    /// Each frame adds 0.005 to the cinematic track and takes 0.005 from the background. From 0 it
    /// takes about 100 frames to pass 0.5.
    /// </summary>
    IEnumerator I_PlayCinematic()
    {
        while(CinematicMusic.volume<=0.5f)
        {
            CinematicMusic.volume += 0.005f;
            BGMusic.volume -= 0.005f;
            yield return new WaitForSeconds(0f);
        }
    }

    public void EndCinematic()
    {
        StartCoroutine(I_EndCinematic());
    }
    IEnumerator I_EndCinematic()
    {
        // AudioSource volume does not go below 0, so the first condition stays true and the loop
        // in practice ends once BGMusic reaches 0.5.
        while (CinematicMusic.volume >= 0f && BGMusic.volume < 0.5f)
        {
            CinematicMusic.volume -= 0.005f;
            BGMusic.volume += 0.005f;
            yield return new WaitForSeconds(0f);
        }
    }

    public override void FadeOutBGMusic()
    {
        StartCoroutine(FadeOutSfx());
        base.FadeOutBGMusic();
    }

    /// <summary>
    /// Lowers SFX[1] by 0.001 per frame, about 1000 frames from full volume. It runs alongside the
    /// base fade started right after.
    /// </summary>
    IEnumerator FadeOutSfx()
    {
        while (SFX[1].volume > 0)
        {
            SFX[1].volume -= 0.001f;
            yield return null;
        }
    }
}
