/*
 * Handles level 4's trigger events. Each SceneNEventM method reacts to one event by changing
 * player movement, scene objects, audio or interface buttons. Events that pass a scene store a
 * stage from 1 to 5 under the "Level4" preference, send a "Pass4-n" analytic and save;
 * Level4_LevelSelector reads that stage on the next start to choose where play resumes. In scene
 * 2, DelayTurn turns the player after a delay and then re-enables the trigger it came from, and c1
 * keeps one of those runs so that Scene2Reset can stop it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level4_EventManager : EventManager 
{
    public Level4_AudioManager AM;

    //Scene1
    public GameObject UIsnap1;
    public Animator BrokenBridge;

    //Scene2
    public GameObject event3, event4;
    public GameObject hint;
    public Level4_NaughtBoy1 NaughtBoy1;
    public Level4_NaughtBoy2 NaughtBoy2;
    public Level4_Spider Spider;
    public Level4_WatchGuardTower WatchGuardTower;

    /// <summary>
    /// Holds only the DelayTurn(1, 1) run started by Scene2Event2. The run from Scene2Event1 is not
    /// kept, so Scene2Reset cannot stop it.
    /// </summary>
    public Coroutine c1;

    public UIPause Pause;

    //Scene3
    public GameObject scene2event7;
    public Animator WatchGuardAnimator;
    public GameObject Feithbar, Reset, Mute, Exit;
    public GameObject PauseFunction, PauseEvent;
    public GameObject Mountain;

    //Scene4
    public Level4_Theif Scene5Theif;
    public Level4_NewPatrolGuard Scene4_PatrolGuard, Scene5_PatrolGuard;

    public Level4_CheckpointManager Checkpoint;
    public AchievementBaseclass achievement;
    public Level4_CameraAnimation CameraAnimation;

    public GameObject scene6event1;

    /////////////*SCENE1*/////////////
    void Scene1Event2()
    {
        Player.GetComponent<UriMovement>().UnPauseMovement(0f, 2);
        BrokenBridge.SetBool("Start", true);
        AM.PlaySoundEffect(2);
    }

    void Scene1Event1()
    {
        UICont.ResetLevel();
    }

    void Scene1Event3()
    {
        UIsnap1.SetActive(false);
        // Stage 1 makes Level4_LevelSelector take its case 1 on the next load, placing camera and
        // player at CameraPosition[1] and PlayerPosition[1].
        PlayerPrefs.SetInt("Level4", 1);
        Analytic.SendAnalytic("Pass4-1");
        CS.Save();
        // With the "IphoneX" screen setting, the change to scene 2 is done step by step here: it
        // passes 48 and 0 to MoveNextSceneHardcodeY instead of going through NextScene(2).
        if(this.ScreenSize == "IphoneX")
        {
            SetLevel(2);
            Camera.MoveNextSceneHardcodeY(48, 0);
            UICont.UIFadeOut();
            UICont.RemoveAllPages();
        }
        else
        {
            NextScene(2);
        }
    }

    void Scene1Event4()
    {
        PauseFunction.GetComponent<BoxCollider>().enabled = false;
    }
    /////////////*SCENE2*/////////////
    void Scene2Event1()
    {
        // Turning event3 off keeps it from firing again while the turn runs. DelayTurn(0, 0) turns
        // it back on 4.5 seconds later, but only if NaughtBoy1.B_GoHome is still false.
        event3.SetActive(false);
        NaughtBoy2.Reject();
        Player.GetComponent<UriMovement>().PauseMovement();
        StartCoroutine(DelayTurn(0, 0));
    }

    void Scene2Event2()
    {
        event4.SetActive(false);
        Player.GetComponent<UriMovement>().LookUp();
        c1 = StartCoroutine(DelayTurn(1, 1));
        WatchGuardTower.Warning(); //watchguard cry;
    }

    public void Scene2Reset()
    {
        if (c1 != null)
            StopCoroutine(c1);
    }

    /// <summary>
    /// Waits 3.5 s, turns Uri by type, then after 1 more second re-enables the trigger chosen by
    /// eventIndex; an eventIndex of 2 re-enables nothing.
    /// </summary>
    IEnumerator DelayTurn(int type, int eventIndex)
    {
        yield return new WaitForSeconds(3.5f);
        switch (type)
        {
            case 0:
                // Once NaughtBoy1 has gone home, the player is released instead of turned, and
                // case 0 below then leaves event3 off, so this turn stops repeating.
                if (!NaughtBoy1.B_GoHome)
                    Player.GetComponent<UriMovement>().TurnRight();
                else
                    Player.GetComponent<UriMovement>().UnPauseMovement();
                break;
            case 1:
                Player.GetComponent<UriMovement>().TurnLeft();
                break;
        }

        // Together with the first wait, the trigger comes back 3.5 + 1.0 = 4.5 seconds after the
        // event.
        yield return new WaitForSeconds(1.0f);

        switch (eventIndex)
        {
            case 0:
                if (!NaughtBoy1.B_GoHome)
                    event3.SetActive(true);
                break;
            case 1:
                event4.SetActive(true);
                break;
            case 2:
                break;
        }
    }

    void Scene2Event3()
    {
        Player.GetComponent<UriMovement>().PauseMovement();
        Player.GetComponent<UriMovement>().PauseMovement();
        PlayerAnimator.SetTrigger("GetThing");
        Spider.Unlock();
    }

    void Scene2Event4()
    {
        NextScene(3);
        PlayerPrefs.SetInt("Level4", 2);

        Analytic.SendAnalytic("Pass4-2");
        CS.Save();
    }


    void Scene2Event5()
    {
        Player.GetComponent<UriMovement>().PauseMovement();
        UICont.UIFadeOut();
        // The player stays paused and the UI hidden for the 8 seconds that I_Scene2Event5 waits;
        // after that, movement and UI return and hint is hidden.
        CameraAnimation.Level4_Hint();
        StartCoroutine(I_Scene2Event5());
    }

    IEnumerator I_Scene2Event5() 
    {
        yield return new WaitForSeconds(8f);

        Player.GetComponent<UriMovement>().UnPauseMovement();
        UICont.UIFadeIn();
        hint.SetActive(false);
    }

    void Scene2Event6()
    {
        StartCoroutine(I_Scene2Event6());

    }
    IEnumerator I_Scene2Event6()
    {
        yield return new WaitForSeconds(0.3f);
        UICont.ResetLevel();
        Player.GetComponent<UriMovement>().Die(1);
    }
    /////////////*SCENE3*/////////////
    void Scene2Event7()//當玩家接近watchguard, 強制顯示tutorial
    {
        Player.GetComponent<UriMovement>().b_StartTutorial = true;
        Player.GetComponent<UriMovement>().PauseMovement();
        WatchGuardAnimator.enabled = false;
        AM.PauseSoundEffect(4);//BG
        Pause.TutorialStart();//顯示tutorial
        scene2event7.SetActive(false);

        // The page count must be read before Feithbar is deactivated below. Reset is hidden only
        // when more than one page is open; otherwise it keeps its current state.
        if (Feithbar.GetComponent<UIFeithBar>().GetCurrentPages() > 1)
        {
            Reset.SetActive(false);
        }

        Feithbar.SetActive(false);
        Mute.SetActive(false);
        Exit.SetActive(false);
    }

    void Scene2Event8()
    {
        PauseFunction.GetComponent<BoxCollider>().enabled = false;
        PauseEvent.SetActive(false);
    }

    /////////////*SCENE4*/////////////
    void Scene3Event1()
    {
        NextScene(4);
        PlayerPrefs.SetInt("Level4", 3);

        Analytic.SendAnalytic("Pass4-3");
        CS.Save();
    }

    void Scene4Event1()
    {
        Scene4_PatrolGuard.StopRun();
        NextScene(5);
        TransferLayer(2);

        // Stage 4 makes a later load resume in Level4_LevelSelector's case 4.
        PlayerPrefs.SetInt("Level4", 4);

        Analytic.SendAnalytic("Pass4-4");
        CS.Save();
    }

    /////////////*SCENE5*/////////////
    void Scene4Event2()
    {
        // No stage is saved here, so progress stays at 4 until Scene5Event1 writes 5. The
        // selector's case 5 calls the same StartCinematic and TreeScene for a resumed run.
        Scene5_PatrolGuard.StopRun();
        CameraAnimation.StartCinematic();
        CameraAnimation.TreeScene();
        Scene5Theif.B_Start = true;
        NextScene(6);
    }

    void Scene4Event3()
    {
        Scene5_PatrolGuard.StartAI(1f);
    }

    void Scene5Event1()
    {
        NextScene(7);
        PlayerPrefs.SetInt("Level4", 5);

        Analytic.SendAnalytic("Pass4-5");
        CS.Save();
    }

    void Scene5Event2()
    {
        Player.GetComponent<UriMovement>().PauseMovement();

        Player.GetComponent<UriMovement>().UnPauseMovement(3f, 2);
        achievement.EndAchivement("7");
    }

    void Scene5Event3()
    {
        AM.FadeOutMusic();
    }

    void Scene6Event2()
    {
        AM.FadeInCinematicAudio();
    }

    void Scene6Event1()
    {
        // Only an analytic is sent for this stage. No "Level4" value above 5 is ever stored, so a
        // reload resumes at stage 5 at most.
        Analytic.SendAnalytic("Pass4-6");
        scene6event1.SetActive(false);
        Player.GetComponent<UriMovement>().PauseMovement();
        Player.GetComponentInChildren<Animator>().SetBool("Level4Cinematic", true);
        Player.GetComponentInChildren<Animator>().SetTrigger("Level4Cinematic4");
    }
}
