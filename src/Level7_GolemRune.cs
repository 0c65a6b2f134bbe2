using UnityEngine;

public class Level7_GolemRune : MonoBehaviour {
	bool b_FadeIn;
	
	// Update is called once per frame
	void Update () 
	{
		// Time.unscaledTime grows without bound, so the spin rate keeps increasing the longer the
		// game runs.
		transform.Rotate(Vector3.forward * Time.unscaledTime * .02f);
	}

	/// <summary>
	/// Disable sets alpha to 0 without clearing b_FadeIn, so a later FadeIn can be skipped.
	/// </summary>
	public void Disable()
	{
		GetComponent<SpriteRenderer>().color = new Color32(255,255,255,0);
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
