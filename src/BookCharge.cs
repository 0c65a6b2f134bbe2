/*
 * Runs a pickup book that rises when the player touches it, then slides in x and y toward
 * ResetButton. On arrival it swaps particle effects, plays its audio, adds ChargeNumber to
 * FeithBar, and after a delay frees the player, restores itself and deactivates. B_Reset blocks
 * Update and the slide while EarlyReset puts the book back in place. Reset reactivates the object
 * and re-enables the trigger 0.3 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BookCharge : MonoBehaviour {
	Vector3 InitialPosition;

	bool B_activated;
	bool B_Spawn;
	bool B_Reset;
	bool B_Start;

	float distance;

	public UriMovement Player;
	public UIFeithBar FeithBar;
	public GameObject ResetButton;
	public GameObject Book;

	public int ChargeNumber;

	public ParticleSystem ChargeEffect;
	public ParticleSystem BookEffect;
	public AudioSource Audio;

	// Use this for initialization
	void Start () {
		InitialPosition = transform.localPosition;

		// Spins Book once around world up every 10 seconds, looping forever; ResetFinish cancels
		// and restarts this spin.
		LeanTween.rotateAround(Book, new Vector3(0,1,0), 360, 10).setLoopType(LeanTweenType.linear);
	}

	public void EarlyReset()
	{
		// B_Reset halts Update and Moveforward; only Reset clears it, 0.3 s after reactivation.
		// A pending DelayDeactive is stopped so it cannot act on the reset book.
		StopAllCoroutines();
		GetComponent<BoxCollider>().enabled = false;
		B_Reset = true;

		ResetFinish();
	}
	public void Reset()
	{
		// The object is activated first because Unity cannot start a coroutine on an inactive
		// object.
		gameObject.SetActive(true);
		StartCoroutine(DelayReset());
	}
	IEnumerator DelayReset()
	{
		yield return new WaitForSeconds(0.3f);
		GetComponent<BoxCollider>().enabled = true;
		B_Reset = false;
	}
	void ResetFinish()
	{
		if(Audio != null)
		{
			Audio.Stop();
		}

		LeanTween.cancel(gameObject);

		transform.localPosition = InitialPosition;
		BookEffect.Play();
		B_activated = false;
		B_Spawn = false;
		B_Start = false;

		LeanTween.cancel(Book);
		LeanTween.rotateAround(Book, new Vector3(0,1,0), 360, 10).setLoopType(LeanTweenType.linear);
	}

	void OnTriggerEnter(Collider other)
	{
		// B_Start makes the trigger fire once per cycle; only ResetFinish clears it.
		if(other.gameObject.tag == "Player" && !B_Reset && !B_Start)
		{
			B_Start = true;
			Player.LookUp();
			// Rises 2 units over 1 second, then Moveforward starts the slide.
			int t = LeanTween.moveLocalY(gameObject, transform.localPosition.y + 2, 1).id;
			LTDescr descr = LeanTween.descr(t);
			descr.setOnComplete(Moveforward);
		}
	}

	void Moveforward()
	{
		if(!B_Reset)
		{
			B_activated = true;
			// Measured to ResetButton's x and y at the book's own z, the same target Update moves
			// toward.
			distance = Vector3.Distance(transform.position, new Vector3( ResetButton.transform.position.x, ResetButton.transform.position.y,transform.position.z));
		}
	}

	IEnumerator DelayDeactive(float delay)
	{
		// After a reset the coroutine ends without deactivating the object; EarlyReset stops it
		// while it waits.
		if(!B_Reset)
		{
			yield return new WaitForSeconds(delay);
			Player.UnPauseMovement();
			ResetFinish();
			gameObject.SetActive(false);
		}
	}


	// Update is called once per frame
	void Update () {
		if(!B_Reset)
		{
			if ( B_activated) {
					// The speed is half the starting distance per second, so the slide takes about
					// 2 seconds however far away the button is.
					transform.position = Vector3.MoveTowards(transform.position, new Vector3(ResetButton.transform.position.x, ResetButton.transform.position.y , transform.position.z), Time.deltaTime * (distance*0.5f));
			} 
			// Exact equality works because MoveTowards lands exactly on the target; B_Spawn makes
			// this branch run once.
			if (transform.position == new Vector3(ResetButton.transform.position.x, ResetButton.transform.position.y , transform.position.z) && !B_Spawn) {
				B_Spawn = true;
				ChargeEffect.Play();
				BookEffect.Stop();

				if(Audio != null && Audio.isPlaying == false)
				{
					Audio.Play();
				}

				var page = FeithBar.AddPage(ChargeNumber);
				// The wait grows with the page count from AddPage: page 5 gives 5 × 0.2 + 1 = 2
				// seconds.
				StartCoroutine(DelayDeactive(page*0.2f+1));
			}
		}
	}
}
