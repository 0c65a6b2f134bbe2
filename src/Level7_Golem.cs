/*
 * Controls the Level 7 golem. Each frame it runs an idle-animation timer, shows or hides the mute
 * visuals, walks along local X, and raycasts for floor and walls. Trigger volumes tagged MuteJump,
 * ExitTransfer and PauseStop turn the golem and attach the matching UI button to it; in slot mode
 * they start a Mechanics pattern instead. B_PauseTouch, B_ExitTouch and B_MuteTouch record which
 * button is attached, and ClearUI reads them to detach it. WalkRightPause and UIUnpause bracket a
 * pause that disables dragging and raises PauseFunction and UnpauseFunction for subscribers.
 */
using UnityEngine;
using System.Collections;

public class Level7_Golem : MonoBehaviour {
	public UnityEngine.Animator GolemAnimator;
	public GameObject Golem;

	public float Speed;
	public UIMute Mute;
	public UIPause Pause;
	public UIExit Exit;
	public UIReset ResetButton;
	public UIFeithBar Feithbar;
	public GameObject UICamera;

	public ParticleSystem MuteEffect;

	public Level7_GolemRune Rune1;
	public Level7_GolemRune Rune2;
	public Level7_GolemRune Rune3;
	public Level7_GolemRune Rune4;

	/// <summary>
	/// Set only by MuteUITrigger once the turn tween ends, and cleared by MutePress and ResetUI;
	/// while true, Update mirrors Mute.Mute every frame.
	/// </summary>
	bool b_Mute;
	bool b_MoveRight;
	bool b_MoveLeft;

	/// <summary>
	/// Saved by SetPosition and restored by Reset; it stays Vector3.zero if SetPosition never ran.
	/// </summary>
	Vector3 ResetPosition;
	public bool B_ExitTouch;
	public bool B_MuteTouch;
	public bool B_PauseTouch;

	/// <summary>
	/// Latch so the fall-out handling in Update runs once; ResetUI clears it.
	/// </summary>
	bool B_OutOfScene;
	/// <summary>
	/// While true, OnTriggerEnter ignores MuteJump and ExitTransfer, but PauseStop is still
	/// handled.
	/// </summary>
	public bool B_GolemPause;
	public bool B_GolemMute;

	public bool B_SlotMode;
	public Level7_Mechanics Mechanics;

	/// <summary>
	/// Holds B_PauseTouch as it was when WalkRightPause cleared it, so UIUnpause can put it back.
	/// </summary>
	bool B_InitialPauseTouch;

	float IdleInterval = 10f;

	public LayerMask collisionMaskVertical;
	RaycastHit HitVertical = new RaycastHit();
	float RayLenghtVertical = 1.2f;
	public float Gravity;

	/// <summary>
	/// The FaithPlatform collider currently made solid under the golem, or null.
	/// </summary>
	Collider TempFaithbar;

	/// <summary>
	/// PauseFunction is raised by WalkRightPause; UnpauseFunction is raised by UIUnpause, Stop and
	/// StopPause.
	/// </summary>
	public delegate void DPauseFunction();
	public event DPauseFunction PauseFunction;
	public delegate void DUnpauseFunction();
	public event DUnpauseFunction UnpauseFunction;

	RaycastHit HitHorizontal = new RaycastHit();
	public LayerMask collisionMaskHorizontal;
	
