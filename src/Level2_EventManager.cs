/*
 * Holds the level's numbered story events. Events 1, 2 and 4 advance the saved "Level2" step to 2,
 * 3 and 4, send an analytics tag, save, and move to the next scene. The step is what
 * Level2_LevelController reads to restore position on reload. Events 3 and 5 pause Uri and fire
 * cinematic triggers, 6 ends the level, and 7 fades in the flower girl.
 */
using UnityEngine;

public class Level2_EventManager : EventManager
{
    public GameObject UISnap1;
    public GameObject UISnap2;
    public GameObject UISnap3;
    public GameObject UISnap4;
    public GameObject UISnap5;
    public GameObject UISnap6;
    public GameObject UISnap7;
    public GameObject BG;
    public Level2_CameraAnimation level2camera;
    public Level2_AudioManager AM;
    public GameObject FlowerGirl;

    public AchievementBaseclass Achievement;
    public Camera UICamera;
    public BoxCollider ResetCollider;
    public UIReset reset;

    void Event1()
    {
        // Step 2 makes a reload place Uri at PlayerPosition[2] and hide CheckPoint[2] until the
        // fade ends.
        PlayerPrefs.SetInt("Level2", 2);
        Analytic.SendAnalytic("Pass2-1");
        CS.Save();
        NextScene(2);
        UISnap1.SetActive(false);
        UISnap2.SetActive(false);
        UISnap3.SetActive(false);
    }

    void Event2()
    {
        // On reload, step 3 restarts the cinematic music and camera, matching what this event
        // starts.
        PlayerPrefs.SetInt("Level2", 3);
        Analytic.SendAnalytic("Pass2-2");
        CS.Save();
        NextScene(3);
        AM.PlayCinematic();
        Camera.StartCinematic();
        BG.SetActive(true);
        BG.GetComponent<ParallaxScroll>().MoveNextScene(1);
        UISnap4.SetActive(false);
        UISnap5.SetActive(false);
        UISnap6.SetActive(false);
        UISnap7.SetActive(false);
    }

    void Event3()
    {
        Player.GetComponent<UriMovement>().PauseMovement();
        PlayerAnimator.GetComponent<Animator>().SetBool("Level2Cinematic",true);
        PlayerAnimator.GetComponent<Animator>().SetTrigger("LV2Cinematic2");
    }

    void Event4()
    {
        // Step 4 is the last saved step, and Level2_LevelController's case 4 reproduces the camera
        // sizing below.
        PlayerPrefs.SetInt("Level2", 4);
        Analytic.SendAnalytic("Pass2-3");
        CS.Save();
        Camera.EndCinematic();
        AM.EndCinematic();
        PlayerAnimator.GetComponent<Animator>().SetBool("Level2Cinematic",false);
        BG.GetComponent<ParallaxScroll>().MoveNextScene(2);
        NextScene(4);
        // On the "IphoneX" screen setting the UI camera widens to orthographic size 13, the same
        // value the level controller sets for step 4.
        if (ScreenSize == "IphoneX")
        {
            StartCoroutine(level2camera.IphoneXLastScene());
            UICamera.orthographicSize = 13;
        }
    }

    void Event6()
    {
        Analytic.SendAnalytic("Pass2-4");
        Achievement.EndAchivement("2");
        Camera.StartCinematic();
        UICont.UIFadeOut();
        ResetCollider.enabled = false;
    }

    void Event7()
    {
        FlowerGirl.SetActive(true);
        // LeanTween fades the flower girl to full alpha over 2 seconds after she is activated.
        LeanTween.alpha(FlowerGirl, 1, 2);
    }

    void Event5()
    {
        reset.DisableReset = true;
        level2camera.Level2_Cinematic2();
        Player.GetComponent<UriMovement>().PauseMovement();
        PlayerAnimator.GetComponent<Animator>().SetBool("Level2Cinematic", true);
        PlayerAnimator.GetComponent<Animator>().SetTrigger("LV2Cinematic3");
    }
}
