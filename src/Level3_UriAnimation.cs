/*
 * Handles the level 3 cinematic cues on Uri. TheifRun shows the thief, and 2 seconds later it
 * hides Lotus and fires LV3Cinematic2. ChaseTheif ends the cinematic pose, resumes movement and
 * fades out the flower girl 0.6 seconds later.
 */
using UnityEngine;
using System.Collections;

public class Level3_UriAnimation : UriAnimation {
	public GameObject Theif;
	public GameObject LotusGirl;
	public GameObject Lotus;

	public void TheifRun(){
		Theif.SetActive(true);
		StartCoroutine(DelayGetBang());
	}

	IEnumerator DelayGetBang(){
		yield return new WaitForSeconds(2f);
		Lotus.SetActive(false);
		this.GetComponent<Animator>().SetTrigger("LV3Cinematic2");
	}
	IEnumerator DelayLotusGirlGone(){
		yield return new WaitForSeconds(0.6f);
		LotusGirl.GetComponent<Level3_FlowerGirl>().StartFadeOut();
	}
	public void ChaseTheif(){
		this.GetComponent<Animator>().SetBool("Level3Cinematic",false);
		uriMovement.UnPauseMovement(0.3f,2);
		StartCoroutine(DelayLotusGirlGone());
	}
}
