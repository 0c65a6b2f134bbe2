using System.Collections;
using UnityEngine;

/// <summary>
/// Fades an AudioSource's volume, then stops it or starts it playing.
/// </summary>
public class FadeOutMusic : MonoBehaviour {

    public AudioSource AS;
    public void FadeOut()
    {
        if(AS!=null)
        {
            // A new fade replaces one still running, so the two cannot pull the volume both ways.
            StopAllCoroutines();
            StartCoroutine(Fade());
        }
        // The volume falls by 1 per second, a step each frame, before Stop runs.
        IEnumerator Fade()
        {
            while(AS.volume>0f)
            {
                AS.volume -= 1f * Time.deltaTime;
                yield return null;
            }

            AS.Stop();
        }
    }
    public void FadeIn()
    {
        if (AS != null)
        {
            StopAllCoroutines();
            AS.Play();
            StartCoroutine(Fade());
        }
        // The volume rises by 0.5 per second, a step each frame.
        IEnumerator Fade()
        {
            while (AS.volume < 1f)
            {
                AS.volume += 0.5f * Time.deltaTime;
                yield return null;
            }
        }
    }
}
