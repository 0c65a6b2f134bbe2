/*
 * Plays level 5's opening. Start puts Uri's animator into its cinematic state and swaps the exit
 * sprite. Once B_Cinematic1 is set, Update waits 1 s and fades the filter out, then fades the
 * title, and 2 s later enables CheckPoint1 and starts the camera's opening zoom.
 */
using UnityEngine;
using System.Collections;

public class Level5_CinematicController : CinematicController {
	public UIController UICont;
	public UIReset Reset;
	public Level5_CameraAnimation Camera;
    public ChapterTitle Title;
    public Animator UriAnimator;
    public SpriteRenderer ExitRenderer;
    public Sprite ExitSprite;

    public GameObject CheckPoint1;

	// Use this for initialization
	void Start () {
        UriAnimator.SetBool("Level5Cinematic", true);
        UriAnimator.SetTrigger("LV5Cinematic1");

        ExitRenderer.sprite = ExitSprite;
    }
    void Update()
    {
        if (B_Cinematic1)
        {
            // Cleared before the coroutine starts, so the sequence begins only once.
            B_Cinematic1 = false;
            StartCoroutine(DelayStart());
        }
    }

    IEnumerator DelayStart()
    {
        yield return new WaitForSeconds(1f);
        UICont.FilterFadeOut(() => FinishFadeOut());
        UriAnimator.SetTrigger("LV5Cinematic1");
    }

    void FinishFadeOut()
    {
        UriAnimator.SetBool("Level5Cinematic", false);
        Title.FadeOut();
        StartCoroutine(DelayCamera());
    }

    IEnumerator DelayCamera()
    {
        yield return new WaitForSeconds(2f);
        CheckPoint1.SetActive(true);
        Camera.StartingCinematic();
    }
}
