/*
 * Central relay between the five on-screen buttons, the fade filter and the player, sending each
 * request on to the elements that need it. Update copies the faith bar's page counter and the mute
 * state every frame, so CurrentPage and GetMute can be up to one frame old. Resets pause the
 * player, fade out, remove every page and copy b_InitialFirstDrag back into b_FirstDrag, so the
 * next drag can release the player again.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
	/// <summary>
	/// Cached copy of MuteButton.Mute, refreshed in Update; GetMute returns this copy rather than
	/// reading the button.
	/// </summary>
	private bool B_Mute;
	private bool B_Pause;
	/// <summary>
	/// When true, Start runs the fade filter's spawn fade-in once at startup.
	/// </summary>
	public bool FadeInSpawn;

	public UIMute MuteButton;
	public UIPause PauseButton;
	public UIFeithBar FeithBar;
	public UIReset ResetButton;
	public UIExit ExitButton;

	public FadeFilter fadefilter; 
	public UriMovement Player;

	//UI Control
	[HideInInspector]
	public int CurrentPage;
	/// <summary>
	/// One-shot latch: the first DragPlayerUnpause after a reset unpauses the player and later
	/// calls do nothing. If b_InitialFirstDrag is true, each reset leaves the latch closed, so
	/// dragging never unpauses the player.
	/// </summary>
	public bool b_FirstDrag = false;
	public bool b_InitialFirstDrag = false;

	void Start ()
	{
		if(FadeInSpawn)
		{
			fadefilter.FadeInSpawn();
		}
	}

	public void DragPlayerUnpause()
	{
		if(!b_FirstDrag)
		{
			b_FirstDrag = true;
			Player.UnPauseMovement();
		}
	}

	void Update ()
	{
		CurrentPage = FeithBar.GetCurrentPages ();
		B_Mute = MuteButton.Mute;
	}

	#region Button Function
	public bool GetMute()
	{
		return B_Mute;
	}
	public bool GetPause()
	{
		return B_Pause;
	}

	public void Spawn()
	{
		FeithBar.Spawn ();
	}

	public void RemovePage()
	{
		FeithBar.RemovePage ();
	}

	/// <summary>
	/// Lowers the bar's counter first, then checks it; for example, one page left becomes 0 and
	/// triggers PlayNoPage.
	/// </summary>
	public void CalculateNoPage()
	{
		FeithBar.AfterRemovePage ();
		if(FeithBar.GetCurrentPages() <= 0)
		{
			PlayNoPage();
		}
	}

	public void RemoveAllPages()
	{
		FeithBar.RemoveAllPage ();
	}

	public void SetStep(int step)
	{
		FeithBar.SetTotalPages (step);
	}

	/// <summary>
	/// Only the colliders change, so the elements stay visible but stop taking input;
	/// EnableButtonFunction is its exact mirror.
	/// </summary>
	public void DisableButtonFunction()
	{
		FeithBar.GetComponent<BoxCollider> ().enabled = false;
		ResetButton.GetComponent<BoxCollider> ().enabled = false;
		PauseButton.GetComponent<BoxCollider> ().enabled = false;
		MuteButton.GetComponent<BoxCollider> ().enabled = false;
		ExitButton.GetComponent<BoxCollider> ().enabled = false;

	}

	public void EnableButtonFunction()
	{
		FeithBar.GetComponent<BoxCollider> ().enabled = true;
		ResetButton.GetComponent<BoxCollider> ().enabled = true;
		PauseButton.GetComponent<BoxCollider> ().enabled = true;
		MuteButton.GetComponent<BoxCollider> ().enabled = true;
		ExitButton.GetComponent<BoxCollider> ().enabled = true;
	}

	/// <summary>
	/// Full reset: input is blocked, ResetButton.b_Reset is cleared, the player is paused, the
	/// reset fade-out starts, all pages are removed and the drag latch is restored.
	/// </summary>
	public void ResetLevel()
	{
		DisableButtonFunction ();
		ResetButton.b_Reset = false;
		Player.PauseMovement ();
		fadefilter.FadeOutReset ();

		FeithBar.RemoveAllPage ();

		b_FirstDrag = b_InitialFirstDrag;
	}

	/// <summary>
	/// Lighter reset: colliders stay enabled, b_FirstDrag is not restored and the fade does not
	/// respawn the UI. The bool is never read and only selects this overload.
	/// </summary>
	public void ResetLevel(bool nospawn)
	{
		ResetButton.b_Reset = false;
		Player.PauseMovement ();
		fadefilter.FadeOutResetNoSpawnUI ();
		
		FeithBar.RemoveAllPage ();
	}

	/// <summary>
	/// type 1 also disables the pause button, while any other value leaves pause usable. The faith
	/// bar is not touched in either case.
	/// </summary>
	public void DisableButtonFunction(int type)
	{
		if (type == 1)
		{
			ResetButton.DisableButtonFunction();
			PauseButton.DisableButtonFunction();
			MuteButton.DisableButtonFunction();
			ExitButton.DisableButtonFunction();
		}
		else
		{
			ResetButton.DisableButtonFunction();
			MuteButton.DisableButtonFunction();
			ExitButton.DisableButtonFunction();
		}
	}

	public void ResetUIPosition()
	{
		FeithBar.Reset ();
		MuteButton.Reset ();
		PauseButton.Reset ();
		ExitButton.Reset ();
		ResetButton.Reset ();

		b_FirstDrag = b_InitialFirstDrag;
	}

	public void DisableDrag()
	{
		FeithBar.B_Dragable = false;
		MuteButton.B_Dragable = false;
		PauseButton.B_Dragable = false;
		ExitButton.B_Dragable = false;
		ResetButton.B_Dragable = false;

	}

	public void EnableDrag()
	{
		FeithBar.B_Dragable = true;
		MuteButton.B_Dragable = true;
		PauseButton.B_Dragable = true;
		ExitButton.B_Dragable = true;
		ResetButton.B_Dragable = true;
	}
	#endregion

	#region Fade filter funciton
	public void FilterFadeIn(System.Action finish, float time)
	{
		fadefilter.FadeIn (finish, time);
	}
	public void FilterFadeOut(System.Action finish, float time)
	{
		fadefilter.FadeOut (finish, time);
	}

	public void FilterFadeIn(float time)
	{
		fadefilter.FadeIn (time);
	}
	public void FilterFadeOut(float time)
	{
		fadefilter.FadeOut (time);
	}

	public void FilterFadeIn()
	{
		fadefilter.FadeIn ();
	}
	public void FilterFadeOut()
	{
		fadefilter.FadeOut ();
	}

	public void FilterFadeIn(System.Action finish)
	{
		fadefilter.FadeIn (finish);
	}
	public void FilterFadeOut(System.Action finish)
	{
		fadefilter.FadeOut (finish);
	}
	#endregion

	public void UIFadeInNoReset()
	{
		MuteButton.FadeInUI ();
		PauseButton.FadeInUI ();
		FeithBar.FadeInUI ();
		ResetButton.FadeInUI ();
		ExitButton.FadeInUI ();
	}

	public void UIFadeIn()
	{
		ResetUIPosition ();
		MuteButton.FadeInUI ();
		PauseButton.FadeInUI ();
		FeithBar.FadeInUI ();
		ResetButton.FadeInUI ();
		ExitButton.FadeInUI ();
	}

	/// <summary>
	/// The argument is unused. Pages are refilled to TotalPages before the fade-in so the new pages
	/// fade with the bar, and then the player is asked to resume with 6.0f.
	/// </summary>
	public void UIFadeIn(bool Spawn)
	{
		ResetUIPosition ();
		FeithBar.Spawn ();

		MuteButton.FadeInUI ();
		PauseButton.FadeInUI ();
		FeithBar.FadeInUI ();
		ResetButton.FadeInUI ();
		ExitButton.FadeInUI ();

		Player.UnPauseMovmentSpawnUI (6.0f);
	}

	/// <summary>
	/// The bar is spawned and then deactivated, so its pages exist while it stays hidden and it is
	/// never faded in.
	/// </summary>
	public void UIFadeInLevel8()
	{
		ResetUIPosition ();
		FeithBar.Spawn ();
		
		MuteButton.FadeInUI ();
		PauseButton.FadeInUI ();
		ResetButton.FadeInUI ();
		ExitButton.FadeInUI ();
		
		FeithBar.gameObject.SetActive (false);
	}

	public void UIFadeIn(bool Spawn, int type)
	{
		b_FirstDrag = b_InitialFirstDrag;

		ResetUIPosition ();
		FeithBar.Spawn ();
		
		MuteButton.FadeInUI ();
		PauseButton.FadeInUI ();
		FeithBar.FadeInUI ();
		ResetButton.FadeInUI ();
		ExitButton.FadeInUI ();

		Player.UnPauseMovmentSpawnUI (6.0f);
	}

	public void UIFadeOut()
	{
		MuteButton.FadeOutUI ();
		PauseButton.FadeOutUI ();
		FeithBar.FadeOutUI ();
		ResetButton.FadeOutUI ();
		ExitButton.FadeOutUI ();
	}

	/// <summary>
	/// Deactivating the objects also stops their Update and trigger callbacks, unlike
	/// DisableButtonFunction, which only turns off colliders.
	/// </summary>
	public void UIdeactive()
	{
		MuteButton.gameObject.SetActive(false);
		PauseButton.gameObject.SetActive(false);
		FeithBar.gameObject.SetActive(false);
		ResetButton.gameObject.SetActive(false);
		ExitButton.gameObject.SetActive(false);
	}

	public void UIactive()
	{
		MuteButton.gameObject.SetActive(true);
		PauseButton.gameObject.SetActive(true);
		FeithBar.gameObject.SetActive(true);
		ResetButton.gameObject.SetActive(true);
		ExitButton.gameObject.SetActive(true);
	}

	/// <summary>
	/// Tests the size of the page list, not the CurrentPages counter.
	/// </summary>
	public void PlayResetEffect()
	{
		if(FeithBar.ReturnPageNumber() > 0)
		{
			ResetButton.PlayAnimation();
		}
	}

	public void StopResetEffect()
	{
		ResetButton.StopAnimation();
	}

	public void PlayNoPage()
	{
		PauseButton.OutOffPage_C();
		ExitButton.OutOffPage_C();
		MuteButton.OutOffPage_C();
		ResetButton.PlayResetNoPage();
	}

	public void PlayGotPage()
	{
		ResetButton.ChangeColorWhite();
		PauseButton.ChangeColorWhite();
		ExitButton.ChangeColorWhite();
		MuteButton.ChangeColorWhite();
		ResetButton.PlayResetGotPage();
		ResetButton.EndEffect();
	}

	public void PlayMuteEffect()
	{
		MuteButton.PlayPlatformEffect();
	}
	public void PlayerPauseEffect()
	{
		PauseButton.PlayPlatformEffect();
	}


}
