/*
 * Moves a cable car with LeanTween along local x. StartCablecar sends it to 94 over 7 seconds, and
 * after a 9 second countdown, or as soon as the player boards, it returns to 108 over 7 seconds.
 * b_Go holds from the start until the return ends, and b_Back marks that the return has begun. A
 * boarded player is paused, with their x pinned to the car, until it arrives.
 */
using UnityEngine;

public class Level4_CableCar : MonoBehaviour {
	private bool B_oncar;
	public GameObject Player;
	public Animator animator;
	public AudioManager AM;

	private Vector3 InitialPosition;

	private float Timer;
	private bool b_Go;
	/// <summary>
	/// Starting true keeps Update's return call idle before the first start.
	/// </summary>
	private bool b_Back = true;
	// Use this for initialization
	void Start () {
		InitialPosition = transform.localPosition;
	}
	public void Reset(){
		animator.SetBool ("Forward", false);
		animator.SetBool ("Backward", false);
		animator.SetTrigger ("Reset");
		LeanTween.cancel(this.gameObject);
		transform.localPosition = InitialPosition;
		AM.StopSoundEffect (6);
		B_oncar = false;
		b_Go = false;
		b_Back = true;
		Timer = 0;
		animator.ResetTrigger ("Reset");
	}
	public void StartCablecar(){
		if(!b_Go){
			AM.PlaySoundEffect (6);
			animator.SetBool("Forward",true);
			b_Go = true;
			b_Back = false;
			LeanTween.moveLocalX(this.gameObject,94,7).setOnComplete(CablecarReachStart);
			// The 9 seconds cover the 7 second trip plus a 2 second wait at 94.
			Timer = 9;
		}
	}
	void CablecarReachStart(){
		animator.SetBool("Forward",false);
		AM.StopSoundEffect(6);
	}
	void CablecarBack(){
		// The flag makes the return run once per trip, whether Update or boarding calls it.
		if (!b_Back) {
			// A return started before the car reached 94 ends the trip out, whose end would stop
			// the sound.
			LeanTween.cancel(this.gameObject);
			animator.SetBool ("Forward", false);
			AM.PlaySoundEffect (6);
			animator.SetBool ("Backward", true);
			b_Back = true;
			int id = LeanTween.moveLocalX (this.gameObject, 108, 7).id;
			LTDescr d = LeanTween.descr (id);
			d.setOnComplete (CablecarReachBack);
		}
	}
	void CablecarReachBack(){
		animator.SetBool("Backward",false);
		AM.StopSoundEffect (6);
		b_Go = false;
		if(B_oncar){
			B_oncar = false;
			Player.GetComponent<UriMovement>().UnPauseMovement(0.2f);
		}
	}
	void OnTriggerEnter (Collider other){
		// Boarding works only during a trip, and it starts the return at once.
		if(other.tag == "Player"&&b_Go){
			Player.GetComponent<UriMovement>().PauseMovement();
			B_oncar = true;
			CablecarBack();
		}
	}

	// Update is called once per frame
	void Update () {
		if(B_oncar){
			Player.transform.localPosition = new Vector3(transform.localPosition.x, Player.transform.localPosition.y,Player.transform.localPosition.z);
		}else if(Timer >= 0){
			Timer -= Time.deltaTime;
		}else if(transform.localPosition.x <= 108){
			CablecarBack();
		}
	}
}
