/*
 * Receives SendMessage calls named after each trigger object and runs that scene's setup. Most
 * events enable a blocking wall, fade the UI in, save the golem's reset point with SetPosition and
 * halt it with Stop. Scenes 4 and 8 subscribe objects to the golem's pause and unpause events, and
 * scenes 5 and GolemRemoeveAllFunction unsubscribe them. A repeated += adds a second copy that one
 * -= removes only once.
 */
using UnityEngine;
using System.Collections;

public class Level7_GolemEventManager : MonoBehaviour {
	public Level7_Golem Golem;
	public Level7_GolemAnimation GolemAnimation;
	public Level7_FallingBalcony FallingBalcony;
	public Animator GolemAnimator;
	public UIController UIcont;
	public GameObject VirtualWall3;
	public GameObject VirtualWall4;
	public GameObject VirtualWall5;
	public GameObject VirtualWall6;
	public GameObject VirtualWall7;
	public GameObject VirtualWall8;
	public GameObject VirtualWall9;
	public GameObject VirtualWall10;
	public Level7_Escalator Escalator;
	public Level7_CameraAnimation Camera;

	public GameObject scene3event1;

	public Level7_NewButton Scene4DoorButton;
	public Level7_DoorButton Scene4Button;	

	public Level7_PillarDetaction PillarDetaction1;
	public Level7_PillarDetaction PillarDetaction2;
	public Level7_PillarDetaction PillarDetaction3;
	public Level7_PillarDetaction PillarDetaction4;

	public Level7_FloatingPlatform FloatingPlatform1;
	public Level7_FloatingPlatform FloatingPlatform2;

	/// <summary>
	/// Removing a handler that isn't subscribed leaves the event unchanged, so this can run at any
	/// point.
	/// </summary>
	public void GolemRemoeveAllFunction()
	{
		GolemAnimation.MuteFunction -= FallingBalcony.ObjectCollape;

		Golem.PauseFunction -= PillarDetaction1.Pause;
		Golem.PauseFunction -= PillarDetaction2.Pause;
		Golem.PauseFunction -= PillarDetaction3.Pause;
		Golem.PauseFunction -= PillarDetaction4.Pause;
		Golem.PauseFunction -= FloatingPlatform1.Pause;
		Golem.PauseFunction -= FloatingPlatform2.Pause;

		Golem.UnpauseFunction -= PillarDetaction1.Unpause;
		Golem.UnpauseFunction -= PillarDetaction2.Unpause;
		Golem.UnpauseFunction -= PillarDetaction3.Unpause;
		Golem.UnpauseFunction -= PillarDetaction4.Unpause;
		Golem.UnpauseFunction -= FloatingPlatform1.Unpause;
		Golem.UnpauseFunction -= FloatingPlatform2.Unpause;
	}

	void Scene3Event1()
	{
		// Hides the trigger object itself so this event can't fire again.
		scene3event1.SetActive(false);
		VirtualWall3.SetActive(true);
		Golem.SetPosition();
		Golem.Stop();
		GolemAnimator.SetTrigger("Tutorial");
		Camera.Tutorial();
		// Subscribed for scene 3 only; Scene4Event1 removes it.
		GolemAnimation.MuteFunction += FallingBalcony.ObjectCollape;
	}

	void Scene4Event1()
	{
		VirtualWall4.SetActive(true);
		GolemAnimation.MuteFunction -= FallingBalcony.ObjectCollape;
		Golem.PauseFunction += Scene4DoorButton.Pause;
		Golem.UnpauseFunction += Scene4DoorButton.Unpause;
		Golem.PauseFunction += Scene4Button.Pause;
		Golem.UnpauseFunction += Scene4Button.Unpause;
		UIcont.UIFadeIn(true);
		Golem.SetPosition();
		Golem.Stop();
	}

	void Scene5Event1()
	{
		Golem.PauseFunction -= Scene4DoorButton.Pause;
		Golem.UnpauseFunction -= Scene4DoorButton.Unpause;
		Golem.PauseFunction -= Scene4Button.Pause;
		Golem.UnpauseFunction -= Scene4Button.Unpause;
		VirtualWall5.SetActive(true);
		UIcont.UIFadeIn(true);
		Golem.SetPosition();
		Golem.Stop();
	}

	void Scene6Event1()
	{
		VirtualWall6.SetActive(true);
		UIcont.UIFadeIn(true);
		Golem.SetPosition();
		Golem.Stop();
	}

	void Scene7Event1()
	{
		VirtualWall7.SetActive(true);
		UIcont.UIFadeIn(true);
		Golem.SetPosition();
		Golem.Stop();
		// From here the golem's triggers run Mechanics patterns instead of turning.
		Golem.SlotModeOn();
	}

	void Scene8Event1()
	{
		VirtualWall8.SetActive(true);
		VirtualWall10.SetActive(true);
		UIcont.UIFadeIn(true);
		Golem.SetPosition();
		Golem.Stop();
		Golem.PauseFunction += PillarDetaction1.Pause;
		Golem.PauseFunction += PillarDetaction2.Pause;
		Golem.PauseFunction += PillarDetaction3.Pause;
		Golem.PauseFunction += PillarDetaction4.Pause;
		Golem.PauseFunction += FloatingPlatform1.Pause;
		Golem.PauseFunction += FloatingPlatform2.Pause;

		Golem.UnpauseFunction += PillarDetaction1.Unpause;
		Golem.UnpauseFunction += PillarDetaction2.Unpause;
		Golem.UnpauseFunction += PillarDetaction3.Unpause;
		Golem.UnpauseFunction += PillarDetaction4.Unpause;
		Golem.UnpauseFunction += FloatingPlatform1.Unpause;
		Golem.UnpauseFunction += FloatingPlatform2.Unpause;
	}

	void Scene8Event2()
	{
	}

	void Scene9Event1()
	{
		// The golem stops at once while the escalator starts 0.5 s later.
		StartCoroutine(DelayEscalatorMove());
		Golem.Stop();
	}

	IEnumerator DelayEscalatorMove()
	{
		yield return new WaitForSeconds(.5f);
		Escalator.StartMove1();
	}

	void Scene9Event2()
	{
		Escalator.StartMove2();
		Golem.Cinematic();
	}

	IEnumerator DelayEscalatorMove2()
	{
		yield return new WaitForSeconds(.5f);
		Escalator.StartMove2();
	}
}
