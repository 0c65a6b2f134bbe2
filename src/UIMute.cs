/*
 * Mute toggle button: a tap flips Mute and the logo and raises MutePress, and UIController polls
 * Mute every frame. Toggling needs StopUIfunction false and UIResetButton.b_Reset true. Dragging
 * raises the hint events and notifies the Golem, and trigger contacts nudge the button off other
 * UI.
 */
using UnityEngine;

public class UIMute : UIBaseClass {

	//mute enable
	public GameObject MuteLogo;
	public bool Mute;
	private bool OnPressDown = false;

	//Stop funtion
	public bool StopUIfunction;

	public delegate void DMuteHintStart();
	public event DMuteHintStart MuteHintStart;
	public delegate void DMuteHintEnd();
	public event DMuteHintEnd MuteHintEnd;

	public delegate void DMutePress();
	public event DMutePress MutePress;
	
	protected override void Start ()
	{
		base.Start ();
	}

	//turn mute on and off
	protected override void UIFunction()
	{
		if (!StopUIfunction && UIResetButton.b_Reset)
		{
			if(!Mute)
			{
				Mute = true;
				MuteLogo.SetActive(true);
			}
			else 
			{
				Mute = false;
				MuteLogo.SetActive(false);
			}

			if (MutePress != null)
			{
				MutePress();
			}

			base.UIFunction();
		}
	}

	/// <summary>
	/// One-way: it can turn mute on but never off, and it does not raise MutePress.
	/// </summary>
	public void ForceMute()
	{
		if(!Mute)
		{
			Mute = true;
			MuteLogo.SetActive(true);
		}
	}

	protected override void Update () 
	{
		base.Update ();
	}

	protected override void OnDragging()
	{
		OnPressDown = true;

		if (Golem != null)
		{
			Golem.MutePress();
		}

		if (MuteHintStart != null)
		{
			MuteHintStart ();
		}

		// Clears the animator's "Puzzle" flag whenever a drag starts.
		animator.SetBool ("Puzzle", false);

		base.OnDragging();
	}

	protected override void OffDragging()
	{

		if (MuteHintEnd != null)
		{
			MuteHintEnd ();
		}

		base.OffDragging ();
	}

	public void PlayPlatformEffect()
	{
		GetComponentInChildren<Animator> ().SetTrigger ("Jump");
	}

	/// <summary>
	/// Disables only the colliders; Mute and B_Dragable are unchanged.
	/// </summary>
	public void DisableFunction()
	{
		foreach(BoxCollider AllBox in AllBoxCollider)
		{
			AllBox.enabled = false;
		}
	}

	//correct the position
	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "PauseStop" || other.tag == "ExitTransfer")
		{
			float Distance = Vector3.Distance(transform.position, other.transform.position);			
			
			// Within 1 unit: with a Golem outside slot mode the button moves up 3.5; otherwise it
			// moves left 1.5 for a pause stop or 3.0 for an exit transfer.
			if (Distance < 1)
			{				


				if (Golem != null)
				{
					if(!Golem.B_SlotMode)
					{
						transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y+3.5f,transform.localPosition.z);


					}
					else
					{

						if(other.tag == "PauseStop")
						{
							transform.localPosition = new Vector3(transform.localPosition.x-1.5f,transform.localPosition.y,transform.localPosition.z);
						}
						
						if(other.tag == "ExitTransfer")
						{
							transform.localPosition = new Vector3(transform.localPosition.x-3.0f,transform.localPosition.y,transform.localPosition.z);
						}
					}
				}
				else
				{
					
					if(other.tag == "PauseStop")
					{
						transform.localPosition = new Vector3(transform.localPosition.x-1.5f,transform.localPosition.y,transform.localPosition.z);
					}
					
					if(other.tag == "ExitTransfer")
					{
						transform.localPosition = new Vector3(transform.localPosition.x-3.0f,transform.localPosition.y,transform.localPosition.z);
					}
				}				
				
			}
		}

		if(other.tag == "ResetButton")
		{
			float Distance = Vector3.Distance(transform.position, other.transform.position);			
			
			// The reset button pushes this button 3 units down.
			if (Distance < 1)
			{				
				transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y - 3.0f,transform.localPosition.z);
			}
		}
	}
}
