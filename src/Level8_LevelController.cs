/*
 * Restores level 8 from the checkpoint number stored under the PlayerPrefs key "Level8", which
 * Level8_EventManager writes as the player advances. Start reads it once into CurrenSceneLevel
 * and, for most values, hides that checkpoint's CheckPoint object, places the camera and player at
 * the matching CameraPosition and PlayerPosition entries, sets the lotus entrance and calls
 * AM.FadeInBGM, with camera changes for the IphoneX layout. FinishFadeOut later switches on the
 * same number to re-enable the checkpoint, resume movement or start the next animation, so both
 * switches must stay in step. A value of 0 runs the escalator opening instead.
 */
using System.Collections;
using UnityEngine;

public class Level8_LevelController : LevelController
{
    public int _level; //level 順序見表
    public GameObject Escalator;
    public Level8_CameraAnimation CameraAnimation;
    /// <summary>
    /// Indexed by checkpoint number 0 to 11, so it needs at least twelve entries; checkpoint 12
    /// uses none.
    /// </summary>
    public GameObject[] CheckPoint;
    public Level8_Lotus TreeSceneLotus;
    public SpriteRenderer Sky;
    public GameObject MusicPlatform;
    public Level8_LotusEntrance LotusEntrance;
    public Level8_AudioManager AM;

    protected override void Start()
    {
        base.Start();
        // Stores _level + 2 as "Lastplaylevel"; for example, a _level of 6 saves 8.
        PlayerPrefs.SetInt("Lastplaylevel", _level + 2); 
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first visit takes the escalator
        // opening in case 0.
        CurrenSceneLevel = PlayerPrefs.GetInt("Level8");
        switch (CurrenSceneLevel)
        {
            case 0:
                // Case 0 sets the main camera to size 5; the IphoneX branch also lifts the follow
                // camera to y = -3 and places the main camera at y = -5 instead of -8.
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, -3, Camera.transform.localPosition.z);
                    Maincamera.orthographicSize = 5;
                    Maincamera.transform.localPosition = new Vector3(-10, -5f, 0);
                }
                else
                {
                    Maincamera.orthographicSize = 5;
                    Maincamera.transform.localPosition = new Vector3(-10, -8, 0);
                }
                // Parenting to the escalator makes Uri ride it during the tween started in
                // FinishFadeOut; EscalatorComplete removes the parent again.
                Uri.transform.parent = Escalator.transform; // 坐電梯
                break;

