/*
 * Runs the spider that unlocks the draggable pause button. Unlock waits two seconds and rotates
 * the spider. When the rotation finishes, b_Unlock is set and Update moves the spider toward a
 * target chosen by ScreenSize. On arrival it plays its sound and effect, and FinishUnlock makes
 * the pause button draggable, restores the reset button and player movement, starts the
 * watch-tower timer and hides the spider. ResetEarly sets b_Reset and cancels tweens; Reset clears
 * the flags and restores the starting state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level4_Spider : MonoBehaviour {

	public Animator animator;
	public GameObject Event;
	public ParticleSystem ReachEffect;
	public UriMovement Player;
	public UIPause Pause;
	public Sprite PauseDefault,PausePressed,PauseDefaultUnlock,PausePressedUnlock;
	public GameObject PauseObject;
	public AudioSource Audio;

	Vector3 InitialPosition;
	/// <summary>
	/// b_Reset is true only between ResetEarly and Reset. While it is set, Update does nothing and
	/// no new unlock step starts.
	/// </summary>
	bool b_Unlock,b_Reset;
	public GameObject Scene2Event7;
	public Level4_WatchGuardTower WatchGuardTower;
	public UIReset UIreset;

	string ScreenSize;

	// Use this for initialization
	void Start () {
		InitialPosition = transform.localPosition;
		// Read once at Start. A ScreenSize value other than IphoneX, 16:9 or 4:3 means the spider
		// never moves and the unlock never completes.
		ScreenSize = PlayerPrefs.GetString ("ScreenSize");
	}
	
	// Update is called once per frame
	void Update () {

		if (!b_Reset) {
			if (b_Unlock) {
				// The step is in units per second; MoveTowards never overshoots, so the spider
				// lands exactly on the target.
				float step = 10f * Time.deltaTime;
				if (ScreenSize == "IphoneX") {
					transform.localPosition = Vector3.MoveTowards (transform.localPosition, new Vector3 (59f, 5.5f, -12f), step);
				} else if (ScreenSize == "16:9") {
					transform.localPosition = Vector3.MoveTowards (transform.localPosition, new Vector3 (59f, 7.2f, -12f), step);
				} else if (ScreenSize == "4:3") {
					transform.localPosition = Vector3.MoveTowards (transform.localPosition, new Vector3 (59f, 8.5f, -12f), step);
				}
			}

			if (ScreenSize == "IphoneX") {


				// Clearing b_Unlock makes this arrival block run once.
				if (transform.localPosition == new Vector3 (59f, 5.5f, -12f) && b_Unlock) {

					if (!Audio.isPlaying) {
						Audio.Play ();
					}
					b_Unlock = false;
					ReachEffect.Play ();
					// Detaching the effect keeps it playing after FinishUnlock deactivates the
					// spider; Reset reattaches it.
					ReachEffect.transform.parent = null;
					StartCoroutine (FinishUnlock ());
				}

			} else if (ScreenSize == "16:9") {

				if (transform.localPosition == new Vector3 (59f, 7.2f, -12f) && b_Unlock) {

					if (!Audio.isPlaying) {
						Audio.Play ();
					}
					b_Unlock = false;
					ReachEffect.Play ();
					ReachEffect.transform.parent = null;
					StartCoroutine (FinishUnlock ());
				}

			} else if (ScreenSize == "4:3") {

				if (transform.localPosition == new Vector3 (59f, 8.5f, -12f) && b_Unlock) {

					if (!Audio.isPlaying) {
						Audio.Play ();
					}
					b_Unlock = false;
					ReachEffect.Play ();
					ReachEffect.transform.parent = null;
					StartCoroutine (FinishUnlock ());
				}

			}

		}

	}

	public void SlideDown()
	{
		animator.SetBool ("Unlock", true);
		// Moves down to local Y of -10.5 over one second and clears the Unlock animation when it
		// ends.
		LeanTween.moveLocalY (this.gameObject, -10.5f, 1f).setOnComplete (SlideDownFinish);
	}
	void SlideDownFinish()
	{
		animator.SetBool ("Unlock", false);

	}

	IEnumerator DelayUnlock()
	{
		if (!b_Reset) {
			yield return new WaitForSeconds (2f);
			Event.SetActive (false);
			animator.SetBool ("Unlock", true);
			LeanTween.rotateLocal (this.gameObject, new Vector3 (135f, 270f, 0f), 2f).setOnComplete (RotateFinish);
		}
	}

	public void Unlock()
	{
		if (!b_Reset) {
			// The reset button stays disabled from here until FinishUnlock or Reset enables it
			// again.
			PauseObject.GetComponent<BoxCollider> ().enabled = true;
			UIreset.DisableButtonFunction ();
			StartCoroutine (DelayUnlock ());
		}
	}
	void RotateFinish()
	{
		if (!b_Reset) {
			b_Unlock = true;
		}

	}
	IEnumerator FinishUnlock()
	{
		if (!b_Reset) {
			yield return new WaitForSeconds (1f);
			Pause.B_Dragable = true;
			Pause.ChangeSprite (PauseDefaultUnlock, PausePressedUnlock);
			yield return new WaitForSeconds (2f);
			Pause.OnDragAnimation ();
			Scene2Event7.SetActive (true);
			UIreset.EnableButtonFunction ();
			Player.GetComponent<UriMovement> ().UnPauseMovement ();
			WatchGuardTower.StartTimer ();
			gameObject.SetActive (false);
			Archivement.ReportProgress ("5");
		}
	}

	public void Reset()
	{
		PauseObject.GetComponent<BoxCollider> ().enabled = false;
		UIreset.EnableButtonFunction ();
		Scene2Event7.SetActive (false);
		b_Reset = false;
		b_Unlock = false;
		Audio.Stop ();
		Event.SetActive (true);
		animator.SetBool ("Unlock", false);
		ReachEffect.transform.parent = this.gameObject.transform;
		transform.localPosition = InitialPosition;
		Pause.ChangeSprite (PauseDefault, PausePressed);
		// Turns the spider back to (0, 270, 0), undoing the 135-degree tilt applied in
		// DelayUnlock.
		LeanTween.rotate (this.gameObject, new Vector3 (0f, 270f, 0f),0.1f);

	}
	public void ResetEarly()
	{
		b_Reset = true;
		LeanTween.cancel (this.gameObject);

	}

}
