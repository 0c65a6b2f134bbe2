/*
 * Keeps level 4 checkpoint state. Each CheckPointN places the player and advances the step or
 * scene. It then swaps which SceneN handlers are attached to FadeFilter.ResetEvent and
 * ResetEventEarly, so a reset restores only the current section's objects. Every checkpoint
 * removes the previous checkpoint's handlers before adding its own, which relies on the
 * checkpoints arriving in order from 1 to 5. LoadLevel and LoadLevelSelector detach the remaining
 * handlers and then load scene 1 after 0.3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level4_CheckpointManager : CheckpointManager {

	public Level4_Theif theif;
	public Animator BrokenBridge;
	public AchievementBaseclass achievement;
	public GameObject VirtualWall2;
	public Level4_DoorRing DoorRing;
	public Level4_NaughtBoy2 NaughtBoy2;
	public Level4_NaughtBoy1 NaughtBoy1;
	public Level4_Spider Spider;
	public UIPause Puase;
	public Level4_EventManager EventManager;
	public GameObject VirtualWall;
	public Level4_CablecarRing CablecarRing;
	public DoorIn Door;
	public Level4_CableCar CableCar;
	public Level4_CablecarOperator CableCarOperator;
	public Level4_NewPatrolGuard PatrolGuard4;
	public GameObject Book;
	public Level4_NewPatrolGuard PatrolGuard5;
	public Level4_PatrolGuard PatrolGuard6;
	public GameObject Book2;
	public Level4_DogDoor DogDoor;
	public Level4_CameraAnimation CamerAnimation;
	public Level4_WatchGuardTower WatchGuardTower;
	public Level4_TutorialObject TutorialObject;
	public GameObject VirtualWall4;

	int CurrenUnlockedLevel;

	void CheckPoint1()
	{
		achievement.StartAchievement ();
		SetCharacterPosition ();
		SetStep (1);
		FadeFilter.ResetEvent += Scene1;
	}
	void Scene1()
	{
		BrokenBridge.SetBool ("Start", false);
		theif.Reset ();
	}
	void CheckPoint2()
	{
		VirtualWall2.SetActive (true);
		FadeFilter.ResetEvent -= Scene1;
		FadeFilter.ResetEvent += Scene2;
		FadeFilter.ResetEventEarly += Scene2Early;
		Player.PauseMovement ();
		Player.ChangeType (1);
		SetCharacterPosition ();
		SetStep (2);
		// The hint pan starts 2 seconds after this checkpoint, and the UI fades in 10 seconds
		// after that, 12 seconds in all.
		StartCoroutine (StartHint1()); 
	}
	IEnumerator StartHint1()
	{
		yield return new WaitForSeconds (2f);
		CamerAnimation.Level4_Hint ();
		yield return new WaitForSeconds (10f);
		UICont.UIFadeIn (true, 1);
	}
	void Scene2()
	{
		TutorialObject.reset ();
		DoorRing.Reset ();
		NaughtBoy2.Reset ();
		NaughtBoy1.Reset ();
		// The spider hides itself when its unlock finishes, so it is reactivated before its Reset
		// runs.
		Spider.gameObject.SetActive (true);
		Spider.Reset ();
		WatchGuardTower.Reset ();
		Puase.B_Dragable = false;
		EventManager.Scene2Reset ();
	}
	void Scene2Early()
	{
		// Runs ahead of Scene2: it marks the spider as resetting and cancels its tweens, and the
		// spider's Reset later clears that mark.
		Spider.ResetEarly ();
	}
	void CheckPoint3()
	{
		StartNewScene (3, 1);
		FadeFilter.ResetEvent -= Scene2;
		FadeFilter.ResetEventEarly -= Scene2Early;
		FadeFilter.ResetEvent += Scene3;
		VirtualWall.SetActive (true);
	}
	void Scene3()
	{
		Door.Reset ();
		CablecarRing.Reset ();
		CableCarOperator.Reset ();
		CableCar.Reset ();
	}
	void CheckPoint4()
	{
		VirtualWall4.SetActive (true);
		FadeFilter.ResetEvent -= Scene3;
		FadeFilter.ResetEvent += Scene4;
		FadeFilter.ResetEventEarly += Scene4Early;
		StartNewScene (4, 1);
		PatrolGuard4.StartAI ();

	}
	void Scene4()
	{
		PatrolGuard4.Reset ();
		Book.SetActive (true);
		Book.GetComponent<BookCharge> ().Reset ();
	}
	void Scene4Early()
	{
		PatrolGuard4.EarlyReset ();
		Book.GetComponent<BookCharge> ().EarlyReset ();
	}
	void CheckPoint5()
	{
		FadeFilter.ResetEvent -= Scene4;
		FadeFilter.ResetEventEarly -= Scene4Early;
		FadeFilter.ResetEvent += Scene5;
		FadeFilter.ResetEventEarly += Scene5EarlyReset;
		StartNewScene (5, 1);

	}

	void Scene5EarlyReset()
	{
		PatrolGuard6.EarlyReset ();
		Book2.GetComponent<BookCharge> ().EarlyReset ();
	}
	void Scene5()
	{
		PatrolGuard5.Reset ();
		// PatrolGuard6 and Book2 reset 0.2 seconds later, while PatrolGuard5 and DogDoor reset at
		// once.
		StartCoroutine (DelayResetScene5 ());

		DogDoor.Reset ();
	}

	IEnumerator DelayResetScene5()
	{
		yield return new WaitForSeconds (.2f);
		PatrolGuard6.Reset();
		Book2.SetActive (true);
		Book2.GetComponent<BookCharge>().Reset();
	}

	public override void LoadLevel()
	{
		// Reads OldUnlockedLevel but writes UnlockedLevel. A stored 2, or a missing key read as 0,
		// raises UnlockedLevel to 4; a stored 5 leaves it untouched.
		CurrenUnlockedLevel = PlayerPrefs.GetInt ("OldUnlockedLevel");
		if (CurrenUnlockedLevel < 4) {
			PlayerPrefs.SetInt ("UnlockedLevel", 4);
		}
		FadeFilter.ResetEvent -= Scene5;
		FadeFilter.ResetEventEarly -= Scene5EarlyReset;
		// Only the scene load waits 0.3 seconds; base.LoadLevel runs immediately.
		StartCoroutine (LoadLevelDelay (1));
		base.LoadLevel ();
	}
	public void LoadLevelSelector()
	{
		// Removes every handler any checkpoint may have added; removing a handler that was never
		// added has no effect.
		FadeFilter.ResetEventEarly -= Scene4Early;
		FadeFilter.ResetEventEarly -= Scene5EarlyReset;
		FadeFilter.ResetEventEarly -= Scene2Early;
		FadeFilter.ResetEvent -= Scene5;
		FadeFilter.ResetEvent -= Scene4;
		FadeFilter.ResetEvent -= Scene3;
		FadeFilter.ResetEvent -= Scene2;
		FadeFilter.ResetEvent -= Scene1;
		StartCoroutine (LoadLevelDelay (1));
		base.LoadLevel ();
	}
	IEnumerator LoadLevelDelay(int scenenumber)
	{
		yield return new WaitForSeconds(.3f);
		SceneManager.LoadScene (scenenumber);

	}
}
