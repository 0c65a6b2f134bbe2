/*
 * Sets up each section of the level as the player reaches its checkpoint. Each CheckPoint method
 * positions the character, records the step and swaps its section's restore method into
 * FadeFilter's reset events, taking the previous one out. A fade-triggered reset therefore
 * rebuilds only the active section. The load methods unsubscribe handlers, then load scene index 1
 * after a 0.3 s delay.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level3_CheckpointManager : CheckpointManager {
    
    public GameObject Wall;
    public GameObject Event;
    public GameObject Event2;
    public BookCharge Book;
    public Level3_Bird Bird;
    public UIMute Mute;
    public Level3_CameraAnimation CameraAnimation;
    public Level3_TutorialObject Tutorialobject;
    public Level3_ShoutingGuy ShoutingGuy;
    public GameObject VirtualWall;

    public Level3_Guard Guard;
    public Level3_SnakeGuy SnakeGuy;

    public GameObject Door;
    public GameObject DoorModel;

    // Use this for initialization
    protected override void Start () {
        base.Start();
		
	}

    void CheckPoint1()
    {
       SetCharacterPosition();
       FadeFilter.ResetEvent += new FadeFilter.DReset(Scene1);

    }

    void Scene1()
    {

    }

    void CheckPoint2() {
        Wall.SetActive(true);
        Player.PauseMovement();

        SetCharacterPosition();
        SetStep(2);

        StartCoroutine(StartHint1());

        // Removing a freshly built delegate works because C# delegates compare equal by target and
        // method. Removing one that is not subscribed does nothing.
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene1);
        FadeFilter.ResetEvent += new FadeFilter.DReset(Scene2);
        FadeFilter.ResetEventEarly += new FadeFilter.DResetEarly(Scene2Early);
    }

    /// <summary>
    /// Waits 2 s and plays the camera's first hint, then fades the UI in 10 s later, matching the
    /// hint's own 10 s end timer.
    /// </summary>
    IEnumerator StartHint1()
    {
        yield return new WaitForSeconds(2f);
        CameraAnimation.Level3_Hint1();
        yield return new WaitForSeconds(10f);
        UICont.UIFadeIn(true);
    }

    /// <summary>
    /// Restores the second section: the tutorial UI is shown again, the first event object is
    /// active and the second inactive, book and bird are reset and reactivated, and the mute
    /// control turns white and not draggable.
    /// </summary>
    void Scene2()
    {
        Tutorialobject.reset();
        Event2.SetActive(false);
        Event.SetActive(true);
        Book.Reset();
        Book.gameObject.SetActive(true);
        Bird.Reset();
        Bird.gameObject.SetActive(true);

        Mute.ChangeColorWhite();
        Mute.B_Dragable = false;
    }

    void Scene2Early() {
        Book.EarlyReset();
    }

    void CheckPoint3()
    {
        VirtualWall.SetActive(true);
        Player.PauseMovement();

        SetCharacterPosition();
        SetStep(3);

        StartCoroutine(StartHint2());

        FadeFilter.ResetEvent += new FadeFilter.DReset(Scene3);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene2);
        FadeFilter.ResetEventEarly -= new FadeFilter.DResetEarly(Scene2Early);
    }

    IEnumerator StartHint2()
    {
        yield return new WaitForSeconds(2f);
        CameraAnimation.Level3_Hint2();
    }

    void Scene3()
    {
        ShoutingGuy.Reset();
    }

    void CheckPoint4() {
        StartNewScene(4);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene3);
        FadeFilter.ResetEvent += new FadeFilter.DReset(Scene4);
    }

    void Scene4()
    {
        Guard.Reset();
        SnakeGuy.Reset();

        Door.GetComponent<DoorIn>().Reset();
        DoorModel.transform.eulerAngles = new Vector3(-90, 0, 50);
    }

    public override void LoadLevel()
    {
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene4);

        StartCoroutine(LoadLevelDelay(1));
        base.LoadLevel();
    }

    /// <summary>
    /// Clears every handler this class may have added, the early one included, before loading scene
    /// 1.
    /// </summary>
    public void LoadLevelSelector()
    {
        FadeFilter.ResetEventEarly -= new FadeFilter.DResetEarly(Scene2Early);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene4);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene3);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene2);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene1);
        StartCoroutine(LoadLevelDelay(1));
        base.LoadLevel();
    }

    IEnumerator LoadLevelDelay(int scenenumber)
    {
        yield return new WaitForSeconds(0.3f);
        SceneManager.LoadScene(scenenumber);
    }
}