	// Update is called once per frame
	void Update () 
	{
		if(!b_Mute)
		{
			// Random.Range with ints excludes the upper bound, so rand is 0 or 1 and each idle
			// trigger is equally likely. The timer restarts at 10, so an idle plays about every 10
			// seconds while not muted.
			if(IdleInterval <= 0)
			{
				IdleInterval = 10;
				int rand = Random.Range(0,2);

				if(rand == 0)
					GolemAnimator.SetTrigger("Idle_1");
				else if(rand == 1)
					GolemAnimator.SetTrigger("Idle_2");
			}
			else
			{
				IdleInterval -= Time.deltaTime;
			}
		}

		if(b_Mute)
		{
			IdleInterval = 10;

			// Mute.Mute true stops the particle and sets Mute_Off; false keeps it playing and sets
			// Mute_On. The bools are always set as a pair, so only one is true.
			if(Mute.Mute)
			{
				MuteEffect.Stop();
				GolemAnimator.SetBool("Mute_Off", true);
				GolemAnimator.SetBool("Mute_On",false);
			}
			else
			{
				// Play only when stopped, so the effect isn't restarted every frame.
				if(!MuteEffect.isPlaying)
					MuteEffect.Play();

				GolemAnimator.SetBool("Mute_On", true);
				GolemAnimator.SetBool("Mute_Off",false);
			}
		}

		// Movement is frozen whenever the pause button is attached.
		if(!B_PauseTouch)
		{	
			// b_MoveRight translates along +X in local space, toward screen right, and b_MoveLeft
			// along -X.
			if(b_MoveRight)
				transform.Translate(Vector3.right * Speed * Time.deltaTime);

			if(b_MoveLeft)
				transform.Translate(-Vector3.right * Speed * Time.deltaTime);
		}

		VerticalCheck();
		HorizontalCheck();

		// Below local y -46 the pause button goes back to the UI camera, 5 units higher, and its
		// GolemPause is cleared. The latch keeps the +5 shift from piling up frame after frame.
		if(transform.localPosition.y<-46 && !B_OutOfScene)
		{
			B_OutOfScene = true;
			Pause.transform.parent = UICamera.transform;
			Pause.transform.localPosition = new Vector3(Pause.transform.localPosition.x, Pause.transform.localPosition.y + 5f, Pause.transform.localPosition.z);
			Pause.GolemPause = false;
		}
	}

	void PauseUITrigger()
	{
		// Runs when the turn to 180 completes and pins the pause button 0.7 above the golem.
		Pause.transform.parent = Golem.transform;
		Pause.transform.localPosition = new Vector3(0, .7f, Pause.transform.localPosition.z);
	}

	void MuteUITrigger()
	{
		b_Mute = true;
	}

	void ExitUITrigger()
	{
		// Runs after the turn, opening the door and pinning the exit button at local z 11.2.
		GolemAnimator.SetBool("Exit", true);
		Exit.LeftIn = true;
		Exit.LeftOut = false;
		Exit.DoorOpen();
		Exit.transform.parent = Golem.transform;
		Exit.transform.localPosition = new Vector3(0, 0, 11.2f);
	}

	public void SlotModeOn()
	{
		B_SlotMode = true;
		GolemAnimator.SetBool("Slot", true);
		StartCoroutine(Mechanics.Glow());
	}

	public void SlotModeOff()
	{
		B_SlotMode = false;
		GolemAnimator.SetBool("Slot", false);
	}

	void OnTriggerEnter(Collider other)
	{
		if(!B_GolemPause)
		{
			if(other.tag == "MuteJump")
			{
				// ClearUI first detaches any button already attached, so at most one rides on the
				// golem.
				ClearUI();
				B_MuteTouch = true;
				// The trigger is switched off so the same pickup can't fire again.
				other.GetComponent<BoxCollider>().enabled = false;

				if(!B_SlotMode)
				{
					StopPause();
					LeanTween.rotateY(Golem, 180, .5f).setOnComplete(MuteUITrigger);
				}
				else
				{
					// In slot mode the trigger's parent object is attached to the golem with no
					// turn, and a pattern runs: Mute gives Pattern_3, Exit gives Pattern_2 and
					// Pause gives Pattern_1.
					other.transform.parent.parent = Golem.transform;
					other.transform.parent.localPosition = new Vector3(0, .7f, other.transform.localPosition.z);
					GolemAnimator.SetTrigger("SMute");
					StartCoroutine(Mechanics.Pattern_3());
				}
			}

			if(other.tag == "ExitTransfer")
			{
				ClearUI();
				B_ExitTouch = true;

				if(!B_SlotMode)
				{
					StopPause();
					LeanTween.rotateY(Golem, 180, .5f).setOnComplete(ExitUITrigger);
				}
				else 
				{
					other.transform.parent.parent = Golem.transform;
					other.transform.parent.localPosition = new Vector3(0, .7f, other.transform.localPosition.z);
					GolemAnimator.SetTrigger("SExit");
					StartCoroutine(Mechanics.Pattern_2());
				}
			}
		}

		if(other.tag == "PauseStop")
		{
			ClearUI();
			// Set before the turn finishes, so Update stops moving the golem at once.
			B_PauseTouch = true;

			if(!B_SlotMode) 
			{
				GolemAnimator.SetBool("Pause", true);
				GolemAnimator.SetBool("Walk", false);
				LeanTween.rotateY(Golem, 180, .5f).setOnComplete(PauseUITrigger);
				
				other.GetComponent<BoxCollider>().enabled = false;
				Pause.GolemFunctionOn();
			}
			else
			{
				other.transform.parent.parent = Golem.transform;
				other.transform.parent.localPosition = new Vector3(0, .7f, other.transform.localPosition.z);
				GolemAnimator.SetTrigger("SPause");
				StartCoroutine(Mechanics.Pattern_1());
			}
		}
	}

