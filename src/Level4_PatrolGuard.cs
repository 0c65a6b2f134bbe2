/*
 * Guard that walks back and forth. Hover compares the x offset from InitalPosition with LeftRange
 * and RightRange and turns the guard around past either end, while Update walks left for Direction
 * 0 and right for Direction 1. Touching the player stops the guard, plays the hit animation and
 * sound, and kills the player toward the side they are on.
 */
using UnityEngine;

public class Level4_PatrolGuard : EnemyMovement {
	public float Direction;
	public float LeftRange;
	public float RightRange;
	public GameObject AudioController;
	private float Range;
	private bool B_Stop;
	void Hover(){
		Range =  transform.localPosition.x - InitalPosition.x;
		if(Direction == 0){
			// For example, with LeftRange -5 an offset of -5.1 turns the guard to walk right.
			if(Range< LeftRange){
				LeanTween.rotateY(this.gameObject,-270f,0.4f);
				Direction = 1;
			}
		}else if(Direction == 1){
			if(Range > RightRange){
				LeanTween.rotateY(this.gameObject,-90f,0.4f);
				Direction = 0;
			}
		}
	}
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag =="Player"&&!B_Stop){
			B_Stop = true;
			Stand();
			animator.SetBool("Hit",true);
			// Each of these audio managers found on AudioController plays its own hit sound: index
			// 0 for level 2 and index 3 for level 4.
			if(AudioController.GetComponent<Level2_AudioManager>()!= null){
				AudioController.GetComponent<Level2_AudioManager>().PlaySoundEffect(0);
			}
			if(AudioController.GetComponent<Level4_AudioManager>()!= null){
				AudioController.GetComponent<Level4_AudioManager>().PlaySoundEffect(3);
			}
			if(other.transform.position.x > this.transform.position.x){
				other.gameObject.GetComponent<UriMovement>().Die(0);
			}else{
				other.gameObject.GetComponent<UriMovement>().Die(1);
			}
		}
	}
	public override void Start ()
	{
		base.Start ();
	}
	
	// Update is called once per frame
	public override void Update () {
		if(!B_Stop){
			Hover();
			if(Direction == 0){
				Walk(-0.1f);
			}else if(Direction == 1){
				Walk(0.1f);
			}
		}
		base.Update();
	}
	public void EarlyReset(){
		// The guard stops patrolling, facing left, until Reset clears B_Stop.
		Direction = 0;
		B_Stop = true;
	}
	public void Reset(){
		base.Reset();
		animator.SetBool("Hit",false);
		B_Stop = false;
	}
}
