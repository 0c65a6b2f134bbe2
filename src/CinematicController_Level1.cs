/*
 * Chooses the starting camera layout from the main camera's aspect ratio, then starts the opening
 * cinematic. Ratios of 2.1 and up (for example 2.17) take the first branch, 1.7 and up (16:9 is
 * about 1.78) the second, and below 1.5 (4:3 is about 1.33) the third. Ratios from 1.5 up to 1.7
 * keep the scene's own values. The UI camera sizes 11, 13.45 and 16 match the sizes
 * CameraAnimation_Level1.Cinematic1 later zooms the main camera to.
 */
using UnityEngine;

public class CinematicController_Level1 : CinematicController {

    public UIController UICont;
    public Animator PlayerAnimator;
    public ChapterTitle Title;

    private string ScreenSize;

    public Camera Maincamera;
    public Camera UIcamera;

    public CameraAnimation_Level1 cameraanimation1;
    private void Start()
    {
        if(Camera.main.aspect>=2.1)
        {
            Maincamera.orthographicSize = 4f;
            Maincamera.transform.localPosition = new Vector3(-15f, 0f, 0f);
            Maincamera.transform.parent.localPosition = new Vector3(-66.9f, -5.5f, -20f);
            UIcamera.orthographicSize = 11f;
        }
        else if (Camera.main.aspect >= 1.7)
        {
            Maincamera.orthographicSize = 5f;
            Maincamera.transform.localPosition = new Vector3(-15f, 0f, 0f);
            Maincamera.transform.parent.localPosition = new Vector3(-66.9f, -5.5f, -20f);
            UIcamera.orthographicSize = 13.45f;
        }
        else if (Camera.main.aspect < 1.5)
        {
            Maincamera.orthographicSize = 5f;
            Maincamera.transform.localPosition = new Vector3(-14f, 0f, 0f);
            Maincamera.transform.parent.localPosition = new Vector3(-69.7f, -5.5f, -20f);
            UIcamera.orthographicSize = 16f;
        }
        cameraanimation1.StartCinematic();
    }
}
