/*
 * Drives the level's orthographic camera through zooms and pans, each eased with SmoothDamp toward
 * a target size and local position chosen by ScreenSize. The public trigger methods either raise a
 * flag that Update services every frame until a size threshold is crossed, or start a coroutine
 * that loops once per frame until its own threshold is met. Moves run from Update use velocity2,
 * while the coroutines use the base class's velocity. Every move shares the size velocity, so two
 * animations running at once both feed the same value.
 */
using UnityEngine;
using System.Collections;


public class Level7_CameraAnimation : CameraAnimation {
    /// <summary>
    /// Cleared by its own block when the zoom-out is reached, and also by the b_Cinematic1a block
    /// once the close-up reaches size 8.
    /// </summary>
    private bool b_StratingCinematic;
    private bool b_Cinematic1, b_Cinematic1End;
    private bool b_Cinematic1a;
    /// <summary>
    /// Rate of change of orthographicSize that is passed by ref to every size SmoothDamp. It starts
    /// at zero and carries over from one animation to the next.
    /// </summary>
    private float size = 0f;
    public UIController UICont;

    protected Vector3 velocity2 = Vector3.zero;
    protected override void Update() {
        // Eases to size 8 centred at y -3.5. Nothing in this block clears b_Cinematic1a; only
        // EndCinematic_1 does, so this framing holds until then.
        if (b_Cinematic1a) {
            MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 8f, ref size, 1.5f);
            MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, -3.5f, 0), ref velocity2, 1.5f);
            // Clearing this flag stops the zoom-out block below from running in the same frames as
            // this close-up.
            if (MainCamera.orthographicSize <= 8f) {
                b_StratingCinematic = false;
            }
        }
        // Example for 16:9: size eases toward 13.45 with a 1.5 s smooth time, and the flag clears
        // at 13.449. SmoothDamp slows as it nears its target, so the test uses a margin just short
        // of it.
        if (b_StratingCinematic) {
            if (ScreenSize == "IphoneX") {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 11f, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity2, 1.5f);
                if (MainCamera.orthographicSize >= 10.99f) {
                    b_StratingCinematic = false;
                }
            } else if (ScreenSize == "16:9") {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13.45f, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity2, 1.5f);
                if (MainCamera.orthographicSize >= 13.449f) {
                    b_StratingCinematic = false;
                }
            } else {
                // Any ScreenSize other than the two named values, including 4:3, gets the widest
                // size, 18.
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 18f, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity2, 1.5f);
                if (MainCamera.orthographicSize >= 17.99f) {
                    b_StratingCinematic = false;
                }
            }
        }
        // Pans to y -10 with a short 0.3 s smooth time and has no end test. It keeps pulling until
        // EndCinematic_1 or GolemScene clears the flag.
        if (b_Cinematic1) {
            MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, -10f, 0), ref velocity2, 0.3f);
        }
        // Uses the same targets as the starting zoom-out; only IphoneX uses the quicker 1 s smooth
        // time.
        if (b_Cinematic1End) {
            if(ScreenSize == "IphoneX") {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 11f, ref size, 1f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity2, 1f);
                if (MainCamera.orthographicSize >= 10.99f) {
                    b_Cinematic1End = false;
                }
            } else if (ScreenSize == "16:9") {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13.45f, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity2, 1.5f);
                if (MainCamera.orthographicSize >= 13.449f) {
                    b_Cinematic1End = false;
                }
            } else {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 18f, ref size, 1.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity2, 1.5f);
                if (MainCamera.orthographicSize >= 17.99f) {
                    b_Cinematic1End = false;
                }
            }
        }

        base.Update();
    }

    public void StartingCinematic() {
        b_StratingCinematic = true;
    }

    public void StartingCinematic_1() {
        b_Cinematic1 = true;
    }

    /// <summary>
    /// Stops the close-up and the pan in the same call that starts the zoom-out, so neither of them
    /// keeps moving the camera against it.
    /// </summary>
    public void EndCinematic_1()
    {
        b_Cinematic1a = false;
        b_Cinematic1 = false;
        b_Cinematic1End = true;
    }

    public void StartCinematic_1a()
    {
        b_Cinematic1a = true;
    }

    /// <summary>
    /// Snaps instead of easing: it cancels the pan, stops the shake, moves this rig to (48, -30,
    /// -20) and sets the camera to the size 8, y -3.5 framing that the b_Cinematic1a block eases
    /// toward.
    /// </summary>
    public void GolemScene() {
        b_Cinematic1 = false;
        StopShake();
        transform.localPosition = new Vector3(48, -30, -20);
        MainCamera.transform.localPosition = new Vector3(0, -3.5f, 0f);
        MainCamera.orthographicSize = 8;
    }

    public void LastCinematic() {
        StartCoroutine(I_LastCinematic());
    }

    /// <summary>
    /// Eases to size 7 (IphoneX, 16:9) or size 9 (4:3) at y -4, yielding each frame until size is
    /// within 0.1 of its target. Any other ScreenSize ends the coroutine at once, and a size
    /// already at or below the threshold skips the loop.
    /// </summary>
    IEnumerator I_LastCinematic() {
        if (ScreenSize == "IphoneX") {
            while (MainCamera.orthographicSize > 7.1f) {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 7, ref size, 3f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, -4, 0), ref velocity, 3f);
                yield return new WaitForSeconds(0);
            }
        } else if (ScreenSize == "16:9") {
            while (MainCamera.orthographicSize > 7.1f) {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 7, ref size, 3f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, -4, 0), ref velocity, 3f);
                yield return new WaitForSeconds(0);
            }
        } else if (ScreenSize == "4:3") {
            while (MainCamera.orthographicSize > 9.1f) {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 9f, ref size, 3f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, -4, 0), ref velocity, 3f);
                yield return new WaitForSeconds(0);
            }
        }
    }

    public void Tutorial() {
        StartCoroutine(I_Tutorial());
    }

    /// <summary>
    /// Eases to size 7 and pans left to x -9 on IphoneX, or to x -11 on any other screen, until
    /// size is 7.1 or less.
    /// </summary>
    IEnumerator I_Tutorial() {
        if (ScreenSize == "IphoneX") {
            while (MainCamera.orthographicSize > 7.1f) {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 7, ref size, 2f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(-9, -3, 0), ref velocity, 2f);
                yield return new WaitForSeconds(0);
            }
        } else {
            while (MainCamera.orthographicSize > 7.1f) {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 7, ref size, 2f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(-11, -3, 0), ref velocity, 2f);
                yield return new WaitForSeconds(0);
            }
        }
    }

    public void TutorialEnd() {
        StartCoroutine(I_TutorialEnd());
    }

    /// <summary>
    /// Eases back to the screen's full size and the centre, then fades the UI in. The fade comes
    /// only after the loop exits, or at once when ScreenSize matches none of the branches. For 4:3,
    /// size climbs toward 18 and the loop stops at 17.99.
    /// </summary>
    IEnumerator I_TutorialEnd() {
        if (ScreenSize == "IphoneX") {
            while (MainCamera.orthographicSize < 10.99f) {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 11, ref size, 2f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 2f);
                yield return new WaitForSeconds(0);
            }
        } else if (ScreenSize == "16:9") {
            while (MainCamera.orthographicSize < 13.44f) {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13.45f, ref size, 2f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 2f);
                yield return new WaitForSeconds(0);
            }
        } else if (ScreenSize == "4:3") {
            while (MainCamera.orthographicSize < 17.99f) {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 18, ref size, 2f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0, 0, 0), ref velocity, 2f);
                yield return new WaitForSeconds(0);
            }
        }
        UICont.UIFadeIn(true);
    }
}
