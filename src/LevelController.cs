/*
 * Sets up a level at start: it caps the frame rate at 30, reads the screen size and unlocked
 * level, and sizes both cameras to match. LoadLevel fades the UI filter and then fades the chapter
 * title.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {

    protected int CurrenSceneLevel;
    public UIController UICont;
    public ChapterTitle Title;

    public Vector3[] PlayerPosition;
    public Vector3[] CameraPosition;

    public GameObject Uri;
    public Animator UriAnimator;
    public GameObject Camera;

    public Camera Maincamera;
    public Camera UIcamera;

    public GameObject[] Level;
    protected string ScreenSize;
    protected int CurrentUnlockedLevel;
    public CheckpointManager CK;

    public bool Level7;
    private void Awake()
    {
        Application.targetFrameRate = 30;
    }

	// Use this for initialization
	protected virtual void Start () {
        ScreenSize = PlayerPrefs.GetString("ScreenSize");

        CurrentUnlockedLevel = PlayerPrefs.GetInt("UnlockedLevel");

        // These sizes (13.45, 16 and 11) are the same targets CameraAnimation.ReturnGamePlay eases
        // back to; the Level7 flag raises the 4:3 size to 18.
        if (ScreenSize == "16:9")
        {
            Maincamera.orthographicSize = 13.45f;
            UIcamera.orthographicSize = 13.45f;
        }
        else if (ScreenSize == "4:3")
        {
            if (Level7)
            {
                Maincamera.orthographicSize = 18f;
                UIcamera.orthographicSize = 18f;
            }
            else
            {
                Maincamera.orthographicSize = 16f;
                UIcamera.orthographicSize = 16f;
            }
        }
        else if (ScreenSize == "IphoneX")
        {
            Maincamera.orthographicSize = 11f;
            UIcamera.orthographicSize = 11f;
        }

	}

    public virtual void LoadLevel()
    {
        UICont.FilterFadeOut(FinishFadeOut);
    }

    protected virtual void FinishFadeOut()
    {
        // ChapterTitle's DelayFadeOut also calls FadeOut just before LoadLevel, so the title may
        // receive it twice.
        Title.FadeOut();
    }

}
