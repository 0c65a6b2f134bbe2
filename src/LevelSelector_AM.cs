/*
 * Plays level-selector audio: one of two flip sounds at random, a start track followed by a
 * looping track, and a per-frame volume fade.
 */
using System.Collections;
using UnityEngine;

public class LevelSelector_AM : MonoBehaviour
{
    public AudioSource Flip1, Flip2, StartMusic, LoopMusic;
    int RandomNumber;
    public void PlayFlipSound()
    {
        // The integer Range excludes its maximum, so this yields 0 or 1 with even odds.
        RandomNumber = Random.Range(0,2);
        if (RandomNumber == 0)
        {
            Flip1.Play();
        }
        else
        {
            Flip2.Play();
        }
    }
    public void PlayMusic()
    {
        StartCoroutine(I_PlayMusic());
    }
    IEnumerator I_PlayMusic()
    {
        StartMusic.Play();
        yield return new WaitForSeconds(6.7f);
        LoopMusic.Play();
    }

    public void FadeOutMusic()
    {
        StartCoroutine(I_FadeOutMusic());
    }

    IEnumerator I_FadeOutMusic()
    {
        while (LoopMusic.volume > 0)
        {
            LoopMusic.volume -= 0.01f;
            StartMusic.volume -= 0.01f;
            yield return null;
        }
    }


}
