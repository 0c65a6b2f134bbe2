using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sets up the tutorial scene from a saved checkpoint index: music, player position, and camera and
/// UI positions per screen size. After the fade-out it starts the matching step. The index is read
/// in Start and kept in CurrenSceneLevel, and FinishFadeOut relies on it.
/// </summary>
public class Tutorial_LevelController : LevelController {

    public Tutorial_Hint Hint;
    public GameObject ExitDoor;
    public GameObject WhiteFilter;
    public AudioSource BGMusic;
    public GameObject ResetObject;
    public GameObject FeithbarObject;
    public GameObject PauseObject;

    public int _level;

    protected override void Start()
    {
        base.Start();
        // A _level of 0 stores 2.
        PlayerPrefs.SetInt("Lastplaylevel", _level + 2);
        // The checkpoint index comes from the "Level1" key. A missing key reads as 0, which gives
        // the first setup.
        CurrenSceneLevel = PlayerPrefs.GetInt("Level1");

        switch (CurrenSceneLevel)
        {
            case 0:
                BGMusic.Play();
                Uri.transform.localPosition = PlayerPosition[0];
                // 16:9 and IphoneX share the same positions, while 4:3 uses its own literal camera
                // position instead of CameraPosition[0]. Any other string leaves the hint, camera
                // and UI where the scene put them.
                if(ScreenSize=="16:9")
                {
                    Hint.transform.localPosition = new Vector3(-202f, -1f, 20f);
                    Camera.transform.localPosition = CameraPosition[0];
                    ResetObject.GetComponent<UIReset>().SetInitialPosition(new Vector3(7f,-6.4f,1f));
                    FeithbarObject.GetComponent<UIFeithBar>().SetInitialPosition(new Vector3(6f, -4.9f, 1f));
                    PauseObject.GetComponent<UIPause>().SetInitialPosition(new Vector3(14.7f, -9f, 1f));
                }
                else if(ScreenSize=="4:3")
                {
                    Hint.transform.localPosition = new Vector3(-202f, -1f, 20f);
                    Camera.transform.localPosition = new Vector3(-213.5f, -5.5f, -20f);
                    ResetObject.GetComponent<UIReset>().SetInitialPosition(new Vector3(9.4f, -6.25f, 1f));
                    FeithbarObject.GetComponent<UIFeithBar>().SetInitialPosition(new Vector3(8.4f, -4.75f, 1f));
                    PauseObject.GetComponent<UIPause>().SetInitialPosition(new Vector3(18f, -9f, 1f));
                }
                // A separate if rather than else-if, which works the same because the strings are
                // exclusive.
                if(ScreenSize=="IphoneX")
                {
                    Hint.transform.localPosition = new Vector3(-202f, -1f, 20f);
                    Camera.transform.localPosition = CameraPosition[0];
                    ResetObject.GetComponent<UIReset>().SetInitialPosition(new Vector3(7f, -6.4f, 1f));
                    FeithbarObject.GetComponent<UIFeithBar>().SetInitialPosition(new Vector3(6f, -4.9f, 1f));
                    PauseObject.GetComponent<UIPause>().SetInitialPosition(new Vector3(14.7f, -9f, 1f));
                }
                break;
            // Checkpoint 1 also turns on UI dragging.
            case 1:
                BGMusic.Play();
                Uri.transform.localPosition = PlayerPosition[1];
                if (ScreenSize == "16:9")
                {
                    Camera.transform.localPosition = CameraPosition[1];
                }
                else if(ScreenSize=="4:3")
                {
                    Camera.transform.localPosition = new Vector3(-160.5f, -5.5f, -20f);
                }
                else if(ScreenSize=="IphoneX")
                {
                    Camera.transform.localPosition = CameraPosition[1];
                }
                UICont.EnableDrag();
                break;
            // Checkpoint 2 hides the exit door. IphoneX gets its own camera position, and every
            // other ScreenSize uses CameraPosition[2].
            case 2:
                BGMusic.Play();
                ExitDoor.SetActive(false);
                Uri.transform.localPosition = PlayerPosition[2];
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(-115f, -3f, -20f);
                }
                else
                {
                    Camera.transform.localPosition = CameraPosition[2];
                }
                break;
            // Checkpoint 3 sets no position and plays no music. It only makes the white filter
            // fully opaque, and FinishFadeOut then loads build index 10.
            case 3:
                WhiteFilter.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                break;
        }
    }

    public override void LoadLevel()
    {
        base.LoadLevel();
    }
    /// <summary>
    /// Runs after the base fade-out finishes. Checkpoint 0 starts the first hint, 1 and 2 hand
    /// control back to Uri, and 3 moves to scene 10. Any other index does nothing.
    /// </summary>
    protected override void FinishFadeOut()
    {
        base.FinishFadeOut();
        switch (CurrenSceneLevel)
        {
            case 0:
                Hint.StartHint1();
                break;
            case 1:
                Uri.GetComponent<UriMovement>().UnPauseMovement();
                break;
            case 2:
                Uri.GetComponent<UriMovement>().UnPauseMovement();
                break;
            case 3:
                SceneManager.LoadScene(10);
                break;
        }
    }
}
