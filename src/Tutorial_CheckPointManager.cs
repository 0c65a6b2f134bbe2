/*
 * Tutorial checkpoint handling: each checkpoint repositions the character and swaps which reset
 * handler sits on FadeFilter.ResetEvent, Scene2 for the first stage and Scene3 after CheckPoint3,
 * so a reset restores only the current stage. Both load methods detach those handlers before
 * changing scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tutorial_CheckPointManager : CheckpointManager {

    public Level7_DoorExit DoorExit;
    public Level7_DoorMute DoorMute;
    public Level7_DoorPause DoorPause;
    public GameObject Door1;
    public GameObject Event5;
    public GameObject Event6;
    public GameObject Event7;
    public GameObject Event8;
    public GameObject Event11;
    public GameObject VirtualWall;

    public Tutorial_Hint Hint;

    protected override void Start()
    {
        SetStep(1);
        base.Start();
    }

    void CheckPoint2()
    {
        SetCharacterPosition();
        UICont.b_InitialFirstDrag = true;
        UICont.b_FirstDrag = true;
        FadeFilter.ResetEvent += Scene2;
    }

    void Scene2()
    {
        Hint.Reset1();
    }

    void CheckPoint3()
    {
        SetStep(2);
        SetCharacterPosition();
        Player.UnPauseMovement();
        VirtualWall.SetActive(true);
        FadeFilter.ResetEvent -= Scene2;
        FadeFilter.ResetEvent += Scene3;
    }

    void Scene3()
    {
        Hint.Reset2();
        Event11.SetActive(true);
        DoorExit.Reset();
        DoorMute.Reset();
        DoorPause.Reset();
        Door1.transform.localPosition = new Vector3(-86f, -4.5f, -10f);
        // Event5 to Event8 come back 0.3 s after the rest of the reset rather than at once.
        StartCoroutine(DelayReset());
    }

    IEnumerator DelayReset()
    {
        yield return new WaitForSeconds(0.3f);
        Event5.SetActive(true);
        Event6.SetActive(true);
        Event7.SetActive(true);
        Event8.SetActive(true);
    }

    public override void LoadLevel()
    {
        FadeFilter.ResetEvent -= Scene3;
        // SceneManager.LoadScene completes on the next frame, so base.LoadLevel still runs in this
        // scene.
        SceneManager.LoadScene(10);
        base.LoadLevel();
    }

    public void LoadLevelSelector()
    {
        // Either handler may be attached depending on whether CheckPoint3 has run, so both are
        // removed.
        FadeFilter.ResetEvent -= Scene2;
        FadeFilter.ResetEvent -= Scene3;
        SceneManager.LoadScene(1);
        base.LoadLevel();
    }

}
