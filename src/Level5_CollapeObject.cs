/*
 * PlayAudio simply forwards to PlaySoundEffect(5) on the level-5 audio manager.
 */
using UnityEngine;

public class Level5_CollapeObject : MonoBehaviour {
    public Level5_AudioManager AM;
    public void PlayAudio()
    {
        AM.PlaySoundEffect(5);
    }
}
