/*
 * Plays a timed title card: the big title fades in, the two side lines scale, the subtitle fades
 * in, and one second later everything fades out and the level controller is asked to load. Each
 * step starts from the previous tween's completion callback, so the chain runs in this order once
 * per Start.
 */
using UnityEngine;
using System.Collections;

public class ChapterTitle : MonoBehaviour
{
	public GameObject LeftLine;
	public GameObject RightLine;
    public GameObject SubTitle;
    public GameObject BigTitle;
    public LevelController LevelController;

    public Sprite ENBig;
    public Sprite ENSmall;
    public Sprite CN_SBig;
    public Sprite CN_SSmall;
    public Sprite CN_TBig;
    public Sprite CN_TSmall;
    public Sprite JPBig;
    public Sprite JPSmall;
    public Sprite INDBig;
    public Sprite INDSmall;
    public Sprite ThaiBig;
    public Sprite ThaiSmall;
	
    private int Languague;

	// Use this for initialization
	void Start ()
	{
        LeanTween.alpha(BigTitle, 1f, 2f).setOnComplete(BigTitleFinish);

        // Languague values 1 to 6 choose the matching big and small sprites; any other value,
        // including an unset key that reads as 0, keeps the sprites the objects already have.
        Languague = PlayerPrefs.GetInt("Languague");

        switch (Languague)
        {
            case 1:
                BigTitle.GetComponent<SpriteRenderer>().sprite = ENBig;
                SubTitle.GetComponent<SpriteRenderer>().sprite = ENSmall;
                break;

            case 2:
                BigTitle.GetComponent<SpriteRenderer>().sprite = CN_SBig;
                SubTitle.GetComponent<SpriteRenderer>().sprite = CN_SSmall;
                break;
            case 3:
                BigTitle.GetComponent<SpriteRenderer>().sprite = CN_TBig;
                SubTitle.GetComponent<SpriteRenderer>().sprite = CN_TSmall;
                break;
            case 4:
                BigTitle.GetComponent<SpriteRenderer>().sprite = JPBig;
                SubTitle.GetComponent<SpriteRenderer>().sprite = JPSmall;
                break;
            case 5:
                BigTitle.GetComponent<SpriteRenderer>().sprite = INDBig;
                SubTitle.GetComponent<SpriteRenderer>().sprite = INDSmall;
                break;
            case 6:
                BigTitle.GetComponent<SpriteRenderer>().sprite = ThaiBig;
                SubTitle.GetComponent<SpriteRenderer>().sprite = ThaiSmall;
                break;
        }


	}

    public void BigTitleFinish()
    {
        // RightLine gets a negative x scale, which mirrors it, so the two lines form a mirrored
        // pair over 1.5 seconds.
        LeanTween.scale(RightLine, new Vector3(-5f, 8f, 1f), 1.5f);
		LeanTween.scale(LeftLine, new Vector3(5f, 8f, 1f), 1.5f).setOnComplete(LineFinish);
    }

    public void LineFinish()
    {
        LeanTween.alpha(SubTitle, 1f, 1f).setOnComplete(SubTitleFinish);
    }

    public void SubTitleFinish()
    {
        StartCoroutine(DelayFadeOut());
    }

    IEnumerator DelayFadeOut()
    {
        yield return new WaitForSeconds(1f);
        // FadeOut and LoadLevel start on the same frame, so the level load overlaps the 1.5-second
        // fade.
        FadeOut();
        LevelController.LoadLevel();
    }

    public void FadeOut()
    {
        LeanTween.alpha(SubTitle, 0f, 1.5f);
        LeanTween.alpha(BigTitle, 0f, 1.5f);
        LeanTween.alpha(LeftLine, 0f, 1.5f);
        LeanTween.alpha(RightLine, 0f, 1.5f);
		// The object is destroyed after 4 seconds, which gives the 1.5-second fades time to
		// finish.
		Destroy(this.gameObject,4f);
    }
}
