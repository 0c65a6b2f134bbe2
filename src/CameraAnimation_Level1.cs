/*
 * Drives the level's scripted camera moves on top of the shared CameraAnimation base.
 * Level1_Cinematic1 zooms the main camera out to a size chosen by the stored screen-size string
 * and recentres it, while a separate timer unpauses the player after five seconds.
 * Level1_Cinematic2 only stores a target and sets a flag; the pan itself then runs in FixedUpdate.
 * The zoom and the pan both pass the inherited velocity field to SmoothDamp by ref.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraAnimation_Level1 : CameraAnimation
{
    private float StepCinematic1;
    private bool b_StartCinematic;
    private bool b_CameraPaneUp;
    public UriMovement Player;
    /// <summary>
    /// Velocity state that Mathf.SmoothDamp carries between frames for the orthographic size, kept
    /// apart from the position velocity.
    /// </summary>
    private float size;
    private Vector3 PaneUPPosition;

    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Runs every physics step once b_CameraPaneUp is set. The x coordinate is kept and only y and
    /// z ease toward PaneUPPosition, with a 1.8 s smooth time.
    /// </summary>
    public void FixedUpdate()
    {
        if (b_CameraPaneUp)
        {
            MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(MainCamera.transform.localPosition.x,PaneUPPosition.y,PaneUPPosition.z), ref velocity, 1.8f);
        }
    }

    public void Level1_Cinematic2(Vector3 Position)
    {
        StartCinematic();
        PaneUPPosition = Position;
        b_CameraPaneUp = true;
    }
    /// <summary>
    /// Both coroutines start together, so the player is unpaused five seconds after the call
    /// whether or not the zoom has finished.
    /// </summary>
    public void Level1_Cinematic1()
    {
        StartCoroutine(Cinematic1());
        StartCoroutine(UnpausePlayer());
    }

    IEnumerator Cinematic1()
    {
        // SmoothDamp only approaches its target, so each loop stops just short of it (10.99 for a
        // target of 11) or it would not end. If ScreenSize matches none of the three strings,
        // nothing moves and EndCinematic is not called.
        if (ScreenSize == "IphoneX")
        {
            while (MainCamera.orthographicSize < 10.99f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 11, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 1.5f);
                yield return new WaitForSeconds(0f);
            }
            EndCinematic();
        }
        else if (ScreenSize == "16:9")
        {
            while (MainCamera.orthographicSize < 13.44f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13.45f, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 1.5f);
                yield return new WaitForSeconds(0f);
            }
            EndCinematic();
        }
        else if (ScreenSize == "4:3")
        {
            while (MainCamera.orthographicSize < 15.99f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 16, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 1.5f);
                yield return new WaitForSeconds(0f);
            }
            EndCinematic();
        }     
    }
    IEnumerator UnpausePlayer()
    {
        yield return new WaitForSeconds(5f);
        Player.UnPauseMovement();
    }
}
