/*
 * Relays golem animation moments to other objects: the walk sound unless muted, Uri's cinematic
 * trigger, camera shake, the altar move, the tutorial end and the MuteFunction event.
 */
using UnityEngine;

public class Level7_GolemAnimation : MonoBehaviour {
	public delegate  void DMuteFunction();
	public event DMuteFunction MuteFunction;

	public Animator UriAnimator;
	public Level7_Golem Golem;
	public UIMute Mute;
	public GameObject GolemBody;
	public ParticleSystem MuteEffect;
	public CameraAnimation Camera;
	public UIController UICont;
	public Level7_CameraAnimation LV7Camera;
	public AudioSource GolemWalk;
	public Level7_AudioManager AM;
	public GameObject Altar;

	public void PlayWalkSoundEffect()
	{
		if(!Mute.Mute)
			GolemWalk.Play();
	}

	public void HiUri()
	{
		UriAnimator.SetTrigger("LV7Cinematic4");
		// Clears this object's own Cinematic and WakeUp bools so those states don't replay.
		GetComponent<Animator>().SetBool("Cinematic",false);
		GetComponent<Animator>().SetBool("WakeUp",false);
	}

	public void StickMuteButton()
	{
	}

	public void UnStickMuteButton()
	{
		Mute.gameObject.transform.parent = null;
	}

	public void MuteParticle()
	{
		// Golem.B_GolemMute makes MuteFunction fire once per mute until Golem.MutePress clears it.
		// The shake and particle run on every call.
		if(MuteFunction != null && !Golem.B_GolemMute)
		{
			Golem.B_GolemMute = true;
			MuteFunction();
		}

		Camera.Shake();
		MuteEffect.Play();
	}

	public void EndAnimation()
	{
	}

	public void Cinematic1End()
	{
		Golem.WalkRight();
	}

	public void AltharMove()
	{
		Altar.transform.localPosition = new Vector3(47.99f, -39.72f, 6f);
	}

	public void TutorialEnd()
	{
		LV7Camera.TutorialEnd();
	}

	public void PlayIntro()
	{
		AM.PlaySoundEffect(10);
	}

	public void Shake()
	{
		Camera.Shake();
	}
}
