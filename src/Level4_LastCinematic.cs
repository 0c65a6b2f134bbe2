/*
 * Animation cues for the level 4 closing cinematic. The three pan cues select camera moves 2b, 2c
 * and 2d, and two of them move Uri to x 273 and 272.5 at z 20.7 while keeping y. PanningCamere_3
 * also turns Uri to 270 degrees and sets Direction to -1, so movement matches the new facing.
 * UriTemper sets the Level4Cinematic bool before its trigger, and UriHelpTheif clears it
 * afterwards.
 */
using UnityEngine;

public class Level4_LastCinematic : MonoBehaviour {
	public Level4_CameraAnimation Camera;
	public Animator Uri;
	public GameObject UriCharacter;
	public UriMovement UriMovement;
	public GameObject MoneyBag;
	
	//shake camera heavy
	public void CameraShake(){
		Camera.Shake();
	}
	public void ActiveMoneyBag(){
		MoneyBag.SetActive(true);
	}
		public void DeactiveMoneyBag(){
		MoneyBag.SetActive(false);
	}
	public void PanningCamere_1(){
		Camera.Level4_Cinematic2b();
		UriCharacter.transform.position = new Vector3(273f,UriCharacter.transform.position.y,20.7f);
	}
	public void UriTemper(){//turn around shout
		Uri.SetBool("Level4Cinematic",true);
		Uri.SetTrigger("Level4Cinematic1");
	}
	public void PanningCamere_2(){
		Camera.Level4_Cinematic2c();
	}

	public void PanningCamere_3(){
		Camera.Level4_Cinematic2d();
		UriCharacter.transform.position = new Vector3(272.5f,UriCharacter.transform.position.y,20.7f);
		UriCharacter.transform.eulerAngles = new Vector3(0,270f,0);
		this.UriMovement.Direction = -1;
	}
	public void UriHelpTheif(){//boy walk out
		Uri.SetTrigger("Level4Cinematic2");
		Uri.SetBool("Level4Cinematic",false);
	}
}
