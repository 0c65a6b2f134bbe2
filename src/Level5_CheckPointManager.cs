/*
 * Puts level 5 back to each checkpoint and handles leaving the level. Each CheckPointN places the
 * scene or step, then detaches the previous checkpoint's handler from FadeFilter's ResetEvent and
 * attaches its own; scenes 5 and 6 do the same on ResetEventEarly. When checkpoints run in order,
 * only the current scene's objects get reset. The load methods detach handlers, load a scene and
 * call the base LoadLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Level5_CheckPointManager : CheckpointManager
{
    public AchievementBaseclass Achievement;
    public GameObject VirtualWall;

    public GameObject scene2event3;

    public UIExit Exit;

    public Level5_ThugPetrol ThugPetrol1;
    public Level5_ThugPetrol ThugPetrol2;

    public DoorIn Scene3DoorIN;
    public DoorOut Scene3DoorOUt;
    public Level5_ThugStand ThugStand3;
    public Level5_ThugStand ThugStand4;

    public Level5_Lock Lock1;
    public Level5_Lock Lock2;

    public Level5_BrickActiveArea BrickArea;
    public Level5_SlaveMale SlaveMale;
    public Level5_Thug5_6 Thug;
    public Level5_Theif Theif;

    public Level5_Thug5_7_1 Thug2;
    public LEvel5_Thug5_7_2 Thug3;
    public Level5_Gate Gate;
    public GameObject scene7event2;

    public Level5_EventManager EM;

    public Level5_ThugStand Thug4;
    public Level5_ThugStand Thug5;
    public GameObject VirtualWall7;

    public GameObject VirtualWall8;
    public Level5_DrawBridge_5_9 drawbridge;
    public Levl5_WatchTower WatchTower;

    public GameObject scene9event2;   

    #region CheckPoint1 ~ 8

    void CheckPoint1()
    {
        // Unlike later checkpoints, this places the character through SetStep and
        // SetCharacterPosition rather than StartNewScene, and also calls
        // Achievement.StartAchievement.
        Achievement.StartAchievement();
        SetStep(1);
        SetCharacterPosition();
        FadeFilter.ResetEvent += scene1;
    }

    void scene1()
    {
        Exit.OnDragAnimation();
        Exit.TutorialStart();
    }

    void CheckPoint2()
    {
        Exit.InitialLayer = 1;
        Exit.CurrentLayer = 1;
        VirtualWall.SetActive(true);
        StartNewScene(2);
        FadeFilter.ResetEvent -= scene1;

        FadeFilter.ResetEvent += Scene2;
    }

    void Scene2()
    {
    }

    void CheckPoint3()
    {
        ThugPetrol1.ShowRotate();
        StartNewScene(3);
        FadeFilter.ResetEvent -= Scene2;

        FadeFilter.ResetEvent += Scene3;
    }

    void Scene3()
    {
        ThugPetrol1.Reset();
        ThugPetrol2.Reset();
        Scene3DoorIN.Reset();
    }

    void CheckPoint4()
    {
        StartNewScene(4);
        FadeFilter.ResetEvent -= Scene3;

        FadeFilter.ResetEvent += Scene4;
    }

    void Scene4()
    {
        ThugStand3.Reset();
        ThugStand4.Reset();
        Lock1.Reset();
        Lock2.Reset();
    }

    void CheckPoint5()
    {
        // Movement is paused around the reposition and handed back with UnPauseMovement(1f, 1).
        Player.PauseMovement();
        SetStep(5);
        SetCharacterPosition();
        Player.UnPauseMovement(1f, 1);

        FadeFilter.ResetEvent -= Scene4;

        FadeFilter.ResetEvent += Scene5;
        // Scenes 5 and 6 also attach an early handler, and the next checkpoint detaches it
        // together with the normal one.
        FadeFilter.ResetEventEarly += Scene5EarlyEvent;
    }

    void Scene5()
    {
        BrickArea.Reset();
        SlaveMale.Reset();
        Thug.Reset();
        Theif.Reset();
    }

    void Scene5EarlyEvent()
    {
        SlaveMale.ResetEarly();
        Thug.ResetEarly();
    }

    void CheckPoint6()
    {
        StartNewScene(6);
        FadeFilter.ResetEvent -= Scene5;
        FadeFilter.ResetEventEarly -= Scene5EarlyEvent;

        FadeFilter.ResetEvent += Scene6;
        FadeFilter.ResetEventEarly += Scene6EarlyEvent;
    }

    void Scene6()
    {
        EM.Reset();
        Thug2.Reset();
        Thug3.Reset();
        Gate.Reset();

        // Reactivates the object that Level5_EventManager.Scene7Event2 switches off, so it is
        // active again after a reset.
        scene7event2.SetActive(true);
    }

    void Scene6EarlyEvent()
    {
        Thug2.ResetEarly();
        Thug3.ResetEarly();
    }

    void CheckPoint7()
    {
        StartNewScene(7);
        VirtualWall7.SetActive(true);

        FadeFilter.ResetEventEarly -= Scene6EarlyEvent;
        FadeFilter.ResetEvent -= Scene6;

        FadeFilter.ResetEvent += Scene7;
    }

    void Scene7()
    {
        Thug4.Reset();
        Thug5.Reset();
    }

    void CheckPoint8()
    {
        StartNewScene(8);
        VirtualWall8.SetActive(true);

        FadeFilter.ResetEvent -= Scene7;

        FadeFilter.ResetEvent += Scene8;
    }

    void Scene8()
    {
        drawbridge.Reset();
        WatchTower.Reset();
        // scene9event2 comes back on 0.3 s after the bridge and tower reset;
        // Level5_EventManager.Scene9Event2 turns it off.
        StartCoroutine(DelayReset());        
    }

    IEnumerator DelayReset()
    {
        yield return new WaitForSeconds(0.3f);
        scene9event2.SetActive(true);      
    }

    #endregion

    public void LoadLevelSelector()
    {
        // Removing a handler that is not attached leaves the event unchanged, so this list works
        // from any checkpoint.
        FadeFilter.ResetEvent -= scene1;
        FadeFilter.ResetEvent -= Scene2;
        FadeFilter.ResetEvent -= Scene3;
        FadeFilter.ResetEvent -= Scene4;
        FadeFilter.ResetEvent -= Scene5;
        FadeFilter.ResetEvent -= Scene6;
        FadeFilter.ResetEvent -= Scene7;
        FadeFilter.ResetEvent -= Scene8;

        FadeFilter.ResetEventEarly -= Scene6EarlyEvent;
        FadeFilter.ResetEventEarly -= Scene5EarlyEvent;

        StartCoroutine(LoadLevelDelay(1));
        // This calls base.LoadLevel, not the override below, so no unlock is written.
        base.LoadLevel();
    } 

    public override void LoadLevel() 
    {
        // A missing key reads as 0. For example, OldUnlockedLevel 3 writes UnlockedLevel 5, while
        // 7 leaves it untouched.
        int Level = PlayerPrefs.GetInt("OldUnlockedLevel");       

        if (Level < 5)
        {
            PlayerPrefs.SetInt("UnlockedLevel", 5); 
        }

        // Only Scene8 is detached: it is the handler left after checkpoint 8, which is where
        // Level5_EventManager.Scene9Event1 calls this.
        FadeFilter.ResetEvent -= Scene8;

        // The scene change waits 0.3 s in LoadLevelDelay, while base.LoadLevel runs at once.
        StartCoroutine(LoadLevelDelay(1));
        base.LoadLevel(); 
    }

    /// <summary>
    /// Loads the given build index with no delay and without detaching any handlers.
    /// </summary>
    public void LoadLevel(int scenenumber)
    {
        SceneManager.LoadScene(scenenumber);
        base.LoadLevel();
    }

    IEnumerator LoadLevelDelay(int scenenumber)
    {
        yield return new WaitForSeconds(0.3f);
        SceneManager.LoadScene(scenenumber);
        
    }

}
