/*
 * Restores level 3 at the stage saved under "Level3". Start places the camera, the player, the
 * mute sprites and the UI for that stage, and FinishFadeOut starts whatever must wait for the
 * screen fade. The checkpoint of the current stage is turned off in Start and back on in
 * FinishFadeOut, so it cannot fire while the scene is still fading.
 */
using UnityEngine;

public class Level3_LevelController :LevelController {
	public SpriteRenderer Mute;
	public SpriteRenderer MuteX;
	public Sprite MuteDefault;
	public Sprite MuteXDefault;

	public Level3_Horse Horse;
	public UIMute uiMute;
	/// <summary>
	/// Indexed by stage from 1 to 4, so it needs at least five entries; entry 0 is not used here.
	/// </summary>
	public GameObject[] CheckPoint;
	public int _level;

	protected override void Start () {
		base.Start();
		//for main menu use
		PlayerPrefs.SetInt ("Lastplaylevel", _level+2);
		// An unset key reads as 0, which plays the intro cinematic. A value outside 0 to 5 matches
		// no case and leaves the scene as it was placed in the editor.
		CurrenSceneLevel = PlayerPrefs.GetInt("Level3");
		switch(CurrenSceneLevel){
		case 0:
			UICont.SetStep(8);
			Uri.SetActive(false);
			Mute.sprite = MuteDefault;
			MuteX.sprite = MuteXDefault;
			Camera.transform.localPosition = CameraPosition[0];
			Camera.GetComponent<CameraAnimation>().StartCinematic();
			break;
		case 1:
			UICont.SetStep(8);
			Uri.SetActive(false);
			Mute.sprite = MuteDefault;
			MuteX.sprite = MuteXDefault;
			Camera.transform.localPosition = CameraPosition[1];
			Uri.transform.localPosition = PlayerPosition[1];
			Camera.GetComponent<CameraAnimation>().StartCinematic();
			Maincamera.orthographicSize = 7;
			Maincamera.transform.localPosition = new Vector3(-3.7f,-5,0);
			Horse.gameObject.transform.localPosition = new Vector3(-18f,-8.3f,-8);
			CheckPoint[1].SetActive(false);
			break;
		case 2:
			Mute.sprite = MuteDefault;
			MuteX.sprite = MuteXDefault;
			Camera.transform.localPosition = CameraPosition[2];
			Uri.transform.localPosition = PlayerPosition[2];
			CheckPoint[2].SetActive(false);
			break;
		case 3:
			// From stage 3 on, the mute widget can be dragged.
			uiMute.B_Dragable = true;
			Camera.transform.localPosition = CameraPosition[3];
			Uri.transform.localPosition = PlayerPosition[3];
			CheckPoint[3].SetActive(false);
			break;
		case 4:
			uiMute.B_Dragable = true;
			Camera.transform.localPosition = CameraPosition[4];
			Uri.transform.localPosition = PlayerPosition[4];
			CheckPoint[4].SetActive(false);
			break;
		case 5:
			Camera.GetComponent<CameraAnimation>().StartCinematic();
			Camera.transform.localPosition = CameraPosition[5];
			Uri.transform.localPosition = PlayerPosition[5];
			break;
		}
	}

	protected override void FinishFadeOut()
	{
		base.FinishFadeOut();
		switch(CurrenSceneLevel){
		case 0:
			Horse.StartAnimation();
			break;
		case 1:
			Horse.StartAnimation();
			CheckPoint[1].SetActive(true);
			break;
		case 2:
			CheckPoint[2].SetActive(true);
			break;
		case 3:
			CheckPoint[3].SetActive(true);
			break;
		case 4:
			CheckPoint[4].SetActive(true);
			UICont.UIFadeIn(true);
			break;
		case 5:
			Uri.GetComponent<UriMovement>().UnPauseMovement();
			break;
		}
	}
}
