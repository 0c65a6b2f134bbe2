/*
 * Door bell as a mute object: triggering it starts its animation and sound 1. The ring cue plays
 * the effect and sends both naughty boys home while NaughtBoy1 is still active, which ends once
 * NaughtBoy1 deactivates itself.
 */
using UnityEngine;

public class Level4_DoorRing : MuteObject {
	public ParticleSystem RingEffect;
	public Level4_NaughtBoy2 NaughtBoy2;
	public Level4_NaughtBoy1 NaughtBoy1;
	public Level4_AudioManager AM;
	protected override void Start () {
		base.Start();
	}
	public void PlayRingEffect()
	{
		RingEffect.Play();
		if(NaughtBoy1.isActiveAndEnabled){
			NaughtBoy2.GoBackHouse();
			NaughtBoy1.GoBackHouse();
		}
	}
	public void EndAnimation(){
		Mute.ForceMute();
	}
	protected override void OnTriggerFunction()
	{
		this.GetComponent<Animator>().SetTrigger("StartAnimation");
		AM.PlaySoundEffect (1);
		base.OnTriggerFunction ();
	}
}
