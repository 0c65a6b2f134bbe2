/*
 * Holds the level's numbered event handlers. Each one drives the bridge, the audio, the camera,
 * the UI or the player animator. Event1 and Event4 deactivate their own trigger objects so they
 * fire once. CheckpointManager_Level1.Scene1 and its DelayReset coroutine switch those objects
 * back on after a reset.
 */
using UnityEngine;

public class EventManager_Level1 : EventManager {
    public Level1_Bridge Bridge;
    public GameObject event1;
    public Level1_AudioManager AM;
    public GameObject event4;

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Start();
    }

    void Event1()
    {
        Bridge.BridgeCollasp();
        event1.SetActive(false);
    }
    void Event2()
    {
        Camera.StartCinematic();
        AM.FadeoutLibrarySound();
        // SetLevel and MoveNextSceneHardcode are base-class calls; the -18.8 offset is passed
        // through unchanged.
        SetLevel(1);
        Camera.MoveNextSceneHardcode(-18.8f);
        UICont.UIFadeOut();

        Analytic.SendAnalytic("Pass1-4");
    }
    void Event3()
    {
        Player.GetComponent<UriMovement>().PauseMovement();
        PlayerAnimator.GetComponent<Animator>().SetTrigger("Cinematic2");
    }
    void Event4()
    {
        event4.SetActive(false);
        Player.GetComponent<UriMovement>().PauseMovement();
        PlayerAnimator.GetComponent<Animator>().SetTrigger("PickBook");
    }
    void Event6()
    {
        AM.PlayThemeSong();

        Analytic.SendAnalytic("Pass1-5");
    }
    
}
