/*
 * When triggered, stops the hint particles, hides the plank mesh and activates Door before the
 * base ExitObject handling runs.
 */
using UnityEngine;

public class Level4_Plank : ExitObject {
	public MeshRenderer PlankObject;
	public GameObject Door;
	
	protected override void OnTriggerFunction(){
		HintParticle.Stop();
		PlankObject.enabled = false;
		Door.SetActive(true);
        base.OnTriggerFunction();
	}
}
