/*
 * Exit button that opens a quit prompt when tapped and also moves the player between two depth
 * layers through a door. UIExitFunction's triggers open and close the door and fill in
 * TransferYPosition, LeftIn and LeftOut. DoorStart then runs DelayTurnIn (layer 1 to 2) or
 * DelayTurnOut (2 to 1), each finished by LeanTween completion callbacks that move the player and
 * set CurrentLayer. TransferDelay stops another transfer from starting for 3 seconds. Dragging the
 * button closes the door and raises the hint events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIExit : UIBaseClass {


	public GameObject Y;
	public GameObject N;
	public GameObject Quit;

	public UriMovement Player;

	/// <summary>
	/// Layer1 is overwritten with the player's z on the way into layer 2, so the return trip lands
	/// at the depth the player left; Layer2 is the fixed target depth.
	/// </summary>
	public float Layer1;
	public float Layer2;

	/// <summary>
	/// Expected to be 1 or 2. Start saves it in InitialLayer and Reset restores it.
	/// </summary>
	public int CurrentLayer = 1;
	public int InitialLayer;
	public int CurrentDirection;

	public GameObject ExitDoor;
	public GameObject ExitUI;
	public GameObject ExitFade;

	/// <summary>
	/// Counts down by scaled deltaTime, so it does not fall while Time.timeScale is 0.
	/// </summary>
	private float TransferDelay = 0;
	public bool b_DoorOpen = false;

	public SpriteRenderer BG;
	public Color32 BGDragColor;
	public Color32 BGOriColor;

	public bool b_InitialPause;

	private bool OnPressDown = false;
	public delegate void DExitHintStart();
	public event DExitHintStart ExitHintStart;
	public delegate void DExitHintEnd();
	public event DExitHintEnd ExitHintEnd;


	public float TransferYPosition;

	public bool LeftIn;
	public bool LeftOut;

	protected override void Start ()
	{
		InitialLayer = CurrentLayer;
		base.Start ();
	}

	/// <summary>
	/// Runs only while UIResetButton.b_Reset is true. It freezes game time, disables the reset,
	/// pause, mute and exit buttons, and dims the screen: the full filter normally, or a white tint
	/// at alpha 180 in dream mode. It then shows the Y, N and Quit prompt.
	/// </summary>
	protected override void UIFunction()
	{
		if (UIResetButton.b_Reset)
		{
			UICont.DisableButtonFunction(1);
			
			Time.timeScale = 0;

			if(!b_Dream)
			{
				PauseFilter.SetActive(true);
			}
			else
			{
				PauseFilter.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,180);
			}
			
			Y.SetActive(true);
			N.SetActive(true);
			Quit.SetActive(true);
			base.UIFunction ();
		}

	}

	protected override void Update () {
		if(TransferDelay > 0)
		{
			TransferDelay -= Time.deltaTime;
		}
		base.Update ();
	}

	public void DoorOpen()
	{
		b_DoorOpen = true;
		ExitDoor.SetActive (true);
		ExitDoor.GetComponent<Animator> ().ResetTrigger ("Start");
		ExitDoor.GetComponent<Animator> ().ResetTrigger ("End");
		ExitDoor.GetComponent<Animator> ().SetTrigger ("Start");
	}

	public void DoorClose()
	{
		b_DoorOpen = false;
	}

	/// <summary>
	/// Needs an open door and an expired delay. The delay is set before the layer check, so a
	/// CurrentLayer other than 1 or 2 still blocks transfers for 3 seconds.
	/// </summary>
	public void DoorStart()
	{
		if (b_DoorOpen && TransferDelay <= 0)
		{
			TransferDelay = 3;

			if (CurrentLayer == 1)
			{
				StartCoroutine (DelayTurnIn ());
			}
			else if (CurrentLayer == 2)
			{
				StartCoroutine (DelayTurnOut ());
			}
		}
	}

	#region Drag
	protected override void OffDragging()
	{
		if (ExitHintEnd != null)
		{
			ExitHintEnd ();
		}

		if (BG != null)
		{
			BG.color = BGOriColor;
		}
		base.OffDragging ();
	}

	public void OffDoor()
	{
		if (ExitDoor.activeInHierarchy)
		{
			ExitDoor.GetComponent<Animator> ().SetTrigger ("End");
		}
		
		DoorClose ();
	}

	protected override void OnDragging()
	{

		OnPressDown = true;

		// Zeroed on every press, so a later transfer uses the plain SetPositionZ until an exit
		// wall supplies a new height.
		TransferYPosition = 0;

		if (Golem != null)
		{
			Golem.ExitPress();
		}

		if (ExitDoor.activeInHierarchy)
		{
			ExitDoor.GetComponent<Animator> ().SetTrigger ("End");
		}
		
		if (ExitHintStart != null)
		{
			ExitHintStart ();
		}

		if (BG != null)
		{
			BG.color = BGDragColor;
		}


		DoorClose ();
		base.OnDragging();
	}

	public override void Reset()
	{
		CurrentLayer = InitialLayer;
		if (ExitDoor != null)
		{
			if (ExitDoor.activeInHierarchy)
			{
				ExitDoor.GetComponent<Animator> ().SetTrigger ("End");
			}
			DoorClose ();
		}
		base.Reset ();
	}

	#endregion
	#region TurnFunction

	/// <summary>
	/// Pauses all movement and starts the turn; the rest of the transfer runs from TurnInFinish
	/// when the player calls it back. The zero-second yield gates nothing.
	/// </summary>
	IEnumerator DelayTurnIn()
	{

		Player.UriCapeOn ();
		Player.PauseMovementAll ();

		Player.TurnMidIn (TurnInFinish);


		yield return new WaitForSeconds(0);
	}

	void TurnInFinish()
	{
		
		Player.UriTurnBlack ();

		// Fades ExitFade to opaque over 1 s, hiding the depth change made in FadeInFinish.
		LeanTween.alpha(ExitFade, 1.0f, 1.0f).setOnComplete (FadeInFinish);


	}

	void FadeInFinish()
	{
		// Saves the depth being left; for example, a player at z 2.0 leaves Layer1 = 2.0 for the
		// return trip.
		if (CurrentLayer == 1)
		{
			Layer1 = Player.transform.position.z;
		}

		if(TransferYPosition != 0)
		{
			Player.SetPositionZ (Layer2, TransferYPosition);
		}
		else
		{
			Player.SetPositionZ (Layer2);
		}
		
		if (LeftIn)
		{
			Player.TurnRight (1);
		}
		else
		{
			Player.TurnLeft (1);
		}
		CurrentLayer = 2;
		
		Player.UriCapeOff ();
		Player.UnPauseMovement ();
		
		LeanTween.alpha(ExitFade, 0, 0.1f);

	}

	/// <summary>
	/// Waits 0.3 s, then fades ExitFade to transparent over 1 s; the completion callback is
	/// attached through the descriptor looked up by the tween id.
	/// </summary>
	IEnumerator DelayTurnOut()
	{
		yield return new WaitForSeconds(0.3f);

		Player.PauseMovement (true);
		Player.TurnMidOut ();
		Player.UriTurnWhite ();

		int id = LeanTween.alpha(ExitFade, 0, 1f).id;
		LTDescr d = LeanTween.descr(id);

		d.setOnComplete (FadeOutFinish );
	}
	
	void FadeOutFinish()
	{

		Player.UriCapeOff ();

		Player.SetPositionZ (Layer1);

		if (LeftOut)
		{
			Player.TurnRight (1);
		}
		else
		{
			Player.TurnLeft (1);
		}
		CurrentLayer = 1;
	}

	//Restart Button
	public void EnabaleAllButton()
	{
		UICont.EnableButtonFunction ();
	}


	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "PauseStop" || other.tag == "MuteJump")
		{
			float Distance = Vector3.Distance(transform.position, other.transform.position);			
			
			if (Distance < 1)
			{

				if (Golem != null)
				{
					if(!Golem.B_SlotMode)
					{
						transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
					}
					else
					{
						transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
					}
				}
				else
				{
					transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y, transform.localPosition.z);
				}
				
			}
		}

		// Overlapping the reset button within 1 unit pushes this button 3 units down.
		if(other.tag == "ResetButton")
		{
			float Distance = Vector3.Distance(transform.position, other.transform.position);			
			
			if (Distance < 1)
			{				
				transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y - 3.0f,transform.localPosition.z);
			}
		}
	}

	#endregion

}
