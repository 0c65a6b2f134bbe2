/*
 * Places camera and player at the start of level 4 according to the stage saved under "Level4",
 * then arms that stage's checkpoint after the opening fade. Start indexes CameraPosition,
 * PlayerPosition and CheckPoint with the stage, and for stages 0 to 4 it turns that checkpoint
 * off. FinishFadeOut turns it back on and starts the stage's own action, such as the thief run and
 * delayed camera start for stage 0. Stages 0 and 1 disable the PauseFunction collider and swap the
 * pause sprites; stages 2 to 5 set the pause control draggable instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level4_LevelSelector : LevelController {

    public SpriteRenderer Pause;
    public Sprite PauseSprite, UnpauseSprite;
    public Level4_Theif Theif;

    public Level4_CameraAnimation CameraAniamtion4;
    public UIPause uiPause;
    // Loading setting

    public Level4_Theif Scene5Theif;

    public GameObject[] CheckPoint;

    public GameObject VirtualWall2;

    public int _level;

    public GameObject PauseFunction;

    protected override void Start()
    {
        base.Start();
        // Stored as _level + 2, so a _level of 2 writes 4.
        PlayerPrefs.SetInt("Lastplaylevel", _level + 2);
        // GetInt returns 0 when "Level4" was never saved, so a first play runs case 0. A value
        // outside 0 to 5 matches no case and leaves camera and player where they are.
        CurrenSceneLevel = PlayerPrefs.GetInt("Level4");

        switch (CurrenSceneLevel)
        {
            case 0:
                PauseFunction.GetComponent<BoxCollider>().enabled = false;
                Pause.sprite = PauseSprite;
                uiPause.ChangeSprite(PauseSprite, UnpauseSprite);
                // Only stage 0 resets the orthographic size and the main camera's local offset.
                Maincamera.orthographicSize = 5f;
                Maincamera.transform.localPosition = new Vector3(-0.5f, 0f, 0f);
                Camera.transform.localPosition = CameraPosition[CurrenSceneLevel];
                Uri.transform.localPosition = PlayerPosition[CurrenSceneLevel];
                CheckPoint[0].SetActive(false);
                CameraAniamtion4.StartCinematic();
                // This overrides the camera position assigned a few lines up, so it must stay
                // after that assignment.
                if (this.ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(0, -2, 0);
                }
                break;
            case 1:
                PauseFunction.GetComponent<BoxCollider>().enabled = false;
                VirtualWall2.SetActive(true);
                Pause.sprite = PauseSprite;
                uiPause.ChangeSprite(PauseSprite, UnpauseSprite);
                Camera.transform.localPosition = CameraPosition[CurrenSceneLevel];
                Uri.transform.localPosition = PlayerPosition[CurrenSceneLevel];
                CheckPoint[1].SetActive(false);
                break;
            case 2:
                uiPause.B_Dragable = true;
                Camera.transform.localPosition = CameraPosition[CurrenSceneLevel];
                Uri.transform.localPosition = PlayerPosition[CurrenSceneLevel];
                CheckPoint[2].SetActive(false);
                break;
            case 3:
                uiPause.B_Dragable = true;
                Camera.transform.localPosition = CameraPosition[CurrenSceneLevel];
                Uri.transform.localPosition = PlayerPosition[CurrenSceneLevel];
                CheckPoint[3].SetActive(false);
                break;
            case 4:
                uiPause.B_Dragable = true;
                Camera.transform.localPosition = CameraPosition[CurrenSceneLevel];
                Uri.transform.localPosition = PlayerPosition[CurrenSceneLevel];
                CheckPoint[4].SetActive(false);
                break;
            // Stage 5 turns no checkpoint off here, but FinishFadeOut still turns CheckPoint[5]
            // on.
            case 5:
                uiPause.B_Dragable = true;
                CameraAniamtion4.StartCinematic();
                CameraAniamtion4.TreeScene();
                Camera.transform.localPosition = CameraPosition[CurrenSceneLevel];
                Uri.transform.localPosition = PlayerPosition[CurrenSceneLevel];
                break;
        }
    }

    /// <summary>
    /// Started from FinishFadeOut's stage-0 case. Four seconds after the thief starts running, it
    /// plays Level4_Starting and fades the UI in with arguments true and 2.
    /// </summary>
    IEnumerator DelayPlayerRun()
    {
        yield return new WaitForSeconds(4f);
        CameraAniamtion4.Level4_Starting();
        UICont.UIFadeIn(true, 2);
    }

    
    protected override void FinishFadeOut()
    {
        // Base handling runs first, then the stage's checkpoint is re-enabled.
        base.FinishFadeOut();
        switch (CurrenSceneLevel)
        {
            case 0:
                CheckPoint[0].SetActive(true);
                Theif.Run();
                StartCoroutine(DelayPlayerRun());
                break;
            case 1:
                CheckPoint[1].SetActive(true);
                break;
            case 2:
                CheckPoint[2].SetActive(true);
                break;
            case 3:
                CheckPoint[3].SetActive(true);
                break;
            case 4:
                CheckPoint[4].SetActive(true);
                break;
            case 5:
                CheckPoint[5].SetActive(true);
                // Level4_EventManager.Scene4Event2 sets the same flag during play; here it is set
                // for a run that resumes at stage 5.
                Scene5Theif.B_Start = true;
                Uri.GetComponent<UriMovement>().UnPauseMovement();
                break;
        }

        
    }
}
