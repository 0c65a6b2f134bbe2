/*
 * Plays the bridge-fall sequence as a chain of callbacks. Fall starts the camera cinematic and a
 * 0.6-second filter fade-in. When the fade-in ends, Uri is moved to (47, -38.8, 0) and
 * LV7Cinematic2 is triggered. Two seconds later the camera switches to GolemScene, and a
 * one-second fade-out ends with LV7Cinematic3.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level7_FallingBridge : MonoBehaviour
{
    public Animator UriAnimator;
    public GameObject Collider;
    public Level7_CameraAnimation Camera;
    public UIController UICont;
    public GameObject Uri;
    public Level7_AudioManager AM;


    public void Fall()
    {
        Camera.StartingCinematic_1();
        UICont.FilterFadeIn(FinishAnimation, 0.6f);
    }

    public void FinishAnimation()
    {
        UriAnimator.SetTrigger("LV7Cinematic2");
        // The move happens while the filter is fully faded in.
        Uri.transform.localPosition = new Vector3(47f, -38.8f, 0);
        StartCoroutine(DelayFadeOut());
    }

    private IEnumerator DelayFadeOut()
    {
        yield return new WaitForSeconds(2f);
        Camera.GolemScene();
        UICont.FilterFadeOut(FadeOutFinish, 1f);
    }

    public void FadeOutFinish()
    {
        UriAnimator.SetTrigger("LV7Cinematic3");
    }
}
