/*
 * Each frame, mutes BGMusic while the inherited Mute object's flag is set and unmutes it
 * otherwise, then runs the base Update.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Level3_AudioManager : AudioManager
{
    public AudioSource BGMusic;
    protected override void Update()
    {
        if (Mute.Mute)
        {
            BGMusic.mute = true;
        }
        else
        {
            if (BGMusic.mute)
            {
                BGMusic.mute = false;
            }
        }
        base.Update();
    }
}