	public void RemovePause()
	{
		GolemAnimator.SetBool("Pause", false);
		b_MoveRight = false;
		b_MoveLeft = false;
	}

	public void ClearUI()
	{
		// Each attached button is released through its Press method, which clears its flag, then
		// goes back to the UI camera offset 5 units: pause up, exit down, mute left.
		if(B_PauseTouch)
		{
			PausePress();
			Pause.transform.parent = UICamera.transform;
			Pause.transform.localPosition = new Vector3(Pause.transform.localPosition.x,Pause.transform.localPosition.y + 5f, Pause.transform.localPosition.z);
		}

		if(B_ExitTouch)
		{
			ExitPress();
			Exit.OffDoor();
			Exit.transform.parent = UICamera.transform;
			Exit.transform.localPosition = new Vector3(Exit.transform.localPosition.x,Exit.transform.localPosition.y - 5f, Exit.transform.localPosition.z);
		}

		if(B_MuteTouch)
		{
			MutePress();
			Mute.transform.parent = UICamera.transform;
			Mute.transform.localPosition = new Vector3(Mute.transform.localPosition.x - 5f,Mute.transform.localPosition.y, Mute.transform.localPosition.z);
		}
	}

	public void ExitPress()
	{
		B_ExitTouch = false;
		GolemAnimator.SetBool("Exit", false);
	}

	public void MutePress()
	{
		B_MuteTouch = false;
		B_GolemMute = false;
		MuteEffect.Stop();
		b_Mute = false;
		GolemAnimator.SetBool("Mute_Off", false);
		GolemAnimator.SetBool("Mute_On", false);
	}

	public void PausePress()
	{
		// Guarded so Pause.GolemFunctionOff runs once per attach.
		if(B_PauseTouch)
		{
			B_PauseTouch = false;
			RemovePause();
			Pause.GolemFunctionOff();
		}
	}

	void walkright()
	{
		b_MoveRight = true;
	}

	public void WalkRight()
	{
		if(!B_PauseTouch)
		{
			GolemAnimator.SetBool("Walk", true);
			// Movement starts only when the turn to 90 completes.
			LeanTween.rotateY(Golem, 90, .5f).setOnComplete(walkright);
		}
	}

	public void WalkRightPause()
	{
		// Runes are hidden at once, not faded.
		Rune1.Disable();
		Rune2.Disable();
		Rune3.Disable();
		Rune4.Disable();

		Pause.transform.parent = Golem.transform;
		Pause.transform.localPosition = new Vector3(0, .7f, Pause.transform.localPosition.z);
		Mute.B_Dragable = false;
		Pause.B_Dragable = false;
		Exit.B_Dragable = false;
		ResetButton.B_Dragable = false;
		Feithbar.B_Dragable = false;

		// Must be captured before B_PauseTouch is cleared below; clearing it lets Update move the
		// golem.
		if(B_PauseTouch)
			B_InitialPauseTouch = true;
		else	B_InitialPauseTouch = false;

		B_PauseTouch = false;
		GolemAnimator.enabled = true;
		Archivement.ReportProgress("10");
		GolemAnimator.SetBool("Walk", true);
		// Called directly, so the golem walks without a turn tween.
		walkright();
		// Blocks the mute and exit triggers until Stop, StopPause or UIUnpause clear it.
		B_GolemPause = true;

		if(PauseFunction != null)
			PauseFunction();
	}

