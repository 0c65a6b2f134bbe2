/*
 * Carries Uri and the golem on a moving platform. StartMove1 parents Uri and the golem's parent
 * object under this object. After one second it lowers the platform to local y -34 over two
 * seconds, with sound 11 starting at the same moment. It then drops to -35.5, starts both
 * cinematic animations and, on landing, shakes the camera and releases the golem's parent. Uri
 * stays parented. StartMove2 raises the platform to -14 over ten seconds and sends an analytics
 * event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level7_Escalator : MonoBehaviour
{
    public Level7_CameraAnimation Camera;
    public Animator Uri;
    public Animator Golem;
    public Level7_AudioManager AM;

    public void StartMove1()
    {
        Uri.gameObject.transform.parent = gameObject.transform;
        // Reparents the golem's parent rather than the golem itself, so that parent moves with the
        // platform.
        Golem.transform.parent.transform.parent = gameObject.transform;
        LeanTween.moveLocalY(gameObject, -34f, 2f).setOnComplete(DropDown).setDelay(1f);
        StartCoroutine(PlaySoundEffect());
    }

    IEnumerator PlaySoundEffect()
    {
        yield return new WaitForSeconds(1f);
        AM.PlaySoundEffect(11);
    }

    private void DropDown()
    {
        LeanTween.moveLocalY(gameObject, -35.5f, 0.3f).setOnComplete(DropDownFinish);
        Uri.SetBool("Level7Cinematic", true);
        Uri.SetTrigger("LV7Cinematic7");
        Golem.SetTrigger("Cinematic1");
    }

    private void DropDownFinish()
    {
        Camera.Earthquake();
        Golem.transform.parent.transform.parent = null;
    }

    public void StartMove2()
    {
        LeanTween.moveLocalY(gameObject, -14f, 10f);
        Uri.SetTrigger("LV7Cinematic8");
        Analytic.SendAnalytic("Pass6-9");
    }
}
