/*
 * Adds a sand loop and a background track to the shared audio manager, and copies the shared Mute
 * flag onto both sources every frame before the base Update runs. BGMusicStart plays the track and
 * starts a per-frame fade-in. The fade-in raises the track by 0.001 and lowers SFX[6] by 0.005
 * each frame until the track reaches 0.3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class Level7_AudioManager : AudioManager
{
    public AudioSource SandSound;
    public AudioSource BGMusic;
    private bool B_BGMusic;

    protected override void Update()
    {
        if (Mute.Mute)
        {
            BGMusic.mute = true;
            SandSound.mute = true;
        }
        else
        {
            // Both sources are unmuted only when the music is found muted, so they come back
            // together on the frame the flag clears.
            if (BGMusic.mute)
            {
                BGMusic.mute = false;
                SandSound.mute = false;
            }
        }

        if (B_BGMusic)
        {
            if (BGMusic.volume < 0.3f)
            {
                BGMusic.volume += 0.001f;
                SFX[6].volume -= 0.005f;
            }
            else
            {
                B_BGMusic = false;
            }
        }
        base.Update();

    }

    public void PlaySandSound()
    {
        SandSound.Play();
    }
    public void FadeOutSandSound()
    {
        StartCoroutine(I_FadeOutSandSound());
    }
    private IEnumerator I_FadeOutSandSound()
    {
        // At 0.0005 per frame, each 1.0 of volume takes 2000 frames before the source is stopped.
        while (SandSound.volume > 0)
        {
            SandSound.volume -= .0005f;
            yield return null;
        }

        SandSound.Stop();
    }

    public void BGMusicStart()
    {
        BGMusic.Play();
        B_BGMusic = true;
    }
}
