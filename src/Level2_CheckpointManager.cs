/*
 * Tracks which of the level's three guard sections is live by moving handlers on FadeFilter's
 * static reset events. Each checkpoint unsubscribes the previous section's handlers and subscribes
 * its own, so a reset only touches that section's guards. The early event runs EarlyReset and the
 * main event runs Reset. Leaving the level removes the handlers first, then loads build index 1
 * after three seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level2_CheckpointManager : CheckpointManager {
    public Level4_PatrolGuard Guard1;
    public Level4_PatrolGuard Guard2;
    public Level4_PatrolGuard Guard6;

    public Level4_PatrolGuard Guard3;
    public Level4_PatrolGuard Guard4;
    public Level2_Guard Guard5;

    public Level4_PatrolGuard Guard7;
    public Level2_Guard Guard8;
    public Level2_Guard Guard9;

    public AchievementBaseclass Achivement;

    protected override void Start ()
    {
		base.Start();
    }

    void CheckPoint1(){
        // Achievement tracking starts at the first checkpoint, and progress step 1 is stored under
        // "Level2" for Level2_LevelController to read on reload.
        Achivement.StartAchievement();
        StartNewScene(1,1);
        PlayerPrefs.SetInt("Level2",1);
        FadeFilter.ResetEvent+=new FadeFilter.DReset(Scene1);
        FadeFilter.ResetEventEarly += new FadeFilter.DResetEarly(Scene1Early);
    }

    void Scene1(){
        Guard1.Reset();
        Guard2.Reset();
        Guard6.Reset();
    }

    void Scene1Early(){
        Guard1.EarlyReset();
        Guard2.EarlyReset();
        Guard6.EarlyReset();
    }

    void CheckPoint2(){
        StartNewScene(2,1);
        // Removing with a fresh delegate works because delegates compare equal by target and
        // method. Removing one that is not subscribed does nothing.
        FadeFilter.ResetEvent-=new FadeFilter.DReset(Scene1);
        FadeFilter.ResetEventEarly -= new FadeFilter.DResetEarly(Scene1Early);
        FadeFilter.ResetEvent+=new FadeFilter.DReset(Scene2);
        FadeFilter.ResetEventEarly += new FadeFilter.DResetEarly(Scene2Early);
    }

    void Scene2Early(){
        Guard3.EarlyReset();
        Guard4.EarlyReset();
        Guard5.EarlyReset();
    }

    void Scene2(){
        Guard3.Reset();
        Guard4.Reset();
        Guard5.Reset();    
    }

    void CheckPoint3(){
        StartNewScene(3,1);
        FadeFilter.ResetEvent-=new FadeFilter.DReset(Scene2);
        FadeFilter.ResetEvent+=new FadeFilter.DReset(Scene3);
        FadeFilter.ResetEventEarly -= new FadeFilter.DResetEarly(Scene2Early);
        FadeFilter.ResetEventEarly += new FadeFilter.DResetEarly(Scene3Early);
    }

    void Scene3(){
        Guard7.Reset();
        Guard8.Reset();
        Guard9.Reset();
    }

    void Scene3Early(){
        Guard8.EarlyReset();
        Guard9.EarlyReset();
    }

    public override void LoadLevel()
    {
        // Only the Scene3 handlers are removed here, since this path is reached from the last
        // section; LoadLevelSelector below covers the other sections.
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene3);
        FadeFilter.ResetEventEarly -= new FadeFilter.DResetEarly(Scene3Early);
        // The coroutine waits three seconds before loading, while base.LoadLevel runs at once in
        // this same call.
        StartCoroutine(LoadLevelDelay(1));
        base.LoadLevel();
    }

    /// <summary>
    /// Removes every scene's handlers because the player may leave from any checkpoint.
    /// </summary>
    public void LoadLevelSelector(){
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene3);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene2);
        FadeFilter.ResetEvent -= new FadeFilter.DReset(Scene1);
        FadeFilter.ResetEventEarly -= new FadeFilter.DResetEarly(Scene3Early);
        FadeFilter.ResetEventEarly -= new FadeFilter.DResetEarly(Scene2Early);
        FadeFilter.ResetEventEarly -= new FadeFilter.DResetEarly(Scene1Early);
        StartCoroutine(LoadLevelDelay(1));
        base.LoadLevel();
    }

    /// <summary>
    /// The parameter is a build index passed to SceneManager.LoadScene; both callers pass 1.
    /// </summary>
    IEnumerator LoadLevelDelay(int scenenumber){
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene(scenenumber);
    }
}
