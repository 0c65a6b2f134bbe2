/*
 * Ending fades the UI filter in over 3 seconds.
 */
using UnityEngine;

public class Level4_Cinematic : MonoBehaviour {
	public UIController UICont;
	public CheckpointManager checkpointManager;
	public void Ending(){
		UICont.FilterFadeIn (3f);
	}
}
