/*
 * Animation callback: Jump makes the player jump and starts the mute effect.
 */
using UnityEngine;

public class UIMuteAnimator : MonoBehaviour {

	public UriMovement Uri;
	public UIMute Mute;

	public void Jump()
	{
		Uri.Jump ();
		Mute.StartEffect ();
	}
}
