/*
 * Restores the level to its latest checkpoint. Each CheckPoint method records the player's
 * position and step, then moves the FadeFilter reset subscription from the previous scene's
 * handler to its own. When FadeFilter raises ResetEvent, or ResetEventEarly for scenes 3 and 6,
 * the subscribed SceneN method puts that section's doors, pillars, platforms and the golem back to
 * their start state. Checkpoints need to be reached in order, because each one unsubscribes only
 * its direct predecessor. The exit methods remove every handler before another scene is loaded.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level7_CheckPointManager : CheckpointManager
{
    #region Enviroment Components
    [Header("Enviroment Components")]
    public Level7_Golem Golem;
    public Level7_NewDoor FinalDoor_3, FinalDoor_4, FinalDoor_5, FinalDoor_6, FinalDoor_7;
    public Level7_DoorExit ExitDoor;
    public Level7_DoorMute MuteDoor;
    public Level7_DoorPause PauseDoor;
    public GameObject scene1event1, scene1event2, scene1event3, scene1event4;
    public GameObject Scene1_Door1;
    public AchievementBaseclass Ach;
    #endregion


    #region Scene 1

    public Level7_FallingBalcony Balcony;

    #endregion

    #region Scene 4
    public Level7_Door Door1, Door2;
    public Level7_DoorButton Scene4DoorButton;
    #endregion
    #region Scene5
    public Level7_Pillar Pillar_1, Pillar_2, Pillar_3, Pillar_4;
    public Level7_PillarPlatform PillarPlatform_1, PillarPlatform_2;
    #endregion
    #region Scene6
    public Level7_RotatePlatform RotatePlatform1, RotatePlatform2, RotatePlatform3, RotatePlatform4;

    #endregion
    #region Scene7
    public Level7_Mechanics Mechanics;
    public Level7_FloatingPlatform FloatingPlatform1, FloatingPlatform2;
    #endregion
    #region Scene8
    public Level7_8_Pillar Pillar1, Pillar2, Pillar3, Pillar4;
    public Level7_PillarDetaction PillarDetaction1, PillarDetaction2, PillarDetaction3, PillarDetaction4;
    public GameObject VirtualWall8;
    #endregion

    #region Scene 1
    /// <summary>
    /// The entry checkpoint does not pause the player, unlike the later ones; instead it restarts
    /// achievement tracking and fades the UI in. It records step 1. From CheckPoint3 on, the step
    /// is one less than the checkpoint number, so CheckPoint5 sets step 4.
    /// </summary>
    private void CheckPoint1()
    {
        Ach.StartAchievementReset();
        SetCharacterPosition();
        SetStep(1);
        UICont.UIFadeIn(true);
        // Removing the handler later with a new delegate works because delegates compare equal
        // when target and method match. Each += adds another entry, and each -= removes only one.
        FadeFilter.ResetEvent += new FadeFilter.DReset(Scene1);
        
    }


    private void Scene1()
    {
        // Cancels any running tween on the door before placing it, so an unfinished move cannot
        // carry it away from the reset position.
        LeanTween.cancel(Scene1_Door1);
        Scene1_Door1.transform.localPosition = new Vector3(10, -3.8f, 6.5f);
        // Reactivating the trigger objects lets their events fire again. This happens 0.5 s after
        // the door and the exit, mute and pause doors are reset.
        StartCoroutine(DelayReset());
        ExitDoor.Reset();
        MuteDoor.Reset();
        PauseDoor.Reset();
    }

    IEnumerator DelayReset() {
        yield return new WaitForSeconds(0.5f);
        scene1event1.SetActive(true);
        scene1event2.SetActive(true);
        scene1event3.SetActive(true);
        scene1event4.SetActive(true);
    }
    #endregion
    #region Scene 3
    private void CheckPoint3()
    {
        Player.PauseMovement();
        SetCharacterPosition();
        SetStep(2);
        // Every later checkpoint uses the same swap: it drops the previous scene's handler and
        // adds its own.
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene1);
        FadeFilter.ResetEvent += new FadeFilter.DReset(Scene3);
        // The balcony also needs EarlyReset on the separate early event; CheckPoint4 removes this
        // handler again.
        FadeFilter.ResetEventEarly += new FadeFilter.DResetEarly(Scene3Early);
    }

    private void Scene3()
    {
        FinalDoor_3.Reset();
        Golem.Reset();
        Balcony.Reset();
    }

    void Scene3Early() {
        Balcony.EarlyReset();
    }
    #endregion
    #region Scene 4
    private void CheckPoint4()
    {
        Player.PauseMovement();
        SetCharacterPosition();
        SetStep(3);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene3);
        FadeFilter.ResetEvent += new FadeFilter.DReset(Scene4);
        FadeFilter.ResetEventEarly -= new FadeFilter.DResetEarly(Scene3Early);
        
    }

    private void Scene4()
    {
        Door1.Reset();
        Door2.Reset();
        FinalDoor_4.Reset();
        Golem.Reset();
        Scene4DoorButton.Reset();
    }
	#endregion
	#region Scene 5
	private void CheckPoint5()
    {
        Player.PauseMovement();
        SetCharacterPosition();
        SetStep(4);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene4);
        FadeFilter.ResetEvent += new FadeFilter.DReset(Scene5);
        
    }

    private void Scene5()
    {
        FinalDoor_5.Reset();
        Pillar_1.Reset();
        Pillar_2.Reset();
        Pillar_3.Reset();
        Pillar_4.Reset();
        PillarPlatform_1.Reset();
        PillarPlatform_2.Reset();
        Golem.Reset();
    }
    #endregion
    #region Scene 6
    private void CheckPoint6()
    {
        Player.PauseMovement();
        SetCharacterPosition();
        SetStep(5);
        // The rotating platforms get an early reset too, and CheckPoint7 removes this handler
        // again.
        FadeFilter.ResetEventEarly += new FadeFilter.DResetEarly(Scene6Early);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene5);
        FadeFilter.ResetEvent += new FadeFilter.DReset(Scene6); 
        
    }

    private void Scene6Early()
    {
        RotatePlatform1.EarlyReset();
        RotatePlatform2.EarlyReset();
        RotatePlatform3.EarlyReset();
        RotatePlatform4.EarlyReset();
    }

    private void Scene6()
    {
        RotatePlatform1.Reset();
        RotatePlatform2.Reset();
        RotatePlatform3.Reset();
        RotatePlatform4.Reset();
        FinalDoor_6.Reset();
        Golem.Reset();
    }
    #endregion
    #region Scene 7
    private void CheckPoint7()
    {
        Player.PauseMovement();
        SetCharacterPosition();
        SetStep(6);
        StartCoroutine(DelayActive());
        FadeFilter.ResetEventEarly -= new FadeFilter.DResetEarly(Scene6Early);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene6);
        FadeFilter.ResetEvent += new FadeFilter.DReset(Scene7);
        
    }

    IEnumerator DelayActive() {
        yield return new WaitForSeconds(1f);
    }

    private void Scene7()
    {
        FinalDoor_7.Reset();
        Mechanics.Reset();
        Golem.Reset();
    }
    #endregion
    #region Scene 8
    private void CheckPoint8()
    {
        Player.PauseMovement();
        SetCharacterPosition();
        SetStep(7);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene7);
        FadeFilter.ResetEvent += new FadeFilter.DReset(Scene8);
    }

    private void Scene8()
    {
        // Re-enables the wall before the detectors, pillars, platforms and golem are reset.
        VirtualWall8.SetActive(true);
        PillarDetaction1.Reset();
        PillarDetaction2.Reset();
        PillarDetaction3.Reset();
        PillarDetaction4.Reset();
        Pillar1.Reset();
        Pillar2.Reset();
        Pillar3.Reset();
        Pillar4.Reset();
        FloatingPlatform1.Reset();
        FloatingPlatform2.Reset();
        Golem.Reset();
    }
	#endregion

	/// <summary>
	/// The scene load is requested before base.LoadLevel. SceneManager.LoadScene takes effect at
	/// the end of the frame, so base.LoadLevel still runs in this scene. The checkpoint handlers
	/// are removed as in the other overload.
	/// </summary>
	public void LoadLevel(int scenenumber)
    {
        RemoveAllFunction();
        SceneManager.LoadScene(scenenumber);
        base.LoadLevel();
    }

    /// <summary>
    /// Loads the scene after 0.3 s. StartCoroutine returns at the first yield, so the caller's
    /// base.LoadLevel runs before the load.
    /// </summary>
    IEnumerator LoadLevelDelay(int scenenumber) {
        yield return new WaitForSeconds(0.3f);
        SceneManager.LoadScene(scenenumber);
    }

    public override void LoadLevel() {
        // PlayerPrefs.GetInt returns 0 when the key is missing, so a first run counts as below 6.
        int OldUnlock = PlayerPrefs.GetInt("OldUnlockedLevel");




        // Raises UnlockedLevel only when OldUnlockedLevel is below 6. An old value of 3 writes 6,
        // while a value of 6 or more leaves UnlockedLevel as it is.
        if (OldUnlock < 6) {
            PlayerPrefs.SetInt("UnlockedLevel", 6);
        }

        RemoveAllFunction();
        StartCoroutine(LoadLevelDelay(1));
        base.LoadLevel();
    }
	public void LoadLevelSelector()
	{
        // Removes the same handlers as RemoveAllFunction, then goes to scene 1 after the delay.
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene1);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene3);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene4);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene5);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene6);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene7);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene8);
        FadeFilter.ResetEventEarly -= new FadeFilter.DResetEarly(Scene3Early);
        FadeFilter.ResetEventEarly -= new FadeFilter.DResetEarly(Scene6Early);
        StartCoroutine(LoadLevelDelay(1));
        base.LoadLevel();
		
	}

	/// <summary>
	/// Unsubscribes every SceneN handler and both early handlers. Removing a handler that is not
	/// subscribed leaves the event unchanged, so this can be called at any step.
	/// </summary>
	public void RemoveAllFunction()
	{
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene1);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene3);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene4);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene5);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene6);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene7);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene8);
        FadeFilter.ResetEventEarly -= new FadeFilter.DResetEarly(Scene3Early);
        FadeFilter.ResetEventEarly -= new FadeFilter.DResetEarly(Scene6Early);
    }
}
