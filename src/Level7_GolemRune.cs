using UnityEngine;

public class Level7_GolemRune : MonoBehaviour {
	bool b_FadeIn;
	
	// Update is called once per frame
	void Update () 
	{
		// A steady 30 degrees a second in unscaled time, so the rune also turns while the game is
		// paused.
		transform.Rotate(Vector3.forward * Time.unscaledDeltaTime * 30f);
	}

	/// <summary>
	/// Disable sets alpha to 0 and clears b_FadeIn, so a later FadeIn shows the rune again.
	/// </summary>
	public void Disable()
	{
		GetComponent<SpriteRenderer>().color = new Color32(255,255,255,0);
		b_FadeIn = false;
	}

	/// <summary>
	/// The b_FadeIn flag keeps repeated calls from restarting the tween. Estimated time keeps the
	/// fade running while timeScale is 0.
	/// </summary>
	public void FadeIn()
	{
		if(!b_FadeIn)
		{
			b_FadeIn = true;
			LeanTween.alpha(gameObject, 1,.5f).setUseEstimatedTime(true);
		}
	}

	public void FadeOut()
	{
		if(b_FadeIn)
		{
			b_FadeIn = false;
			LeanTween.alpha(gameObject, 0,1).setUseEstimatedTime(true);
		}
	}
}
