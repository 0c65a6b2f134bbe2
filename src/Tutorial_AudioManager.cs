using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial_AudioManager : AudioManager
{

    public AudioSource Tutorial;
    public AudioSource TutorialVocal;

    /// <summary>
    /// Syncs the tutorial track with the shared mute flag each frame before the base update runs.
    /// </summary>
    protected override void Update()
    {
        if (Mute.Mute)
        {
            Tutorial.mute = true;
        }
        else if (Tutorial.mute)
        {
            Tutorial.mute = false;
        }
        base.Update();
    }

    public void FadeInMusic()
    {
        TutorialVocal.Play();
        StartCoroutine(FadeOutTutorial());
    }

    /// <summary>
    /// Lowers Tutorial at 0.1 per second, so it goes from 1 to 0 in about
    /// 10s while TutorialVocal plays.
    /// </summary>
    IEnumerator FadeOutTutorial()
    {
        while (Tutorial.volume > 0)
        {
            Tutorial.volume -= 0.1f * Time.deltaTime;
            yield return new WaitForSeconds(0f);
        }
    }

    public void FadeOutMusic()
    {
        StartCoroutine(FadeOut());
    }

    IEnumerator FadeOut()
    {
        while (TutorialVocal.volume > 0)
        {
            TutorialVocal.volume -= 0.1f * Time.deltaTime;
            yield return new WaitForSeconds(0f);
        }
    }

    public void FadeOutBGMusic()
    {
     
        StartCoroutine(FadeOutBGMucis());
    }

    /// <summary>
    /// Half the rate of FadeOutTutorial: from volume 1 it takes about 20s.
    /// </summary>
    IEnumerator FadeOutBGMucis()
    {
        while (Tutorial.volume > 0)
        {
            Tutorial.volume -= 0.05f * Time.deltaTime;
            yield return new WaitForSeconds(0f);
        }
    }

}
