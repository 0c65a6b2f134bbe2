/*
 * Dog door driven by animator states. The dog opens it when it arrives from the right side and
 * closes it when it arrives from the left, and B_door tracks which of the two may run next. When
 * the PauseObject trigger turns on, the animator is reset and the box collider gives way to
 * LockCollider; turning the trigger off swaps them back.
 */
using UnityEngine;
using System.Collections;

public class Level4_DogDoor : PauseObject {
	public GameObject LockCollider;
	public Animator animator;
	bool B_door = true;
	protected override void OnTriggerFunction ()
	{
		animator.SetBool ("Open", false);
		animator.SetBool ("Close", false);
		animator.SetTrigger ("Reset");
		GetComponent<BoxCollider> ().enabled = false;
		LockCollider.SetActive (true);
		base.OnTriggerFunction ();
	}
	protected override void OffTriggerFunction ()
	{
		GetComponent<BoxCollider> ().enabled = true;
		LockCollider.SetActive (false);
		base.OffTriggerFunction ();
	}
	protected override void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Enemy_Dog"){
			// Positions are compared in world space, and a dog exactly at the door's x does
			// neither.
			if(other.transform.position.x > transform.position.x && B_door){
				animator.SetBool ("Open", true);
				StartCoroutine(StartDoor());
			}
			if(other.transform.position.x < transform.position.x && !B_door){
				animator.SetBool ("Close", true);
				StartCoroutine(CloseDoor());
			}
		}
        base.OnTriggerEnter (other);
	}
	/// <summary>
	/// B_door flips 1 second after the animation starts. A second dog contact during that second
	/// repeats the same action.
	/// </summary>
	IEnumerator StartDoor(){
		yield return new WaitForSeconds(1f);
		B_door = false;
		animator.SetBool ("Open", false);
	}
		IEnumerator CloseDoor(){
		yield return new WaitForSeconds(1f);
		B_door = true;
		animator.SetBool ("Close", false);
	}
	public void  DoorOpenFinish(){
		B_door = true;
		animator.ResetTrigger ("Reset");
		animator.SetBool ("Open", false);
	}
		public void  DoorCloseFinish(){
		B_door = false;
		animator.ResetTrigger ("Reset");
		animator.SetBool ("Close", false);
	}
	public override void Reset ()
	{
		// Stopping the coroutines first keeps a pending flag change from landing after the reset.
		StopAllCoroutines ();
		LockCollider.SetActive(false);
		GetComponent<BoxCollider> ().enabled = true;
		animator.SetBool("Open",false);
		animator.SetBool("Close",false);
		animator.SetTrigger("Reset");
		base.Reset ();
		animator.ResetTrigger ("Reset");
	}
}
