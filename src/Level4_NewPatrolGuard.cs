/*
 * Guard that stands still and turns between left and right. Direction 0 faces left and waits
 * LeftStopTime, Direction 1 faces right and waits RightStopTime, and Hover swaps them with a 0.4
 * second turn when the timer runs out. Once StartAI has run, the player entering the trigger
 * starts a run in the facing direction. Attack strikes when Uri is within 2 units on x.
 */
using UnityEngine;
using System.Collections;

public class Level4_NewPatrolGuard : EnemyMovement {
	public float LeftStopTime;
	public float RightStopTime;
	private float LeftTimer;
	private float RightTimer;
	public GameObject Uri;
	public float DelayValue;
	/// <summary>
	/// Starts at 0 by default, so the first wait uses LeftTimer.
	/// </summary>
	private float Direction;
	private bool b_Hover;
	private bool b_Stop;
	private bool b_Chase;
	private bool b_StartAI;
	public Level4_AudioManager AM;
	public override void Start ()
	{
		LeftTimer = LeftStopTime;
		RightTimer = RightStopTime;
		base.Start ();
	}
	
	// Update is called once per frame
	public override void Update(){
		if(b_Hover){
			Hover();
		}
		if(b_Chase){
			Attack();
		}
		base.Update();
	}
	void OnTriggerEnter(Collider other){
		if(b_StartAI&&other.gameObject.tag =="Player"){
			b_Chase = true;
			b_Hover = false;
			if(Direction == 0){
				Run(-0.1f);
			}else if(Direction == 1){
				Run(0.1f);
			}
		}
	}
	public void StopRun(){
		animator.SetBool("Run",false);
		animator.SetBool("Walk",false);
		Stop();
	}
	void Hover(){
		if(Direction == 0)
		{
			if(LeftTimer >0){
				LeftTimer -= Time.deltaTime;
			}else{
				// Walk is set only for the duration of the turn, and OnCompleteRotate clears it.
				animator.SetBool("Walk",true);
				LeftTimer = LeftStopTime;
				LeanTween.rotateY(this.gameObject,-270f,0.4f).setOnComplete(OnCompleteRotate);
				Direction = 1;
			}
		}else if(Direction == 1)
		{
			if(RightTimer >0){
				RightTimer -= Time.deltaTime;
			}else{
				animator.SetBool("Walk",true);
				RightTimer = RightStopTime;
				LeanTween.rotateY(this.gameObject,-90f,0.4f).setOnComplete(OnCompleteRotate);
				Direction = 0;
			}
		}
	}
	void OnCompleteRotate(){
		animator.SetBool("Walk",false);
	}
	void Attack(){
		if(Mathf.Abs(Uri.transform.localPosition.x - transform.localPosition.x) < 2){
			b_Chase = false;
			animator.SetBool("Hit",true);
			Stand();
			StartCoroutine(DelayAttak());
		}
	}
	IEnumerator DelayAttak(){
		yield return new WaitForSeconds(0.5f);
		AM.PlaySoundEffect (3);
		// Die gets 0 when Uri is right of the guard and 1 otherwise, checked after the 0.5 second
		// wind-up.
		if(Uri.transform.localPosition.x > transform.localPosition.x){
			Uri.gameObject.GetComponent<UriMovement>().Die(0);
		}else{
			Uri.gameObject.GetComponent<UriMovement>().Die(1);
		}
	}
	public void StartAI(){
		b_Hover = true;
		b_StartAI = true;
	}
	/// <summary>
	/// Because Direction starts at 0, the given time replaces only the first wait on the left.
	/// </summary>
	public void StartAI(float timer){
		LeftTimer = timer;
		b_Hover = true;
		b_StartAI = true;
	}
	IEnumerator DelayStartAI(){
		yield return new WaitForSeconds(DelayValue);
		// With DelayValue 0 this never re-enables the AI, which leaves that to StartAI.
		if(DelayValue!=0){
			b_Hover = true;
			b_StartAI = true;
		}
	}
	public void EarlyReset(){
	}
	public override void Reset ()
	{
		b_Chase = false;
		// Hover stays on after a reset, so the guard keeps turning while chasing stays disabled
		// until the AI restarts.
		b_Hover = true;
		b_StartAI = false;
		StartCoroutine (DelayStartAI ());
		RightTimer = RightStopTime;
		LeftTimer = LeftStopTime;
		Direction = 0;
		animator.SetBool("Hit",false);
		base.Reset ();
	}
}
