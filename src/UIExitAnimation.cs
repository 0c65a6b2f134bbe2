/*
 * Animation-event handlers for the exit door. At start they hide the X sprite and preset the fade
 * filter's alpha for the direction of travel; at the end they show the X again and deactivate the
 * door.
 */
using UnityEngine;

public class UIExitAnimation : MonoBehaviour {

	public UIExit Exit;
	public SpriteRenderer Exit_XSprite;
	public Animator Exit_XAnimator;
	public SpriteRenderer ExitFadeFilter;

	public void animationStartIn()
	{
		Exit_XSprite.enabled = false;

		if (Exit.CurrentLayer == 1)
		{
			ExitFadeFilter.color = new Color32(255, 255, 255, 0);
		}
	}

	public void animationStartOut()
	{
		Exit_XSprite.enabled = false;
		
		if (Exit.CurrentLayer == 2)
		{
			ExitFadeFilter.color = new Color32(255, 255, 255, 255);
		}
	}
	
	public void animationEnd()
	{	
		Exit_XSprite.enabled = true;
		Exit_XAnimator.enabled = true;
		gameObject.SetActive(false);
	}

}
