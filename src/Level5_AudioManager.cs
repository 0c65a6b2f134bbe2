/*
 * Extends the shared audio manager with a second background track. Each frame the Mute flag is
 * mirrored onto both tracks. ChangeMusic crossfades into the second track, while ActivateMusic2
 * switches to it at once. Fading out the background also fades the second track and sound effect
 * slot 9.
 */
using System.Collections;
using UnityEngine;

public class Level5_AudioManager : AudioManager {

    public AudioSource BackgroundMusic2;
    public AudioLowPassFilter BackgroundMusic2LowPass;

    protected override void Update()
    {
        // Unmuting runs only while the first track is still muted, so both tracks follow the Mute
        // flag together.
        if (Mute.Mute)
        {
            BackgroundMusic.mute = true;
            BackgroundMusic2.mute = true;
        }
        else if (BackgroundMusic.mute)
        {
            BackgroundMusic.mute = false;
            BackgroundMusic2.mute = false;
        }
        base.Update();
    }

    public void ChangeMusic()
    {
        BackgroundMusic2.Play();
        LowPassFilter = BackgroundMusic2LowPass;
        StartCoroutine(I_ChangeMusic());
    }

    IEnumerator I_ChangeMusic()
    {
        // Volume moves 0.3 per frame, and AudioSource clamps volume to 0..1, so starting from 1.0
        // the loop ends after four frames (0.7, 0.4, 0.1, then 0).
        while(BackgroundMusic.volume > 0)
        {
            BackgroundMusic.volume -= 0.3f;
            BackgroundMusic2.volume += 0.3f;
            yield return null;
        }
       
    }

    public void ActivateMusic2()
    {
        BackgroundMusic2.Play();
        BackgroundMusic2.volume = 0.5f;
        BackgroundMusic.Stop();
        BackgroundMusic.volume = 0;
        LowPassFilter = BackgroundMusic2LowPass;
    }

    public override void FadeOutBGMusic(float delay)
    {
        StartCoroutine(FadeOutSfx());
        base.FadeOutBGMusic(delay);
    }

    IEnumerator FadeOutSfx()
    {
        while (BackgroundMusic2.volume > 0)
        {
            // Volume drops 0.003 per frame, so fading from 0.5 takes about 167 frames.
            BackgroundMusic2.volume -= 0.003f;
            SFX[9].volume -= 0.003f;
            yield return null;
        }
    }
}
