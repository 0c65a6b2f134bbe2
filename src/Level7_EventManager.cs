/*
 * Handles the level's scripted trigger events: camera shakes and cinematics, door moves, player
 * pauses and animator flags. A progress event calls NextScene with the next section, stores the
 * section just finished under the Level7 key, sends a matching Pass6 analytic and saves through
 * CS. The other events pause or unpause the player's UriMovement and start Level7_CameraAnimation
 * moves.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Level7_EventManager : EventManager
{
    public Level7_CheckPointManager CheckPoint;

    

    #region Bridge
    public GameObject scene1event1, scene1event2, scene1event3, scene1event4;
    public GameObject Door1;
    public GameObject TourchGroup;
    public GameObject FalingBridge;
    public Level7_Golem Golem;
    public Level7_CameraAnimation CameraAnimation;
    public Level7_AudioManager AM;
    public GameObject Filter;
	public GameObject VirtualWall8, VirtualWallGolem;
	public AchievementBaseclass ach;


	void Scene1Event1()
    {
        AM.PlaySoundEffect(0);
        Camera.Shake();
        // Deactivating the trigger makes this event fire once, until something reactivates the
        // trigger.
        scene1event1.SetActive(false);
        Player.GetComponent<UriMovement>().PauseMovement();
        // Raises the door to local y 4.8 over 4.5 s while the player is paused; onCompleteDoor
        // shakes the camera again and unpauses the player.
        LeanTween.moveLocalY(Door1, 4.8f, 4.5f).setOnComplete(onCompleteDoor);
    }
    void onCompleteDoor() {
        Camera.Shake();
        Player.GetComponent<UriMovement>().UnPauseMovement();
    }

    void Scene1Event2()
    {
        scene1event2.SetActive(false);
        Player.GetComponent<UriMovement>().PauseMovement();
    }

    void Scene1Event3()
    {
        scene1event3.SetActive(false);
        Player.GetComponent<UriMovement>().PauseMovement();
    }

    void Scene1Event4()
    {
        scene1event4.SetActive(false);
        Player.GetComponent<UriMovement>().PauseMovement();
    }

    void Scene1Event5()
    {
        Camera.StartCinematic();
        AM.FadeOutSandSound();
        // Example of the progress pattern: NextScene(2), Level7 set to 1 and analytic Pass6-1,
        // followed by the save.
        NextScene(2);
        PlayerPrefs.SetInt("Level7", 1);
        Analytic.SendAnalytic("Pass6-1");
        CS.Save();

    }
    void Scene2Event1()
    {
        UICont.UIFadeOut();
        Camera.StartCinematic();
        TourchGroup.GetComponent<Level7_EpicTorchGroup>().StartTorch();
    }

    void Scene2Event2()
    {
        // Starts the size 8 close-up, which holds until EndCinematic_1 is called on the camera
        // animation.
        CameraAnimation.StartCinematic_1a();
        Player.GetComponent<UriMovement>().PauseMovement();
        PlayerAnimator.SetBool("Level7Cinematic", true);
        PlayerAnimator.SetTrigger("LV7Cinematic1");
    }

    IEnumerator DelayCollapeBridge() {
        yield return new WaitForSeconds(0.5f);
        FalingBridge.GetComponent<Animator>().SetTrigger("Collape");
    }

    void Scene2Event3()
    {
        Player.GetComponent<UriMovement>().PauseMovement();
        PlayerAnimator.SetBool("Level7Cinematic", true);
        PlayerAnimator.SetTrigger("LV7Cinematic6");

    }

    void Scene2Event4()
    {
        Camera.EndCinematic();
        NextScene(3);
        PlayerPrefs.SetInt("Level7", 2);
        Analytic.SendAnalytic("Pass6-2");
        CS.Save();
    }

    void Scene2Event5() {
        AM.PlaySoundEffect(6);
    }

    void Scene3Event1()
    {
        NextScene(4);
        PlayerPrefs.SetInt("Level7", 3);
        Analytic.SendAnalytic("Pass6-3");
        CS.Save();
    }

    void Scene4Event1()
    {
        NextScene(5);
        PlayerPrefs.SetInt("Level7", 4);
        Analytic.SendAnalytic("Pass6-4");
        CS.Save();
    }

    void Scene4Event2() {
        Player.GetComponent<UriMovement>().UnPauseMovement();
    }

    void Scene5Event1()
    {
        NextScene(6);
        PlayerPrefs.SetInt("Level7", 5);
        Analytic.SendAnalytic("Pass6-5");
        CS.Save();
    }

    void Scene6Event1()
    {
        // Tints the filter to a new colour over 1 s as the next section begins.
        LeanTween.color(Filter, new Color32(172, 249, 108, 28), 1f);
        NextScene(7);
        PlayerPrefs.SetInt("Level7", 6);
        Analytic.SendAnalytic("Pass6-6");
        CS.Save();
    }

    void Scene7Event1()
    {
        LeanTween.color(Filter, new Color32(143, 249, 108, 28), 1f);
        NextScene(8);
        PlayerPrefs.SetInt("Level7", 7);
        Analytic.SendAnalytic("Pass6-7");
        CS.Save();
    }

    void Scene7Event2()
    {
        UICont.ResetLevel();
    }
    void Scene8Event1()
    {
		VirtualWallGolem.SetActive(false);

		Camera.StartCinematic();
        VirtualWall8.SetActive(false);
        Golem.WalkRightRemoveUI();
        NextScene(9);
        PlayerPrefs.SetInt("Level7", 8);
        Analytic.SendAnalytic("Pass6-8");
        CS.Save();
    }
    void Scene9Event1()
    {
		ach.EndAchievementReset("11");
		Player.GetComponent<UriMovement>().PauseMovementFreeze();

	}
    void Scene9Event2()
    {
        // Only a golem left of x 355 is moved. The move replaces the whole position, so y and z
        // also become -38 and 2.
        if (Golem.transform.position.x < 355) {
            Golem.transform.position = new Vector3(355,-38,2);
        }
        // Starts the final zoom-in, to size 7 or 9 depending on the screen shape.
        CameraAnimation.LastCinematic();
    }
    void PauseEvent()
    {
        Player.GetComponent<UriMovement>().PauseMovement();
    }
    #endregion
}
