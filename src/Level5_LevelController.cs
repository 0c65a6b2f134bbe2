/*
 * Restores the fifth level's scene from a saved checkpoint index, then re-arms that checkpoint or
 * frees the player once the screen fade-out ends. Start reads the index from PlayerPrefs into
 * CurrenSceneLevel and places Uri and the camera from the PlayerPosition and CameraPosition
 * arrays. FinishFadeOut later switches on the same stored value. For indices 1 to 3 and 5 to 8,
 * the matching CheckPoint is switched off in Start and back on in FinishFadeOut, so it stays
 * inactive until the fade-out ends. Index 0 plays the opening cinematic, and indices 5 to 8 start
 * the second music track.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Level5_LevelController : LevelController
{
    public SpriteRenderer ExitRenderer;
    public Sprite ExitSprite;
    public UIExit uiExit;
    public GameObject[] CheckPoint;
    public GameObject Cat;
    public int _level;
    public Level5_AudioManager AM;

    protected override void Start()
    {
        base.Start();
        // Stores the last played level as _level + 2; for example, a _level of 5 set in the
        // inspector stores 7.
        PlayerPrefs.SetInt("Lastplaylevel", _level + 2);
        // GetInt returns 0 when the "Level5" key is missing, so a fresh start takes the cinematic
        // case. A value outside 0 to 8 matches no case and leaves Uri and the camera where the
        // scene placed them.
        CurrenSceneLevel = PlayerPrefs.GetInt("Level5");

        switch (CurrenSceneLevel)
        {
            case 0:
                uiExit.InitialLayer = 2;
                Uri.GetComponent<UriMovement>().ShadowLayer = true;
                ExitRenderer.sprite = ExitSprite;
                uiExit.B_Dragable = false;
                // Case 0 fixes the exit's layer and sprite, makes it non-draggable and zooms the
                // main camera to orthographic size 5 at a set position for the opening cinematic.
                Maincamera.orthographicSize = 5;
                Maincamera.transform.localPosition = new Vector3(-6, -1.4f, 0);
                // The Level5Cinematic bool stays true until Level5_UriAnimation clears it.
                // LV5Cinematic1 is triggered here and again in FinishFadeOut.
                UriAnimator.SetBool("Level5Cinematic",true);
                UriAnimator.SetTrigger("LV5Cinematic1");
                Uri.transform.localPosition = PlayerPosition[0];
                Camera.transform.localPosition = CameraPosition[0];
                Cat.SetActive(true);
                // On the "IphoneX" screen size the camera's y is forced to -2.5 while x and z are
                // kept. Each case does this only after assigning CameraPosition, so the override
                // must stay after that assignment.
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, -2.5f, Camera.transform.localPosition.z);
                }
                break;

            case 1:
                // CheckPoint[1] stays inactive until FinishFadeOut turns it back on.
                CheckPoint[1].SetActive(false);
                Uri.transform.localPosition = PlayerPosition[1];
                Camera.transform.localPosition = CameraPosition[1];
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, -2.5f, Camera.transform.localPosition.z);
                }
                break;

            case 2:
                CheckPoint[2].SetActive(false);
                Uri.transform.localPosition = PlayerPosition[2];
                Camera.transform.localPosition = CameraPosition[2];
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, -2.5f, Camera.transform.localPosition.z);
                }
                break;

            case 3:
                CheckPoint[3].SetActive(false);
                Uri.transform.localPosition = PlayerPosition[3];
                Camera.transform.localPosition = CameraPosition[3];
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, -2.5f, Camera.transform.localPosition.z);
                }
                break;

            case 4:
                // Index 4 switches off no checkpoint; its FinishFadeOut case unpauses movement
                // instead.
                Uri.transform.localPosition = PlayerPosition[4];
                Camera.transform.localPosition = CameraPosition[4];
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, -2.5f, Camera.transform.localPosition.z);
                }
                break;

            case 5:
                // Indices 5 to 8 start the second music track as soon as the scene loads.
                AM.ActivateMusic2();
                CheckPoint[5].SetActive(false);
                Uri.transform.localPosition = PlayerPosition[5];
                Camera.transform.localPosition = CameraPosition[5];
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, -2.5f, Camera.transform.localPosition.z);
                }
                break;

            case 6:
                AM.ActivateMusic2();
                CheckPoint[6].SetActive(false);
                Uri.transform.localPosition = PlayerPosition[6];
                Camera.transform.localPosition = CameraPosition[6];
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, -2.5f, Camera.transform.localPosition.z);
                }
                break;

            case 7:
                AM.ActivateMusic2();
                CheckPoint[7].SetActive(false);
                Uri.transform.localPosition = PlayerPosition[7];
                Camera.transform.localPosition = CameraPosition[7];
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, -2.5f, Camera.transform.localPosition.z);
                }
                break;

            case 8:
                AM.ActivateMusic2();
                CheckPoint[8].SetActive(false);
                Uri.transform.localPosition = PlayerPosition[8];
                Camera.transform.localPosition = CameraPosition[8];
                if (ScreenSize == "IphoneX")
                {
                    Camera.transform.localPosition = new Vector3(Camera.transform.localPosition.x, -2.5f, Camera.transform.localPosition.z);
                }
                break;
        }
    }

    /// <summary>
    /// Switches on the CurrenSceneLevel value read in Start, so Start must have run first. Case 0
    /// enables CheckPoint[0], which Start never disabled.
    /// </summary>
    protected override void FinishFadeOut()
    {
        base.FinishFadeOut();
        switch (CurrenSceneLevel)
        {
            case 0:
                UriAnimator.SetTrigger("LV5Cinematic1");
                CheckPoint[0].SetActive(true);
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
                // This is the only case here that unpauses Uri's movement, because index 4 has no
                // checkpoint to re-enable.
                Uri.GetComponent<UriMovement>().UnPauseMovement();
                break;

            case 5:
                CheckPoint[5].SetActive(true);
                break;

            case 6:
                CheckPoint[6].SetActive(true);
                break;

            case 7:
                CheckPoint[7].SetActive(true);
                break;

            case 8:
                CheckPoint[8].SetActive(true);
                break;
        }
    }
}
