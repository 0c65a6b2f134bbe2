/*
 * Adds a library ambience track, which fades out, and a theme song to the shared audio manager.
 * The ambience follows the shared mute setting every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level1_AudioManager : AudioManager {

    public AudioSource LibrarySound;
    public AudioSource ThemeSong;

    /// <summary>
    /// The else-if only writes mute when it is currently set, so unmuting does nothing on frames
    /// where the source is already audible.
    /// </summary>
    protected override void Update()
    {
        if (Mute.Mute)
        {
            LibrarySound.mute = true;
        }
        else if(LibrarySound.mute)
        {
            LibrarySound.mute = false;
        }
        base.Update();
    }
    public void FadeoutLibrarySound()
    {
        StartCoroutine(I_FadeoutLibrarySound());
    }

    /// <summary>
    /// Volume drops by 0.1 per second of frame time, so a source at 1.0 takes about 10 s to go
    /// silent.
    /// </summary>
    IEnumerator I_FadeoutLibrarySound()
    {
        while(LibrarySound.volume>0)
        {
            LibrarySound.volume -= 0.1f * Time.deltaTime;
            yield return new WaitForSeconds(0f);
        }
    }

    public void PlayThemeSong()
    {
        ThemeSong.Play();
    }
}
