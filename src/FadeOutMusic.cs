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
            // The volume change completes within this one call, before Stop runs.
            while(AS.volume>0f)
            {
                AS.volume -= 1f * Time.deltaTime;
            }

            AS.Stop();
        }
    }
    public void FadeIn()
    {
        if (AS != null)
        {
            AS.Play();
            while (AS.volume < 1f)
            {
                AS.volume += 0.5f * Time.deltaTime;
            }
        }
    }
}