	public void WalkRightRemoveUI()
	{
		// ClearUI already left B_PauseTouch false through PausePress, so there is no pause check
		// here, unlike WalkRight.
		ClearUI();
		GolemAnimator.SetBool("Walk", true);
		int id = LeanTween.rotateY(Golem, 90, .5f).id;

		LTDescr d = LeanTween.descr(id);
		d.setOnComplete(walkright);
	}

	void walkleft()
	{
		b_MoveLeft = true;
	}

	public void WalkLeft()
	{
		// Unlike WalkRight, there is no B_PauseTouch check.
		GolemAnimator.SetBool("Walk", true);
		int id = LeanTween.rotateY(Golem, -90, .5f).id;

		LTDescr d = LeanTween.descr(id);
		d.setOnComplete(walkleft);
	}

	public void StopMove()
	{
		b_MoveLeft = false;
		b_MoveRight = false;
		GolemAnimator.SetBool("Walk", false);
	}

	public void UIUnpause()
	{
		Mute.B_Dragable = true;
		Pause.B_Dragable = true;
		Exit.B_Dragable = true;
		ResetButton.B_Dragable = true;
		Feithbar.B_Dragable = true;

		b_MoveLeft = false;
		b_MoveRight = false;
		GolemAnimator.SetBool("Walk", false);
		LeanTween.rotateY(Golem, 180, .1f);
		B_GolemPause = false;

		if(UnpauseFunction != null)
			UnpauseFunction();

		// Restored last, so a pause button that was attached before the pause again stops Update
		// from moving the golem.
		B_PauseTouch = B_InitialPauseTouch;
	}

	public void StickPauseButton()
	{
		// Parents to this object rather than Golem, and does nothing once out of scene.
		if(!B_OutOfScene)
			Pause.transform.parent = this.transform;
	}

	public void Stop()
	{
		b_MoveLeft = false;
		b_MoveRight = false;
		GolemAnimator.SetBool("Walk", false);
		LeanTween.rotateY(Golem, 180, .5f);
		B_GolemPause = false;

		if(UnpauseFunction != null)
			UnpauseFunction();
	}

	public void StopPause()
	{
		if(b_MoveRight)
			b_MoveRight = false;

		if(b_MoveLeft)
			b_MoveLeft = false;
		
		GolemAnimator.SetBool("Walk", false);
		LeanTween.rotateY(Golem, 180, .1f);

		// B_GolemPause is cleared only when UnpauseFunction has subscribers.
		if(UnpauseFunction != null)
		{
			B_GolemPause = false;
			UnpauseFunction();
		}
	}

	/// <summary>
	/// Returns all three buttons to the UI camera with zero rotation and faces the golem to 180. It
	/// does not move them. It clears B_OutOfScene so the fall check can fire again.
	/// </summary>
	void ResetUI()
	{
		b_MoveRight = false;
		b_MoveLeft = false;

		Mute.transform.parent = UICamera.transform;
		Mute.transform.localEulerAngles = new Vector3(0, 0, 0);
		Exit.transform.parent = UICamera.transform;
		Exit.transform.localEulerAngles = new Vector3(0, 0, 0);
		Pause.transform.parent = UICamera.transform;
		Pause.transform.localEulerAngles = new Vector3(0, 0, 0);
		Golem.transform.localEulerAngles = new Vector3(0, 180, 0);
		GolemAnimator.SetBool("Walk", false);
		GolemAnimator.SetBool("Mute_Off", false);
		GolemAnimator.SetBool("Mute_On", false);
		GolemAnimator.SetBool("Exit", false);
		GolemAnimator.SetBool("Hold", false);

		MuteEffect.Stop();
		b_Mute = false;
		RemovePause();
		Pause.GolemFunctionOff();
		B_OutOfScene = false;
	}

	public void Teleport(int Xposition)
	{
		// Only x is replaced; y and z are kept. WalkRight then does nothing unless B_PauseTouch is
		// false, which Pre_Teleport ensures.
		transform.localPosition = new Vector3(Xposition, transform.localPosition.y, transform.position.z);
		WalkRight();
	}

	public void Pre_Teleport()
	{
		ResetUI();
		// ResetUI has taken the pause button off, so the WalkRight in Teleport may run.
		B_PauseTouch = false;
	}

