/*
 * Second naughty boy: GoBackHouse walks him home like the first boy. Reject turns him to 90
 * degrees and plays Reject, and FinishRejectAnimation turns him back to -90 unless he has already
 * started home.
 */
using UnityEngine;
using System.Collections;

public class Level4_NaughtBoy2 : MonoBehaviour {
	public Animator animator;
	private Vector3 InitalPosition;
	private bool B_GoHome;
	private bool B_Rejecting;
	void Start(){
		InitalPosition = transform.localPosition;
	}
	// Update is called once per frame
	void Update () {
		if(B_GoHome){
			if(transform.position.x < 43){
				transform.Translate(Vector3.forward * Time.deltaTime * 3);
			}else{
				// There is no one-shot flag here, so the turn to 0 is requested on every frame at
				// or past x 43 while B_GoHome holds.
				LeanTween.rotateY(this.gameObject,0,0.4f);
			}
		}
	}
	IEnumerator I_GoBackHouse(){
		yield return new WaitForSeconds(1f);
		// During a rejection he already faces 90 degrees, so the turn is skipped and the run
		// starts at once.
		if(!B_Rejecting){
			LeanTween.rotateY (this.gameObject, 90,0.4f).setOnComplete(FinishTurnGoHome);
		}else{
			FinishTurnGoHome();
		}
	}
	public void GoBackHouse(){
		StartCoroutine (I_GoBackHouse());
	}
	void FinishTurnGoHome(){
		animator.SetTrigger("Run");
		B_GoHome = true;
	}
	public void Reject(){
		B_Rejecting = true;
		LeanTween.rotateY (this.gameObject, 90, 0.4f).setOnComplete (FinishTurnReject);
	}
	void FinishTurnReject(){
		animator.SetTrigger ("Reject");
	}
	void FinishRejectAnimation(){
		B_Rejecting = false;
		if(!B_GoHome){
			LeanTween.rotateY (this.gameObject, -90, 0.4f);
		}
	}	
	public void Reset(){
		B_Rejecting = false;
		this.gameObject.SetActive (true);
		LeanTween.rotateY(this.gameObject,-90,0.1f);
		transform.localPosition = InitalPosition;
		animator.SetBool("Reject",false);
		animator.SetBool("Run",false);
		B_GoHome = false;
	}
}
