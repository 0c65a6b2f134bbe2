/*
 * Cable car bell as a mute object: triggering it wakes the operator, plays sound 1 and starts the
 * ring animation. The animation's cues call PlayRingEffect and EndAnimation.
 */
using UnityEngine;

public class Level4_CablecarRing : MuteObject {
	public ParticleSystem RingEffect;
	public Level4_CablecarOperator CablecarOperator;
	public Level4_AudioManager AM;
	protected override void Start () {
		base.Start();
	}
	public void PlayRingEffect()
	{
		// The effect plays only while unmuted and not already playing, so repeated cues do not
		// restart it.
		if(!Mute.Mute&&(!RingEffect.isPlaying))
		{
			RingEffect.Play();
		}
	}
	public void EndAnimation(){
		Mute.ForceMute();
	}
	protected override void OnTriggerFunction()
	{
		CablecarOperator.Wakeup();
		AM.PlaySoundEffect (1);
		this.GetComponent<Animator> ().SetBool ("StartAnimation", true);
		base.OnTriggerFunction ();
	}
	protected void OnTriggerExit(){
	}
	protected override void PressFunction ()
	{
		base.PressFunction ();

	}
	public override void Reset ()
	{
		// Clearing StartAnimation before the base reset lets the next trigger start the animation
		// again.
		this.GetComponent<Animator> ().SetBool ("StartAnimation", false);
		base.Reset ();
	}
}