            case 1:
                // The checkpoint object stays inactive while the restored scene fades in and is
                // switched back on by FinishFadeOut for the same number.
                CheckPoint[1].SetActive(false);
                Camera.transform.localPosition = CameraPosition[1];
                Uri.transform.localPosition = PlayerPosition[1];
                AM.FadeInBGM();
                // For cases 1, 2, 4 and 5 the IphoneX change sets the camera's y to -3 outright,
                // replacing the stored y.
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, -3, Camera.transform.localPosition.z);
                }
                break;

            case 2:
                CheckPoint[2].SetActive(false);
                Camera.transform.localPosition = CameraPosition[2];
                Uri.transform.localPosition = PlayerPosition[2];
                AM.FadeInBGM();
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, -3, Camera.transform.localPosition.z);
                }
                break;

            case 3:
                CheckPoint[3].SetActive(false);
                Camera.transform.localPosition = CameraPosition[3];
                Uri.transform.localPosition = PlayerPosition[3];
                AM.FadeInBGM();
                break;

            case 4:
                // Case 4 hides no checkpoint; its FinishFadeOut branch unpauses movement instead.
                AM.FadeInSteam();
                CameraAnimation.StartCinematic();
                Camera.transform.localPosition = CameraPosition[4];
                Uri.transform.localPosition = PlayerPosition[4];
                AM.FadeInBGM();
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, -3, Camera.transform.localPosition.z);
                }
                break;

            case 5:
                CheckPoint[5].SetActive(false);
                // StartPosition is indexed by checkpoint minus 5: checkpoint 5 uses entry 0 and
                // checkpoint 11 uses entry 6, so it needs seven entries.
                LotusEntrance.gameObject.transform.localPosition = LotusEntrance.StartPosition[0];//for demo
                Camera.transform.localPosition = CameraPosition[5];
                Uri.transform.localPosition = PlayerPosition[5];
                AM.FadeInBGM();
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, -3, Camera.transform.localPosition.z);
                }
                break;

            case 6:
                CheckPoint[6].SetActive(false);
                LotusEntrance.gameObject.transform.localPosition = LotusEntrance.StartPosition[1];//for demo
                // Only case 6 turns MusicPlatform on; cases 6, 7, 9, 10 and 11 call TurnLeft,
                // while 5 and 8 do not.
                MusicPlatform.SetActive(true);
                Uri.GetComponent<UriMovement>().TurnLeft(true);
                Camera.transform.localPosition = CameraPosition[6];
                Uri.transform.localPosition = PlayerPosition[6];
                AM.FadeInBGM();
                if (ScreenSize == "IphoneX")
                {
                    // From case 6 through 10 the IphoneX change subtracts 3 from the stored y
                    // instead of setting -3; a stored y of 10 becomes 7.
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, Camera.transform.localPosition.y - 3, Camera.transform.localPosition.z);
                }
                break;

            case 7:
                AM.FadeInSteam();
                CheckPoint[7].SetActive(false);
                LotusEntrance.gameObject.transform.localPosition = LotusEntrance.StartPosition[2];//for demo
                Uri.GetComponent<UriMovement>().TurnLeft(true);
                Camera.transform.localPosition = CameraPosition[7];
                Uri.transform.localPosition = PlayerPosition[7];
                AM.FadeInBGM();
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, Camera.transform.localPosition.y - 3, Camera.transform.localPosition.z);
                }
                break;

            case 8:
                CheckPoint[8].SetActive(false);
                LotusEntrance.gameObject.transform.localPosition = LotusEntrance.StartPosition[3];//for demo
                Camera.transform.localPosition = CameraPosition[8];
                Uri.transform.localPosition = PlayerPosition[8];
                AM.FadeInBGM();
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, Camera.transform.localPosition.y - 3, Camera.transform.localPosition.z);
                }
                break;

            case 9:
                CheckPoint[9].SetActive(false);
                LotusEntrance.gameObject.transform.localPosition = LotusEntrance.StartPosition[4];//for demo
                Uri.GetComponent<UriMovement>().TurnLeft(true);
                Camera.transform.localPosition = CameraPosition[9];
                Uri.transform.localPosition = PlayerPosition[9];
                AM.FadeInBGM();
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, Camera.transform.localPosition.y - 3, Camera.transform.localPosition.z);
                }
                break;

            case 10:
                AM.FadeInSteam();
                LotusEntrance.gameObject.transform.localPosition = LotusEntrance.StartPosition[5];//for demo
                CheckPoint[10].SetActive(false);
                Uri.GetComponent<UriMovement>().TurnLeft(true);
                Camera.transform.localPosition = CameraPosition[10];
                Uri.transform.localPosition = PlayerPosition[10];
                AM.FadeInBGM();
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, Camera.transform.localPosition.y - 3, Camera.transform.localPosition.z);
                }
                break;

            case 11:
                LotusEntrance.gameObject.transform.localPosition = LotusEntrance.StartPosition[6];//for demo
                CheckPoint[11].SetActive(false);
                Uri.GetComponent<UriMovement>().TurnLeft(true);
                Camera.transform.localPosition = CameraPosition[11];
                Uri.transform.localPosition = PlayerPosition[11];
                AM.FadeInBGM();
                // At checkpoint 11 the IphoneX layout sets both main and UI cameras to size 13,
                // matching Level8_EventManager.Scene10_Event2.
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, Camera.transform.localPosition.y, Camera.transform.localPosition.z);
                    Maincamera.orthographicSize = 13;
                    UIcamera.orthographicSize = 13;
                }
                break;

            case 12:
                // Case 12 rebuilds the tree scene directly: grey sky, main camera at size 5 and
                // (-30, -9, 0), and LV8Cinematic3 with the cinematic flag set, the same setup
                // Level8_UriAnimation.FadeInFinish applies after its fade.
                CameraAnimation.StartCinematic();
                Sky.color = new Color32(111, 111, 111, 255);
                Camera.transform.localPosition = CameraPosition[12];
                Uri.transform.localPosition = PlayerPosition[12];
                Maincamera.orthographicSize = 5;
                Maincamera.transform.localPosition = new Vector3(-30, -9, 0);
                UriAnimator.SetBool("Level8Cinematic", true);
                UriAnimator.SetTrigger("LV8Cinematic3");
                TreeSceneLotus.TreeSceneStart();
                if (ScreenSize == "IphoneX")
                {
                }
                break;

            // Values outside 0 to 12 match no case in either switch, leaving only what the base
            // methods did.
            default:
                break;
        }
    }

    public override void LoadLevel()
    {
        base.LoadLevel();
    }

    protected override void FinishFadeOut()
    {
        // The base fade handling runs first, then the second half of the restore for the stored
        // checkpoint.
        base.FinishFadeOut();
        switch (CurrenSceneLevel)
        {
            case 0: //電梯下降
                AM.PlaySoundEffect(10);
                // Lowers the escalator to local y -12.7 over 3 seconds with Uri still parented,
                // then calls EscalatorComplete.
                LeanTween.moveLocalY(Escalator, -12.7f, 3f).setOnComplete(EscalatorComplete);
                break;

            case 1: // 青銅水晶
                CheckPoint[1].SetActive(true);
                break;

            case 2: // ＸＤＤＤＤ
                CheckPoint[2].SetActive(true);
                break;

            case 3: //小徑飛行///小徑跳水
                CheckPoint[3].SetActive(true);
                break;

            case 4:
                Uri.GetComponent<UriMovement>().UnPauseMovement();
                break;

            case 5://翻牆
                // For checkpoints 5 to 11, LotusEntrance.CompleteMove runs before the checkpoint
                // reappears; only case 6 also unpauses movement.
                LotusEntrance.CompleteMove();
                CheckPoint[5].SetActive(true);
                break;

            case 6://石塊晶彈
                LotusEntrance.CompleteMove();
                CheckPoint[6].SetActive(true);
                Uri.GetComponent<UriMovement>().UnPauseMovement();
                break;

            case 7://石塊way走到補色 
                LotusEntrance.CompleteMove();
                CheckPoint[7].SetActive(true);
                break;

            case 8://補色後尖刺突出 
                LotusEntrance.CompleteMove();
                CheckPoint[8].SetActive(true);
                break;

            case 9://尖刺後尖刺下落 
                LotusEntrance.CompleteMove();
                CheckPoint[9].SetActive(true);
                break;
            case 10:
                LotusEntrance.CompleteMove();
                CheckPoint[10].SetActive(true);
                break;
            case 11:
                LotusEntrance.CompleteMove();
                CheckPoint[11].SetActive(true);
                break;
            case 12://cinematic
                // Continues the tree cinematic with PlayerPreCredit and LV8Cinematic4, as
                // Level8_UriAnimation.FadeOutFinish does; Start already called TreeSceneStart for
                // this case.
                AM.PlayerPreCredit();
                UriAnimator.SetTrigger("LV8Cinematic4");
                break;

            default:
                break;
        }
    }

    private void EscalatorComplete()
    {
        // Runs when the escalator tween ends: unparents Uri so later movement no longer follows
        // the escalator, re-enables checkpoint 0 and starts the camera sequence after a 0.5 second
        // delay.
        CameraAnimation.Shake();//shake
        Uri.transform.parent = null;
        CheckPoint[0].SetActive(true);
        StartCoroutine(DelayCamera());
    }

    private IEnumerator DelayCamera()
    {
        yield return new WaitForSeconds(0.5f);
        CameraAnimation.Level8_Scene1();
    }
}
