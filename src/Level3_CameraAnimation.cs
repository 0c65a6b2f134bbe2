/*
 * Drives the level's scripted camera moves as coroutines. Each frame they ease the main camera's
 * orthographic size and local position toward a target until a threshold is crossed. Every move
 * picks its targets from the inherited ScreenSize string ("IphoneX", "16:9" or "4:3"); with any
 * other value the loop is skipped and the camera stays put. The two hint sequences chain timed
 * coroutines: one zooms in and fades a hint object in, while a parallel timer later fades it out,
 * calls EndCinematic and eases back to the wide view. Moves share damping state in fields, so
 * starting one while another runs makes both write the camera each frame.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level3_CameraAnimation : CameraAnimation {
    public GameObject Player;
    public UIController UIcont;
    
    /// <summary>
    /// Damping speed passed by ref to every Mathf.SmoothDamp on orthographicSize. It carries over
    /// between moves, so a new zoom starts with whatever speed the previous one left.
    /// </summary>
    float size;

    public GameObject TutorialBird;
    public Level3_Bird Level3Bird;

    public GameObject Hint2;
    public Level3_ShoutingGuy Shoutingguy;

    public Level3_SignBoard SignBoard;

    /// <summary>
    /// Second damping speed for position, used by the close-up moves. The inherited velocity is
    /// used instead by the return-to-wide moves and the second hint.
    /// </summary>
    Vector3 velocity2 = Vector3.zero;
    /// <summary>
    /// Calls EndCinematic, then eases back to the wide view at the origin: size 11, 13.45 or 16
    /// depending on ScreenSize.
    /// </summary>
    public void StartGame()
    {
        StartCoroutine(I_StartGame());
    }

    IEnumerator I_StartGame()
    {
        EndCinematic();

        if (ScreenSize == "IphoneX")
        {
            // SmoothDamp approaches its target ever more slowly, so each loop stops just short of
            // it. Here the loop ends once the size passes 10.99 on its way to 11, instead of
            // waiting out the long tail of tiny steps.
            while (MainCamera.orthographicSize < 10.99f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 11, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 1.5f);


                yield return null;
            }
        }
        else if (ScreenSize == "16:9")
        {
            while (MainCamera.orthographicSize < 13.44f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13.45f, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 1.5f);


                yield return null;
            }
        }
        else if (ScreenSize == "4:3")
        {
            while (MainCamera.orthographicSize < 15.9f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 16, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 1.5f);


                yield return null;
            }
        }
    }

    public void ZoomInPaper() {
        StartCoroutine(I_ZoomInPaper());
    }

    /// <summary>
    /// Closes in to size 2 on a fixed point, and the loop ends once the size falls to 2.05. The 4:3
    /// branch aims at x 15.3 instead of 17.8; the other two branches are identical.
    /// </summary>
    IEnumerator I_ZoomInPaper()
    {
        if (ScreenSize == "IphoneX")
        {
            while (MainCamera.orthographicSize > 2.05f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 2, ref size, 1f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(17.8f, -7.14f, 0), ref velocity2, 1f);
                yield return null;
            }
        }
        else if (ScreenSize == "16:9")
        {
            while (MainCamera.orthographicSize > 2.05f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 2, ref size, 1f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(17.8f, -7.14f, 0), ref velocity2, 1f);
                yield return null;
            }
        }
        else if (ScreenSize == "4:3")
        {
            while (MainCamera.orthographicSize > 2.05f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 2, ref size, 1f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(15.3f, -7.14f, 0), ref velocity2, 1f);
                yield return null;
            }
        }
    }

    public void PointToGuard()
    {
        StartCoroutine(I_PointToGuard());
    }

    /// <summary>
    /// Eases to size 5 centred on (16.6, -6), or on x 14 for 4:3. Here the stop test is the target
    /// itself, so the loop runs until SmoothDamp brings the size to 5 or below.
    /// </summary>
    IEnumerator I_PointToGuard()
    {
        if (ScreenSize == "IphoneX")
        {
            while (MainCamera.orthographicSize > 5f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 5, ref size, 1f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(16.6f, -6, 0), ref velocity2, 1f);
                yield return null;
            }
        }
        else if (ScreenSize == "16:9")
        {
            while (MainCamera.orthographicSize > 5f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 5, ref size, 1f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(16.6f, -6, 0), ref velocity2, 1f);
                yield return null;
            }
        }
        else if (ScreenSize == "4:3")
        {
            while (MainCamera.orthographicSize > 5f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 5, ref size, 1f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(14, -6, 0), ref velocity2, 1f);
                yield return null;
            }
        }
    }

    public void Scene1Camera1()
    {
        StartCoroutine(I_Scene1Camera1());
    }

    /// <summary>
    /// Same pattern with size 7 at (-3.7, -5), or size 9 at (-7, -4) for 4:3. The position eases
    /// with a shorter smooth time (0.8 s) than the size (1 s), so it settles first.
    /// </summary>
    IEnumerator I_Scene1Camera1() {
        if (ScreenSize == "IphoneX")
        {
            while (MainCamera.orthographicSize > 7f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 7f, ref size, 1f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(-3.7f, -5f, 0), ref velocity2, 0.8f);
                yield return null;
            }
        }
        else if (ScreenSize == "16:9")
        {
            while (MainCamera.orthographicSize > 7f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 7f, ref size, 1f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(-3.7f, -5f, 0), ref velocity2, 0.8f);
                yield return null;
            }
        }
        else if (ScreenSize == "4:3")
        {
            while (MainCamera.orthographicSize > 9f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 9f, ref size, 1f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(-7, -4, 0), ref velocity2, 0.8f);
                yield return null;
            }
        }
    }

    public void Level3_Hint1()
    {
        StartCoroutine(I_Level3Hint1());
    }

    /// <summary>
    /// StartCinematic runs first, and the ten-second end timer starts before the zoom so the two
    /// run side by side. The zoom goes to size 5 (7 for 4:3) on (-9.7, 4.3) and stops within 0.1 of
    /// that size.
    /// </summary>
    IEnumerator I_Level3Hint1()
    {
        StartCinematic();
        StartCoroutine(I_Level3Hint1End());
        if (ScreenSize == "IphoneX")
        {
            while (MainCamera.orthographicSize > 5.1f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 5, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(-9.7f, 4.3f, 0), ref velocity2, 1.5f);

                yield return null;
            }
        }
        else if (ScreenSize == "16:9")
        {
            while (MainCamera.orthographicSize > 5.1f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 5, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(-9.7f, 4.3f, 0), ref velocity2, 1.5f);

                yield return null;
            }
        }
        else if (ScreenSize == "4:3")
        {
            while (MainCamera.orthographicSize > 7.1f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 7, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(-9.7f,4.3f, 0), ref velocity2, 1.5f);

                yield return null;
            }
        }

        // Reached only after the zoom loop ends, so the tutorial bird fades in over one second
        // once the camera has settled. With an unknown ScreenSize it fades in at once.
        LeanTween.alpha(TutorialBird, 1f, 1);
    }

    /// <summary>
    /// The delay counts from the start of the hint, not from the end of the zoom. After 10 s the
    /// bird fades out over one second, EndCinematic runs and the camera eases back to the wide view
    /// with the same targets as I_StartGame.
    /// </summary>
    IEnumerator I_Level3Hint1End()
    {
        yield return new WaitForSeconds(10f);
        LeanTween.alpha(TutorialBird, 0f, 1);
        EndCinematic();
        if (ScreenSize == "IphoneX")
        {
            while (MainCamera.orthographicSize < 10.99f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 11, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 1.5f);


                yield return null;
            }
        }
        else if (ScreenSize == "16:9")
        {
            while (MainCamera.orthographicSize < 13.44f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13.45f, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 1.5f);


                yield return null;
            }
        }
        else if (ScreenSize == "4:3")
        {
            while (MainCamera.orthographicSize < 15.9f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 16, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 1.5f);


                yield return null;
            }
        }
    }

    public void Level3_Hint2()
    {
        StartCoroutine(I_Level3Hint2());
    }

    /// <summary>
    /// Starts the shouting character's zoom coroutine and the 10 s timer alongside this zoom. Every
    /// ScreenSize gets the same target, size 5 at (8, -7). Any other value still zooms, because
    /// only the position step is chosen per screen.
    /// </summary>
    IEnumerator I_Level3Hint2()
    {
        StartCinematic();
        StartCoroutine(Shoutingguy.HintPlayerZoomIn());
        StartCoroutine(Level3_Hint2Delay());
        while (MainCamera.orthographicSize > 5.1f)
        {
            MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 5, ref size, 1.5f);
            if (ScreenSize == "IphoneX")
            {
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(8, -7, 0), ref velocity, 1.5f);
            }
            else if (ScreenSize == "16:9")
            {
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(8, -7, 0), ref velocity, 1.5f);

            }
            else if (ScreenSize == "4:3")
            {
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(8, -7, 0), ref velocity, 1.5f);

            }
            yield return null;
        }
        // Fades the Hint2 object in over one second once the size has dropped to 5.1.
        LeanTween.alpha(Hint2, 1f, 1);        
    }

    /// <summary>
    /// At 10 s, fades Hint2 out and starts both the final 9 s timer and the sign board's own hint
    /// coroutine, then pans up toward (8, 6.9) while widening to size 7. Timeline from the hint's
    /// start: pan at 10 s, sign board birds at 13 s (its Hint waits 3 s), return to wide and UI
    /// fade-in at 19 s.
    /// </summary>
    IEnumerator Level3_Hint2Delay()
    {
        yield return new WaitForSeconds(10f);
        LeanTween.alpha(Hint2, 0f, 1);

        StartCoroutine(Level3_Hint2_2Delay());

        StartCoroutine(SignBoard.Hint());
        if (ScreenSize == "IphoneX")
        {
            while (MainCamera.orthographicSize < 6.9f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 7f, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(8, 6.9f, 0), ref velocity, 1.5f);


                yield return null;
            }
        }
        else if (ScreenSize == "16:9")
        {
            while (MainCamera.orthographicSize < 6.9f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 7f, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(8, 6.9f, 0), ref velocity, 1.5f);


                yield return null;
            }
        }
        else if (ScreenSize == "4:3")
        {
            // For 4:3 only the position moves, to (8, 9), and the loop watches y instead of the
            // size, so the size stays where the zoom-in left it.
            while (MainCamera.transform.localPosition.y < 8.9f)
            {
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(8, 9, 0), ref velocity, 1.5f);


                yield return null;
            }
        }
    }

    /// <summary>
    /// Ends the cinematic 19 s after the second hint began and eases back to the wide view. It
    /// shares velocity and size with the pan above if that pan is still running.
    /// </summary>
    IEnumerator Level3_Hint2_2Delay()
    {
        yield return new WaitForSeconds(9f);
        EndCinematic();
        if (ScreenSize == "IphoneX")
        {
            while (MainCamera.orthographicSize < 10.99f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 11, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 1.5f);


                yield return null;
            }
        }
        else if (ScreenSize == "16:9")
        {
            while (MainCamera.orthographicSize < 13.44f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13.45f, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 1.5f);


                yield return null;
            }
        }
        else if (ScreenSize == "4:3")
        {
            while (MainCamera.orthographicSize < 15.9f)
            {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 16, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 1.5f);


                yield return null;
            }
        }

        // The UI fades back in only after the camera reaches the wide view, or at once if
        // ScreenSize matched no branch.
        UIcont.UIFadeIn(true);
    }

    public void EndingCinematic() {
        StartCoroutine(I_EndingCinematic());
    }
    /// <summary>
    /// Closes in to size 2.5 on (0, -4) on every screen, with no ScreenSize branch.
    /// </summary>
    IEnumerator I_EndingCinematic()
    {
        while (MainCamera.orthographicSize > 2.51f)
        {
            MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 2.5f, ref size, 1f);
            MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, -4, 0), ref velocity2, 1f);
            yield return null;
        }
    }
}