	public void SetPosition()
	{
		ResetPosition = transform.localPosition;
		HintStop();
	}

	/// <summary>
	/// Flags are cleared after ResetUI, because ResetUI's RemovePause does not touch them.
	/// </summary>
	public void Reset()
	{
		ResetUI();
		B_GolemPause = false;
		B_InitialPauseTouch = false;
		B_PauseTouch = false;
		B_ExitTouch = false;
		B_MuteTouch = false;
		HintStop();
		transform.localPosition = ResetPosition;
	}

	/// <summary>
	/// A 1.2-unit ray from 0.3 below the pivot looks for floor. A FaithPlatform is made solid while
	/// stood on and reverts to a trigger once the ray loses it or finds other floor; with no floor
	/// hit the golem falls at Gravity units per second.
	/// </summary>
	void VerticalCheck()
	{
		Ray ray = new Ray ();
		// The origin is 0.3 below the pivot and the ray is 1.2 long, so floor counts up to 1.5
		// below the pivot.
		ray = new Ray (transform.position-new Vector3 (0,.3f,0), -Vector2.up);
		Debug.DrawRay (transform.position-new Vector3 (0,.3f,0), -Vector2.up * RayLenghtVertical,Color.green);

		Physics.Raycast (ray, out HitVertical, RayLenghtVertical,collisionMaskVertical);

		// Raycast's return value is ignored; a miss leaves HitVertical.collider null.
		if(HitVertical.collider != null)
		{
			// Moving onto a different floor collider turns the previous platform back into a
			// trigger.
			if(TempFaithbar != null && TempFaithbar != HitVertical.collider)
			{
				TempFaithbar.isTrigger = true;
				TempFaithbar = null;
			}
			if(HitVertical.collider.tag == "FaithPlatform")
			{
				HitVertical.collider.isTrigger = false;
				TempFaithbar = HitVertical.collider;
			}
		}
		else
		{
			if(TempFaithbar != null)
			{
				TempFaithbar.isTrigger = true;
				TempFaithbar = null;
			}

			// For example, Gravity 5 at deltaTime 0.02 drops the golem 0.1 units this frame.
			transform.position += Vector3.down * Time.deltaTime * Gravity;
		}
	}

	/// <summary>
	/// A wall within 2 units to the right stops the golem walking toward it by setting Speed to 0;
	/// otherwise Speed is reset to 3, so any inspector value is overwritten each frame.
	/// </summary>
	void HorizontalCheck()
	{
		Ray ray = new Ray ();
		// Vector2.right becomes world +X, which is not the golem's facing, so only walls to the
		// right are probed.
		ray = new Ray (transform.position + new Vector3(0, 0, 0), Vector2.right);
		Debug.DrawRay (transform.position + new Vector3(0, 0, 0), Vector2.right * 2,Color.red);

		Physics.Raycast (ray, out HitHorizontal, 2,collisionMaskHorizontal);

		// Walking left with a wall to the right keeps Speed at 3.
		if(HitHorizontal.collider != null && b_MoveRight)
		{
			Speed = 0;
		}
		else
		{
			Speed = 3f;
		}
	}

	public void HintStart()
	{
		// FadeIn in each rune is a no-op if already shown, so repeat calls don't restart tweens.
		Rune1.FadeIn();
		Rune2.FadeIn();
		Rune3.FadeIn();
		Rune4.FadeIn();
	}

	public void HintStop()
	{
		Rune1.FadeOut();
		Rune2.FadeOut();
		Rune3.FadeOut();
		Rune4.FadeOut();
	}

	public void CheckHint()
	{
		HintStop();
	}

	IEnumerator DelayCheck()
	{
		yield return new WaitForSeconds(.3f);

		if(!B_PauseTouch && !B_ExitTouch && !B_MuteTouch)
		{
			HintStop();
		}
	}

	public void Cinematic()
	{
		b_MoveLeft = false;
		b_MoveRight = false;
		// Clears the move flags but leaves Walk set; Cinematic2 fires after a 1 s turn to 270.
		LeanTween.rotateY(Golem, 270, 1f).setOnComplete(CinematicEnd);
	}

	public void CinematicEnd()
	{
		GolemAnimator.SetTrigger("Cinematic2");
	}
}
