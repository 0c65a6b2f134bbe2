/*
 * Handles level 5's scene events. Scene-ending events move the camera on, store the passed scene
 * number under the "Level5" PlayerPrefs key, send a "Pass5-N" analytic and call CS.Save. Other
 * events pause Uri for levers and cutscenes, start thug AI or camera shots, and switch off their
 * own event object. The last event fades out into Level5_CheckPointManager.LoadLevel.
 */
using UnityEngine;
using System.Collections;

public class Level5_EventManager : EventManager {
	public Level5_CheckPointManager CheckPoint;

	public GameObject scene2event3;
    public Level5_ThugPetrol ThugPetrol1;
    public Level5_ThugPetrol ThugPetrol2;
    public Level5_CameraAnimation Lv5Camera;
    public Level5_Theif Theif;

    public GameObject scene5event2;

    public Level5_Thug5_7_1 Thug5_7;
	public Level5_Gate Gate5_7;
	public GameObject scene7event2;

	public Level5_AudioManager AM;

    public GameObject Thug1;

    public GameObject Thug2;

    public GameObject Thug3;

    public GameObject Thug4;

    public Levl5_WatchTower watchtower;
	public Level5_CheckPointManager CK;

    public GameObject scene9event2;

    public AchievementBaseclass achievement;

    #region Scene1

    void Scene1Event1()
    {
        NextScene(2);
        PlayerPrefs.SetInt("Level5",1);
        Analytic.SendAnalytic("Pass5-1");
        CS.Save();
    }
    #endregion

    #region Scene2
    void Scene2Event1()
	{
        UICont.ResetLevel();
	}
	void Scene2Event2()
	{
        NextScene(3);
		PlayerPrefs.SetInt ("Level5", 2);
        Analytic.SendAnalytic("Pass5-2");
        CS.Save();

    }

	void Scene2Event3()
	{
		scene2event3.SetActive (false);
		Player.GetComponent<UriMovement> ().PauseMovement ();
		PlayerAnimator.SetTrigger ("UseLever");
	}
    #endregion

    #region Scene3


    void Scene3Event1()
    {
        NextScene(4);
        PlayerPrefs.SetInt("Level5", 3);
        Analytic.SendAnalytic("Pass5-3");
        CS.Save();
    }

	void Scene3Event2() {
        ThugPetrol1.StartAI();
        ThugPetrol2.StartAI();
    }

    #endregion

    #region Scene4
	void Scene4Event1()
	{
		Camera.StartCinematic ();
		UICont.UIFadeOut ();
		UICont.RemoveAllPages ();
        // z scale goes to -1 for this cinematic; Scene5Event2 restores it to 1 and ends the
        // cinematic started here.
        Player.transform.localScale = new Vector3(1f, 1f, -1f);
        // This only sets a flag; the zoom-in runs over later frames in Lv5Camera's Update.
        Lv5Camera.EpicSceneZoomIn ();
		Camera.MoveNextSceneHardcode (204f,4f);
		UICont.RemoveAllPages ();
		PlayerPrefs.SetInt ("Level5", 4);
        Analytic.SendAnalytic("Pass5-4");
        CS.Save();

    }

    #endregion

    #region Scene5
	void Scene5Event1()
	{
        Player.GetComponent<UriMovement> ().PauseMovement ();
        PlayerAnimator.SetTrigger ("LV5Cinemtaic2");
        PlayerAnimator.SetBool ("Level5Cinematic", true);
        
    }

    void Scene5Event2()
    {        
        Camera.EndCinematic();
        Player.transform.localScale = new Vector3(1f, 1f, 1f);
        Camera.MoveNextSceneHardcode(264f);
        PlayerPrefs.SetInt("Level5", 5);
        Analytic.SendAnalytic("Pass5-5");
        CS.Save();

    }
    #endregion
 
    #region Scene6
	public void Scene6Event1()
	{
		Camera.MoveNextSceneHardcode (311f);
		UICont.UIFadeOut ();
		UICont.RemoveAllPages ();
		PlayerPrefs.SetInt ("Level5", 6);
        Analytic.SendAnalytic("Pass5-6");
        CS.Save();

    }

	void Scene6Event2()
	{
		scene5event2.SetActive (false);

		Lv5Camera.PointOnGuard ();
		Theif.StartAnimation ();
		// Of the camera's moves, only the return-to-normal step after PointToGuard calls
		// Uri.UnPauseMovement.
		Player.GetComponent<UriMovement> ().PauseMovement ();
    }
	#endregion

	#region Scene7     

	void Scene7Event1()
	{
		Camera.MoveNextSceneHardcode (360f);
		UICont.UIFadeOut ();
		UICont.RemoveAllPages ();
		PlayerPrefs.SetInt ("Level5", 7);
        Analytic.SendAnalytic("Pass5-7");
        CS.Save();
    }

	void Scene7Event2()
	{
        scene7event2.SetActive(false);
        Player.GetComponent<UriMovement> ().PauseMovement ();
        PlayerAnimator.SetTrigger ("UseLever");
        // Uri is paused for the lever animation and given back with 1.5, and the gate opens in the
        // same frame.
        Player.GetComponent<UriMovement> ().UnPauseMovement (1.5f);
		Gate5_7.OpenDoor ();

    }
	void Scene7Event3()
	{
		// The sound and the 0.6 s wait happen only while the thug's AI has not started.
		if (!Thug5_7.b_StartAI) {
			AM.PlaySoundEffect (6);
			StartCoroutine (DelayStartAI ());
		}
	}
	IEnumerator DelayStartAI()
	{
		yield return new WaitForSeconds (.6f);
		Thug5_7.StartAI ();
	}
	public void Reset() {
		// This also cancels a pending DelayStartAI; Level5_CheckPointManager calls it from its
		// scene 6 reset handler.
		StopAllCoroutines ();
	}

    #endregion

    #region Scene8
   	
	void Scene8Event1()
	{
		Camera.MoveNextSceneHardcode (408f);
		UICont.UIFadeOut ();
		UICont.RemoveAllPages ();
		PlayerPrefs.SetInt ("Level5", 8);
        Analytic.SendAnalytic("Pass5-8");
        CS.Save();

    }

    #endregion

    #region Scene9
	void Scene9Event1()
	{
		UICont.UIFadeOut ();
		Camera.MoveNextSceneHardcode (455f);
		Player.GetComponent<UriMovement> ().Run ();
		// Unlike the earlier scene ends, this writes CurrentUnlockLevel instead of Level5 and
		// skips CS.Save. The filter fade ends in CheckPoint.LoadLevel, which updates UnlockedLevel
		// and loads build index 1.
		PlayerPrefs.SetInt ("CurrentUnlockLevel", 5);
		UICont.FilterFadeIn (() => CheckPoint.LoadLevel(), 8f);
		AM.FadeOutBGMusic (.1f);
        achievement.EndAchivement("9");
        Analytic.SendAnalytic("Pass5-9");
    } 
	void Scene9Event2()
	{
		scene9event2.SetActive (false);
		watchtower.Play ();
	}
	#endregion

}
