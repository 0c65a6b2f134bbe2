/*
 * Holds the methods that Uri's level 7 animations call at set points, linking them to the golem,
 * camera, bridge, music and scene loading. Waking the golem and ending the golem scene each run a
 * one-second coroutine before acting. Ending_LoadScene fades the screen and hands CK.LoadLevel to
 * the fade as its completion action.
 */
using System;
using System.Collections;
using UnityEngine;

public class Level7_UriAnimation : UriAnimation {

    public Animator GolemAnimator;
    public Level7_CameraAnimation Camera;
    public Animator FaillingBridge;
    public Level7_AudioManager AM;
    public Level7_Golem Golem;
    public Level7_CheckPointManager CK;
    public UIController UICont;
    public AchievementBaseclass Ach;
    public void GolemWakeUp() {
        StartCoroutine(golemwakeupDelay());

    }

    /// <summary>
    /// Waits one second, then shakes the camera and sets the golem's WakeUp flag in the same step.
    /// </summary>
    IEnumerator golemwakeupDelay() {
        yield return new WaitForSeconds(1);
        Camera.Earthquake();
        GolemAnimator.SetBool("WakeUp", true);
    }

    public void EndAnimation() {

        // Unpauses movement with arguments 0 and 2. It then clears both the Level7Cinematic flag
        // and the pending LV7Cinematic1 trigger, so a trigger left set cannot start the cinematic
        // again.
        uriMovement.UnPauseMovement(0, 2);
        GetComponent<Animator>().SetBool("Level7Cinematic", false);
        GetComponent<Animator>().ResetTrigger("LV7Cinematic1");
    }

    public void Earthquek() {

        Camera.Earthquake();
        GolemAnimator.SetBool("Cinematic", true);

    }

    public void BridgeFall() {

        FaillingBridge.SetTrigger("Collape");
    }

    public void Ending() {
        LeanTween.rotateY(gameObject, -90, 1);
    }

    /// <summary>
    /// The golem starts walking at once, while Uri is unpaused a second later in DelayEndScene, so
    /// the golem moves first.
    /// </summary>
    public void GolemSceneEnd() {

        GetComponent<Animator>().SetBool("Level7Cinematic", false);
        Golem.WalkRight();
        StartCoroutine(DelayEndScene());


    }

    IEnumerator DelayEndScene() {

        yield return new WaitForSeconds(1);
        uriMovement.UnPauseMovement(0, 1);
        Camera.EndCinematic_1();
        AM.BGMusicStart();



    }
    public void Ending_LoadScene() {

        Ach.EndAchievementReset("11");
        AM.FadeOutBGMusic(0.005f);
        // CK.LoadLevel runs as the action passed to FilterFadeIn together with 4, after the
        // achievement reset and the music fade.
        UICont.FilterFadeIn(new Action(CK.LoadLevel), 4);
    }
}
