/*
 * Forwards the operator's animation cues to the lever sound, the cable car and its own animator.
 * Wakeup clears any Reset trigger still pending before it sets Wakeup.
 */
using UnityEngine;

public class Level4_CablecarOperator : MonoBehaviour {
	public Level4_CableCar CableCar;
	public Animator animator;
	public AudioManager AM;
	public void LeverSoundPlay(){
		AM.PlaySoundEffect (5);
	}
	public void Wakeup(){
		animator.ResetTrigger("Reset");
		animator.SetTrigger("Wakeup");
	}
	public void CablecarStart(){
		CableCar.StartCablecar ();
	}
	public void Reset(){
		animator.SetTrigger ("Reset");
	}
}
