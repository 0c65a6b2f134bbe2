/*
 * Runs the level 3 story events: each SceneNEventM method reacts to one point in the level by
 * pausing or turning the player, driving Level3_CameraAnimation and the UI, and toggling scene
 * objects. The stage-ending events store the reached stage under the "Level3" PlayerPrefs key,
 * send an analytic, call CS.Save and then NextScene. Level3_LevelController reads that key at
 * start to place the camera and the player. Timed sequences run as coroutines, so their later
 * steps land seconds after the triggering call has returned.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Level3_EventManager : EventManager {
	public Level3_CheckpointManager Checkpoint;
	public Level3_Bird Bird;

	public GameObject scene2event3;
	public GameObject Hint1;
	public GameObject Hint2;

	public Level3_CameraAnimation CameraAnimation;

	public bool MuteUnlock;
	public Level3_AudioManager AM;

	public GameObject scene1event2;

	public GameObject scene2event1;

	public GameObject scene2event2;

	public UIMute Mute;
	public GameObject FeithBar;
	public GameObject Reset;
	public GameObject Pause;
	public GameObject Exit;

	public GameObject Door;
	public GameObject DoorModel;

	public GameObject BG;
	public Level3_Theif Theif;

	public GameObject scene5event1;
	public GameObject FlowerGirl;
	
/// <summary>
/// Stores stage 2, so a restart resumes at the camera and player positions of case 2 in
/// Level3_LevelController.
/// </summary>
void Scene1Event1()//Door Open Cinematic Finish
	{
		Analytic.SendAnalytic("Pass3-1");
		PlayerPrefs.SetInt("Level3",2);
		CS.Save();
		NextScene(2);
		TransferLayer(4);
	}
	void Scene1Event2()//Door Open Cinematic Start
	{
		scene1event2.SetActive(false);
		Player.GetComponent<UriMovement>().PauseMovement();
		CameraAnimation.PointToGuard();
		StartCoroutine(StartGame());
	}
	/// <summary>
	/// The steps are spaced 4, 6, 1 and 1 seconds apart, so the player turns left 12 seconds after
	/// the guard shot begins.
	/// </summary>
	IEnumerator StartGame(){
		yield return new WaitForSeconds(4f);
		CameraAnimation.ZoomInPaper();
		yield return new WaitForSeconds(6f);
		CameraAnimation.StartGame();
		yield return new WaitForSeconds(1f);
		UICont.UIFadeIn(true);
		yield return new WaitForSeconds(1f);
		Player.GetComponent<UriMovement>().TurnLeft();
	}

	void Scene2Event1(){
		// Acts only while the player faces left, and DelayTurn turns them back right 3 seconds
		// later. Until the mute is unlocked the player looks up here instead of stopping.
		if(Player.GetComponent<UriMovement>().Direction == -1){//look the guard
			StartCoroutine(DelayTurn());
			if(!MuteUnlock){
				Player.GetComponent<UriMovement>().LookUp();
			}else{
				Player.GetComponent<UriMovement>().PauseMovement();
			}
		}
	}

	void Scene2Event2(){//dead event
		// Reactivates scene2event1, which lets Scene2Event1 react again.
		scene2event1.SetActive(true);
	}

	IEnumerator DelayTurn(){
		yield return new WaitForSeconds(3f);
		Player.GetComponent<UriMovement>().TurnRight();
	}
	void Scene2Event3(){//mute bird
		// Deactivating its own trigger object keeps the pickup from running a second time.
		scene2event3.SetActive(false);
		Player.GetComponent<UriMovement>().PauseMovement();
		PlayerAnimator.SetTrigger("GetThing");
		Bird.Unlock();
	}
	void Scene2Event4(){
		Analytic.SendAnalytic("Pass3-2");
		PlayerPrefs.SetInt("Level3",3);
		CS.Save();
		NextScene(3);
	}
	void Scene2Event5(){//Hint 1
		Player.GetComponent<UriMovement>().PauseMovement();
		UICont.UIFadeOut();
		CameraAnimation.Level3_Hint1();
		StartCoroutine(I_Scene2Event5());
	}

	void Scene2Event6(){//open mute
		Player.GetComponent<UriMovement>().b_StartTutorial = true;
		Player.GetComponent<UriMovement>().PauseMovement();
		// Reset is hidden only when more than one page has been collected; with one page or none
		// it keeps its current state.
		if(FeithBar.GetComponent<UIFeithBar>().GetCurrentPages() > 1){
			Reset.SetActive(false);
		}
		FeithBar.SetActive(false);
		Pause.SetActive(false);
		Exit.SetActive(false);
		Mute.TutorialStart();
		Mute.StopUIfunction = true;
	}

	IEnumerator I_Scene2Event5(){
		// Hint 1 stays on screen for 8 seconds before movement, the UI and the Hint1 object are
		// restored.
		yield return new WaitForSeconds(8f);
		Player.GetComponent<UriMovement>().UnPauseMovement();
		UICont.UIFadeIn();
		Hint1.SetActive(false);
	}

	void Scene3Event1(){
		PlayerPrefs.SetInt("Level3",4);
		Analytic.SendAnalytic("Pass3-3");
		CS.Save();
		NextScene(4);
		TransferLayer(4);
		AM.FadeOutSFX(3);
	}
	void Scene3Event2(){
		Player.GetComponent<UriMovement>().PauseMovement();
		UICont.UIFadeOut();
		CameraAnimation.Level3_Hint2();
		StartCoroutine(I_Scene3Event2());
	}
	IEnumerator I_Scene3Event2(){
		yield return new WaitForSeconds(8f);
		Player.GetComponent<UriMovement>().UnPauseMovement();
		UICont.UIFadeIn();
		Hint2.SetActive(false);
	}
	void Scene4Event1(){
		// Door is deactivated only once the 1 second rotation of DoorModel has completed.
		LeanTween.rotateLocal(DoorModel,new Vector3(-90,0,-90),1f).setOnComplete(RemoveDoor);
	}
	void RemoveDoor(){
		Door.SetActive(false);
	}
	void Scene4Event2(){
		AM.FadeOutSFX(4);
		PlayerPrefs.SetInt("Level3",5);
		Analytic.SendAnalytic("Pass3-4");
		CS.Save();
		NextScene(5);
		CameraAnimation.StartCinematic();
		// BG slides to local x 99.8 over 1 second alongside the cinematic.
		LeanTween.moveLocalX(BG,99.8f,1f);
	}
	void Scene5Event1(){
		scene5event1.SetActive(false);
		Player.GetComponent<UriMovement>().PauseMovement();
		// The Level3Cinematic bool is set before the trigger fires. It stays set until
		// Level3_UriAnimation.ChaseTheif clears it.
		PlayerAnimator.SetBool("Level3Cinematic",true);
		PlayerAnimator.SetTrigger("LV3Cinematic1");
		FlowerGirl.GetComponent<Animator>().SetBool("StartAnimation",true);
	}
	void Scene5Event2(){
		CameraAnimation.EndingCinematic();
	}
}
