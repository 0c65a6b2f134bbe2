/*
 * Sends the first naughty boy home. GoBackHouse disables Event, waits 1 second, drops the broom
 * and turns him to 90 degrees over 0.4 seconds, then sets Run and B_GoHome. Update walks him
 * forward at 3 units per second until his world x reaches 43, then turns him to 0 and fades Door
 * in over 1 second. After the fade the spider slides down and both boys are deactivated. Reset
 * restores the starting pose, position, door alpha and flags.
 */
using UnityEngine;
using System.Collections;

public class Level4_NaughtBoy1 : MonoBehaviour {
	public Animator animator;
	public GameObject Door;
	public GameObject NaughtBoy2;
	public GameObject Event;
	public Level4_Spider Spider;
	public GameObject Broom;
	private Vector3 InitalPosition;
	public bool B_GoHome;
	bool B_Home;
	void Start(){
		InitalPosition = transform.localPosition;
	}
	// Update is called once per frame
	void Update () {
		if(B_GoHome){
			if(transform.position.x < 43){
				transform.Translate(Vector3.forward * Time.deltaTime * 3);
			}else if(!B_Home){
				// B_Home starts the rotation and the fade once; B_GoHome stays set for the event
				// manager.
				B_Home = true;
				LeanTween.rotateY(this.gameObject,0,0.4f);
				LeanTween.alpha(Door,1f,1f).setOnComplete(DoorFinishFadeIn);
			}
		}
	}
	IEnumerator I_GoBackHouse(){
		yield return new WaitForSeconds(1f);
		Broom.SetActive(false);
		int id = LeanTween.rotateY (this.gameObject, 90,0.4f).id;
		LTDescr d = LeanTween.descr(id);
		d.setOnComplete(FinishTurnGoHome);
	}
	public void GoBackHouse(){
		Event.SetActive(false);
		StartCoroutine (I_GoBackHouse());
	}
	void FinishTurnGoHome(){
		animator.SetTrigger("Run");
		B_GoHome = true;
	}
	void DoorFinishFadeIn(){
		Spider.SlideDown();
		NaughtBoy2.SetActive(false);
		this.gameObject.SetActive(false);
	}
	public void Reset(){
		Broom.SetActive(true);
		this.gameObject.SetActive(true);
		Event.SetActive(true);
		LeanTween.alpha(Door,0f,0.1f);
		LeanTween.rotateY(this.gameObject,-90,0.1f);
		transform.localPosition = InitalPosition;
		animator.SetBool("Reject",false);
		animator.SetBool("Run",false);
		B_GoHome = false;
		B_Home = false;
	}
}
