/*
 * Drives one camera object: a damped slide to a target x and y set by the MoveNextScene methods, a
 * short random shake, tweens of two bar objects, and a coroutine that eases MainCamera's size and
 * position back. Update runs the shake first and then the slide each frame, and both write the
 * same transform. The screen size string read once in Awake picks the bar offsets and zoom
 * targets; a value that matches none of the branches makes those calls do nothing.
 */
using UnityEngine;
using System.Collections;

public class CameraAnimation : MonoBehaviour
{
    public Camera MainCamera;
    public GameObject TopBar;
    public GameObject BtmBar;

    private Vector3 originPosition;
    private Quaternion originRotation;
    private float shake_decay;
    private float shake_intensity;
    protected float sizeVelocity;
	/// <summary>
	/// Damping state for SmoothDamp, shared by the scene slide in Update and the position easing in
	/// ReturnGamePlay; it carries speed from one call to the next, so both paths draw on the same
	/// value.
	/// </summary>
	protected Vector3 velocity = Vector3.zero;
    private float CamereXPosition;
    private float CamereYPosition;
    private float CameraSpeed = 1f;
    /// <summary>
    /// Set by every MoveNextScene variant and cleared by ForceNextSceneStop or when Update sees x
    /// arrive; while it is true, Update keeps damping toward the stored target.
    /// </summary>
    private bool B_nextscene;
    protected string ScreenSize;

    public void MoveNextScene(int SceneNumber)
    {
        // Scene numbers map to x in steps of 48: scene 0 gives 0 and scene 2 gives 96. y keeps its
        // current value, so the slide is horizontal.
        CamereXPosition = SceneNumber * 16 * 3;
        CamereYPosition = transform.localPosition.y;
        CameraSpeed = 1f;
        B_nextscene = true;
    }

    public void MoveNextSceneHardcode(float Xpositon)
    {
        CamereXPosition = Xpositon;
        CamereYPosition = transform.localPosition.y;
        CameraSpeed = 1f;
        B_nextscene = true;
    }

    public void MoveNextSceneHardcodeY(float Xpositon, float Yposition)
    {
        CamereXPosition = Xpositon;
        CamereYPosition = Yposition;
        CameraSpeed = 1f;
        B_nextscene = true;
    }

    /// <summary>
    /// Same as the one-argument form, but the last argument becomes the SmoothDamp smooth time, so
    /// a larger value gives a slower slide.
    /// </summary>
    public void MoveNextSceneHardcode(float Xpositon, float cameraspeed)
    {
        CamereXPosition = Xpositon;
        CamereYPosition = transform.localPosition.y;
        CameraSpeed = cameraspeed;
        B_nextscene = true;
    }

	// Use this for initialization
    void Awake()
    {
        // Read once here; the cinematic and zoom methods compare it against three fixed strings.
        ScreenSize = PlayerPrefs.GetString("ScreenSize");
	}

    protected virtual void Start()
    {
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        
        if (shake_intensity > 0)
        {
            // Each shaken frame is offset from the pose saved by Shake or Earthquake, not from the
            // last frame, so the jitter does not drift.
            transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
            transform.rotation = new Quaternion(
            originRotation.x + Random.Range(-shake_intensity, shake_intensity) * 0.05f,
            originRotation.y,
            originRotation.z,
            originRotation.w + Random.Range(-shake_intensity, shake_intensity) * 0.01f);
            // The shake lasts intensity / decay frames: 0.1 / 0.01 is about 10 frames for Shake,
            // and 0.5 / 0.01 is about 50 frames for Earthquake; then the camera goes back.
            shake_intensity -= shake_decay;
            if (shake_intensity <= 0)
            {
                transform.position = originPosition;
                transform.rotation = originRotation;
            }
        }

         if (B_nextscene)
        {
            transform.localPosition = Vector3.SmoothDamp(transform.localPosition,new Vector3(CamereXPosition,CamereYPosition,transform.localPosition.z),ref velocity,CameraSpeed);
        }
		 // Arrival is judged on x alone, within 0.1 units, and that clears the slide flag.
		 if (Mathf.Abs(transform.localPosition.x-CamereXPosition) <= 0.1f)
		{
			B_nextscene = false;
		}
    }

    public void ForceNextSceneStop()
    {
        B_nextscene = false;
    }

    public void Shake()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = 0.1f;
        shake_decay = 0.01f;
    }

    public void StopShake()
    {
        shake_intensity = 0;
    }

    public void Earthquake()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = 0.5f;
        shake_decay = 0.01f;
    }

    public void StartCinematic()
    {
        // Moves both bars over one second to 13 and -13 on 16:9, or 16 and -16 on 4:3.
        // EndCinematic uses 16 and 20, further from the centre, and IphoneX moves nothing in
        // either method.
        if (ScreenSize == "16:9")
        {
            LeanTween.moveLocalY(TopBar, 13f, 1f);
            LeanTween.moveLocalY(BtmBar, -13f, 1f);
        }
        else if (ScreenSize == "4:3")
        {
            LeanTween.moveLocalY(TopBar, 16f, 1f);
            LeanTween.moveLocalY(BtmBar, -16f, 1f);
        }
        else if (ScreenSize == "IphoneX")
        {

        }
    }

    public void EndCinematic()
    {
        if (ScreenSize == "16:9")
        {
            LeanTween.moveLocalY(TopBar, 16f, 1f);
            LeanTween.moveLocalY(BtmBar, -16f, 1f);
        }
        else if (ScreenSize == "4:3")
        {
            LeanTween.moveLocalY(TopBar, 20f, 1f);
            LeanTween.moveLocalY(BtmBar, -20f, 1f);
        }
        else if (ScreenSize == "IphoneX")
        {

        }
    }

    protected IEnumerator ReturnGamePlay()
    {
        if (ScreenSize == "16:9")
        {
            // SmoothDamp only nears its target, so each loop stops just under it (13.44 against
            // 13.45 here). A size already at or above the threshold skips the loop, which leaves
            // the position unchanged too.
            while (MainCamera.orthographicSize < 13.44f)
            {

                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13.45f, ref sizeVelocity, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 1.5f);
                yield return null;
            }

        }
        else if (ScreenSize == "4:3")
        {
            while (MainCamera.orthographicSize < 15.9f)
            {

                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 16f, ref sizeVelocity, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 1.5f);
                yield return null;
            }

        }
        else if (ScreenSize == "IphoneX")
        {
            while (MainCamera.orthographicSize < 10.99f)
            {

                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 11f, ref sizeVelocity, 1.5f);
               MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 1.5f);
                yield return null;
            }
        }
    }
}
