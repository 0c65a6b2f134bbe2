/*
 * When triggered, plays the ring effect and activates Door before the base MuteObject trigger
 * handling runs.
 */
using UnityEngine;

public class Level4_Brother2 : MuteObject {
	public ParticleSystem RingEffect;
	public GameObject Door;
	protected override void Start () {
		base.Start();
	}
	protected override void OnTriggerFunction()
	{
		RingEffect.Play ();
		Door.SetActive(true);
		base.OnTriggerFunction ();
	}
}
