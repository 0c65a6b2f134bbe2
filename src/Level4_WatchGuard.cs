/*
 * A guard that turns back and forth in place and kills the player on contact. Update counts
 * Counter down from 10 by 0.1 per frame, switches CurrentState at zero and turns left or right
 * with LeanTween, but not while b_hit is set. A Player trigger sets b_hit, plays the hit sound and
 * calls Die with the side the player was on.
 */
using UnityEngine;

public class Level4_WatchGuard : EnemyMovement {

	float Counter;
	int CurrentState;
	public GameObject AudioController;
	public bool b_hit;
    // Use this for initialization
    public override void Start () {
		Counter = 10f;
        base.Start();
    }
	
	// Update is called once per frame
	public override void Update () {
		if (Counter > 0) {
			// The count is per frame: 10 / 0.1 is 100 frames, so at 60 fps the guard turns about
			// every 1.7 seconds.
			Counter -= 0.1f;
		}	
		else {	
			if (CurrentState == 0) {
				Counter = 10;
				CurrentState = 1;

				if (!b_hit) {
					RotateLeft ();
				}

		} else {
				Counter = 10;
				CurrentState = 0;
				if (!b_hit) {
					RotateRight ();
				}
			}
		}
		base.Update ();

	}
    public override void Reset()
    {
		b_hit = false;
		animator.SetBool ("Walk", false);
		animator.SetBool ("Hit", false);
	    base.Reset();
    }
	void OnTriggerEnter(Collider other)
	{

		if (other.gameObject.tag == "Player") {
			b_hit = true;
			animator.SetBool ("Hit", true);
			if (AudioController.GetComponent<Level4_AudioController>() != null) {
				AudioController.GetComponent<Level4_AudioController> ().PlayHit ();
			}
			// Die(0) when the player is right of the guard, Die(1) otherwise, including an equal
			// x.
			if (other.transform.position.x > transform.position.x) {
				other.gameObject.GetComponent<UriMovement> ().Die (0);
			}
			else
				other.gameObject.GetComponent<UriMovement> ().Die (1);
		}
	}

	void RotateLeft()
	{
		int i = LeanTween.rotateLocal (this.gameObject, new Vector3(0,90,0), 1f).id;
		LTDescr d = LeanTween.descr (i);
		d.setOnComplete (FinishRotate);
		animator.SetBool ("Walk", true);


	}

	void RotateRight()
	{
		int i = LeanTween.rotateLocal (this.gameObject, new Vector3(0,-90,0), 1f).id;
		LTDescr d = LeanTween.descr (i);
		d.setOnComplete (FinishRotate);
		animator.SetBool ("Walk", true);

	}
	void FinishRotate()
	{
		animator.SetBool ("Walk", false);

	}


}
