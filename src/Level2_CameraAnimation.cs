/*
 * Level 2 camera moves, each run as a coroutine that eases with SmoothDamp. Cinematic1 zooms out
 * to a screen-size dependent size and moves this object toward (0, 0, -15). Cinematic2 zooms in to
 * 5 and moves the main camera to (22, 5.5, 0). The ending follows down to (22, -6.8, 0). The zooms
 * share the size velocity and the moves share the inherited velocity field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level2_CameraAnimation : CameraAnimation {
    private float size;

    public void Level2_Cinematic1End()
    {
        StartCoroutine(Cinematic1());
    }

    /// <summary>
    /// Returns the enumerator only; the caller must pass it to StartCoroutine. It stops at 12.99
    /// because SmoothDamp never quite reaches 13.
    /// </summary>
    public IEnumerator IphoneXLastScene()
    {
        while (MainCamera.orthographicSize < 12.99)
        {
            MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13f, ref size, 0.5f);
            yield return new WaitForSeconds(0f);

        }

    }

    /// <summary>
    /// This moves the script's own transform, not MainCamera.transform, with a 0.1 s smooth time.
    /// EndCinematic is called on every pass of the loop, after each frame's yield.
    /// </summary>
    IEnumerator Cinematic1()
    {
        if (ScreenSize == "IphoneX")
        {
            while (MainCamera.orthographicSize < 10.99)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 11f, ref size, 0.1f);
                transform.localPosition = Vector3.SmoothDamp(transform.localPosition,new Vector3(0f,0f,-15f), ref velocity, 0.1f);
                yield return new WaitForSeconds(0f);
                EndCinematic();
            }
        }
        else if(ScreenSize=="16:9")
        {
            while (MainCamera.orthographicSize < 13.44f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13.45f, ref size, 0.1f);
                transform.localPosition = Vector3.SmoothDamp(transform.localPosition, new Vector3(0f, 0f, -15f), ref velocity, 0.1f);
                yield return new WaitForSeconds(0f);
                EndCinematic();
            }
        }
        else if(ScreenSize=="4:3")
        {
            while (MainCamera.orthographicSize < 15.99f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 16f, ref size, 0.1f);
                transform.localPosition = Vector3.SmoothDamp(transform.localPosition, new Vector3(0f, 0f, -15f), ref velocity, 0.1f);
                yield return new WaitForSeconds(0f);
                EndCinematic();
            }
        }
        
    }

    public void Level2_Cinematic2()
    {
        StartCoroutine(I_Cinemtaic2());
    }

    IEnumerator I_Cinemtaic2()
    {
        // Stops at 5.1 rather than 5, since SmoothDamp only approaches its target.
        while(MainCamera.orthographicSize > 5.1f)
        {
            MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 5f, ref size, 1f);
            MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(22,5.5f,0), ref velocity, 1f);
            yield return null;
        }
    }

    public void Level2_CinematicFollowUri()
    {
        StartCoroutine(I_Ending());
    }

    IEnumerator I_Ending()
    {
        // Unity's Vector3 inequality uses an approximate comparison, so the loop ends once the
        // camera is very close to the target.
        while(MainCamera.transform.localPosition!=new Vector3(22,-6.8f,0))
        {
            MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(22, -6.8f, 0), ref velocity, 1f);
            yield return null;
        }
    }
}
