/*
 * Restores level 2 from the saved "Level2" step, 0 to 4, written by the checkpoint and event
 * managers. Start places Uri and the camera at the matching PlayerPosition/CameraPosition entry
 * and restores the moon and background scroll. For steps 1, 2 and 4 it hides that step's
 * checkpoint object. FinishFadeOut then re-enables the hidden checkpoint and fades the UI in, or,
 * for step 0, starts the opening cinematic and, for step 3, unpauses Uri. A step outside 0 to 4
 * matches no case, so nothing is moved.
 */
using UnityEngine;
using System.Collections;

public class Level2_LevelController : LevelController {

    public GameObject Moon;
    public GameObject BackGround;
    public Level2_AudioManager AM;
    public GameObject[] CheckPoint;

    public int _level;
    public Animator UriAnimator2;
    public GameObject Uriarm;
    public GameObject Uribody;
    public GameObject Uricape;
    public GameObject Urihead;
    public GameObject Urileg;

    protected override void Start()
    {
        base.Start();
        // Example: _level 0 stores 2.
        PlayerPrefs.SetInt("Lastplaylevel", _level + 2);
        CurrenSceneLevel = PlayerPrefs.GetInt("Level2");
        switch (CurrenSceneLevel)
        {
            // At step 0 Uri's body parts are hidden. Level2_UriAnimation re-enables them after the
            // first cinematic, and the camera starts zoomed in at orthographic size 5.
            case 0:
                Uriarm.SetActive(false);
                Uribody.SetActive(false);
                Uricape.SetActive(false);
                Urihead.SetActive(false);
                Urileg.SetActive(false);
                Camera.GetComponent<CameraAnimation>().StartCinematic();
                Maincamera.orthographicSize = 5;
                UriAnimator.SetBool("Level2Cinematic", true);
                UriAnimator.SetTrigger("LV2Cinematic1");
                Uri.transform.localPosition = PlayerPosition[0];
                Camera.transform.localPosition = CameraPosition[0];
                break;
            case 1:
                Uri.transform.localPosition = PlayerPosition[1];
                Camera.transform.localPosition = CameraPosition[1];
                // The checkpoint stays inactive until FinishFadeOut turns it back on.
                CheckPoint[1].SetActive(false);
                break;
            case 2:
                Uri.transform.localPosition = PlayerPosition[2];
                Camera.transform.localPosition = CameraPosition[2];
                CheckPoint[2].SetActive(false);
                CK.SetStep(2);
                break;
            case 3:
                AM.PlayCinematic();
                Camera.GetComponent<CameraAnimation>().StartCinematic();
                Uri.transform.localPosition = PlayerPosition[3];
                Camera.transform.localPosition = CameraPosition[3];
                Moon.GetComponent<ParallaxScroll>().MoveNextScene(2);
                // Steps 3 and 4 put the background at x 96 and 110, paired with moon scroll steps
                // 2 and 3.
                BackGround.transform.localPosition = new Vector3(96, 8, 1.70f);
                break;
            case 4:
                Uri.transform.localPosition = PlayerPosition[4];
                Camera.transform.localPosition = CameraPosition[4];
                // Same "IphoneX" widening to size 13 as Event4, applied to both cameras.
                if (ScreenSize == "IphoneX")
                {
                    Maincamera.orthographicSize = 13;
                    UIcamera.orthographicSize = 13;
                }
                Moon.GetComponent<ParallaxScroll>().MoveNextScene(3);
                BackGround.transform.localPosition = new Vector3(110, 8, 1.70f);
                CheckPoint[4].SetActive(false);
                break;
        }

    }

    public override void LoadLevel()
    {
        base.LoadLevel();
    }

    IEnumerator StartCinematicDelay()
    {
        yield return new WaitForSeconds(1f);
        UriAnimator2.SetTrigger("StartCinematic");
    }

    protected override void FinishFadeOut()
    {
        base.FinishFadeOut();
        switch (CurrenSceneLevel)
        {
            case 0:
                // At step 0 the second animator gets "StartCinematic" one second after the fade
                // finishes.
                StartCoroutine(StartCinematicDelay());
                UriAnimator.SetTrigger("LV2Cinematic1");
                UriAnimator.SetBool("Level2Cinematic", false);
                break;
            case 1:
                CheckPoint[1].SetActive(true);
                UICont.UIFadeIn(true);
                break;
            case 2:
                CheckPoint[2].SetActive(true);
                UICont.UIFadeIn(true);
                break;
            case 3:
                // Step 3 resumes Uri, who was paused by the cinematic, and does not fade the UI
                // in.
                Uri.GetComponent<UriMovement>().UnPauseMovement();
                break;
            case 4:
                CheckPoint[4].SetActive(true);
                UICont.UIFadeIn(true);
                break;
        }
    }
}
