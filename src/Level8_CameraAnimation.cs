/*
 * Drives Level 8's scripted camera moves as frame-by-frame coroutines, each started by a public
 * method. Every loop eases MainCamera's orthographicSize and local position (or this object's own
 * position) with SmoothDamp. It picks targets by the ScreenSize string and stops at a threshold a
 * little short of the target, because SmoothDamp only approaches its target. The coroutines share
 * the size and Velocity damping fields, and nothing resets them between moves. Some moves end by
 * chaining callbacks: WaterFallCamera3 fades FadeFilter in and out through FadeInFinish and
 * FadeOutFinish, and Credit2 fades the title before LoadScene hands off to the checkpoint
 * manager's LoadLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Level8_CameraAnimation : CameraAnimation {
    /// <summary>
    /// SmoothDamp velocity for orthographicSize, shared by every zoom in this class. Nothing resets
    /// it, so leftover speed from one move carries into the next, and two coroutines running at
    /// once would both drive the camera through this one value.
    /// </summary>
    float size;
    /// <summary>
    /// SmoothDamp velocity for position, used by Camera3 and the later coroutines. Camera1 and
    /// Camera2 pass a lowercase velocity instead, which is a separate variable because C# names are
    /// case-sensitive.
    /// </summary>
    Vector3 Velocity;
    public UIController UICont;
    public GameObject Sky;
    public Animator PlayerAnimator;
    public GameObject FadeFilter;
    public Animator LostusGirl;
    public GameObject Title;
    /// <summary>
    /// Its LoadLevel is the callback DelayLoadScene hands to UICont.FilterFadeIn at the end of the
    /// credits.
    /// </summary>
    public Level8_CheckPointManager CK;
    /// <summary>
    /// Zooms out and recenters the camera. On IphoneX the loop runs until the size passes 10.99, so
    /// the last 0.01 of the ease to 11 is never waited on. If ScreenSize matches none of the three
    /// strings, no loop runs and EndCinematic is not called, but the UI still fades in.
    /// </summary>
    IEnumerator Camera1() {
        if (ScreenSize == "IphoneX")
        {
            while (MainCamera.orthographicSize < 10.99f) {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 11f, ref size, 2f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, 0f, 0f), ref velocity, 2f);
                // WaitForSeconds(0) resumes on a later frame, giving one SmoothDamp step per
                // frame.
                yield return new WaitForSeconds(0f);
            }
            EndCinematic();
        }
        else if (ScreenSize == "16:9")
        {
            while (MainCamera.orthographicSize < 13.44f) {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13.45f, ref size, 2f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, 0f, 0f), ref velocity, 2f);
                yield return new WaitForSeconds(0f);
            }
            EndCinematic();
        }
        else if (ScreenSize == "4:3")///Thi is the normal photo on mini iPad, 
        {
            while (MainCamera.orthographicSize < 17.99f) {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 18f, ref size, 2f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, 0f, 0f), ref velocity, 2f);
                yield return new WaitForSeconds(0f);
            }
            EndCinematic();
        }
       

        UICont.UIFadeIn(true);
    }

    public void Level8_Scene1() {
        StartCoroutine(Camera1());

    }
    /// <summary>
    /// Moves this object, not MainCamera, up to y 33 or 36. The test checks only y, so x and z may
    /// still be easing when the loop stops.
    /// </summary>
    IEnumerator Camera2() {

        if (ScreenSize == "IphoneX")
        {
            while (transform.localPosition.y < 32.99f) {
                transform.localPosition = Vector3.SmoothDamp(transform.localPosition, new Vector3(240f, 33f, -30f), ref velocity, 3f);
                yield return new WaitForSeconds(0f);
            }
        }
        else {
            while (transform.localPosition.y < 35.99f) {
                transform.localPosition = Vector3.SmoothDamp(transform.localPosition, new Vector3(240f, 36f, -30f), ref velocity, 3f);
                yield return new WaitForSeconds(0f);
            }
        }
      

    }
    /// <summary>
    /// Same pattern as Camera2 for the second elevator ride. Outside IphoneX it stops once y
    /// reaches 71.5, leaving the object about 0.7 below the 72.2 target, where it then stays.
    /// </summary>
    IEnumerator Camera3() {

        if (ScreenSize == "IphoneX")
        {
           
            while (transform.localPosition.y < 68.1f) {
                transform.localPosition = Vector3.SmoothDamp(transform.localPosition, new Vector3(240f, 68.2f, -30f), ref Velocity, 2f);
                yield return new WaitForSeconds(0f);
            }
        }
        else {
            
            while (transform.localPosition.y < 71.5f) {
                transform.localPosition = Vector3.SmoothDamp(transform.localPosition, new Vector3(240f, 72.2f, -30f), ref Velocity, 2f);
                yield return new WaitForSeconds(0f);
            }
        }
       
    }

    /// <summary>
    /// Values other than 1 and 2 start nothing.
    /// </summary>
    public void ElevatorTransition(int type) {
        if (type == 1)//first time
        {
            StartCoroutine(Camera2());
        }
        if (type == 2)//second time
        {
            StartCoroutine(Camera3());
        }
    }
    public void WaterFallCamera1() {
        StartCoroutine(I_WaterFallCamera1());
    }
    /// <summary>
    /// Zooms in toward size 5 but exits once the size drops to 5.8 or below, so the camera rests
    /// about 0.8 wider than the target. The height offset is -4 on IphoneX and -7 everywhere else.
    /// </summary>
    IEnumerator I_WaterFallCamera1() {
        if (ScreenSize == "IphoneX")
        {
            while (MainCamera.orthographicSize > 5.8f) {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 5f, ref size, 3f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, -4f, 0f), ref Velocity, 3f);
                yield return new WaitForSeconds(0f);

            }
        }
        else {
            while (MainCamera.orthographicSize > 5.8f) {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 5f, ref size, 3f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, -7f, 0f), ref Velocity, 3f);
                yield return new WaitForSeconds(0f);

            }
        }
       
    }
    public void WaterFallCamera2() {
        StartCoroutine(I_WaterFallCamera2());
    }
    /// <summary>
    /// Calls EndCinematic before the move, then zooms back out with a 0.5 second smoothing time,
    /// four times shorter than Camera1's 2 seconds. An unknown ScreenSize ends the coroutine with
    /// no move.
    /// </summary>
    IEnumerator I_WaterFallCamera2() {
        EndCinematic();
     if (ScreenSize == "IphoneX")
        {
            while (MainCamera.orthographicSize < 10.99f) {

                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 11f, ref size, .5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, 0f, 0f), ref Velocity, .5f);
                yield return new WaitForSeconds(0f);
            }
        }
        else if (ScreenSize == "16:9")
        {
            while (MainCamera.orthographicSize < 13.44f) {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13.45f, ref size, .5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, 0f, 0f), ref Velocity, .5f);
                yield return new WaitForSeconds(0f);
            }
        }
        else if (ScreenSize == "4:3")///Thi is the normal photo on mini iPad, 
        {
            while (MainCamera.orthographicSize < 17.99f) {
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 18f, ref size, 0.5f);
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, 0f, 0f), ref Velocity, 0.5f);
                yield return new WaitForSeconds(0f);
            }
        }
        
    }
    public void WaterFallCamera3() {
        StartCoroutine(I_WaterFallCamera3());
    }
    /// <summary>
    /// Only the y coordinate ends the loop: with the target at 87, it stops once y reaches 86. Size
    /// uses a 1 second smoothing time against 3 for position, so the zoom settles well before the
    /// pan.
    /// </summary>
    IEnumerator I_WaterFallCamera3() {
        while (MainCamera.transform.localPosition.y < 86f) {
            MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(5.7f, 87f, 0f), ref Velocity, 3f);
            MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13.45f, ref size, 1f);
            yield return new WaitForSeconds(0f);
        }
        // Starts the chain: FadeFilter goes to opaque over 1 second, then FadeInFinish runs.
        LeanTween.alpha(FadeFilter, 1, 1).setOnComplete(FadeInFinish);
    }
    /// <summary>
    /// Runs while the filter is opaque, so snapping the camera straight back to the
    /// WaterFallCamera1 framing is hidden. It then fades the filter out over 1 second, and
    /// FadeOutFinish fires the player's animation trigger.
    /// </summary>
    public void FadeInFinish() {
        if (ScreenSize == "IphoneX")
        {
            MainCamera.transform.localPosition = new Vector3(0f,-4f,0f);
            MainCamera.orthographicSize = 5f;

        }
        else {
            MainCamera.transform.localPosition = new Vector3(0f, -7f, 0f);
            MainCamera.orthographicSize = 5f;
        }
        LeanTween.alpha(FadeFilter, 0, 1).setOnComplete(FadeOutFinish);
    }
    public void FadeOutFinish() {
        PlayerAnimator.SetTrigger("LV8Cinematic10");
    }
    /// <summary>
    /// Three phases run in order. First it zooms to 4 toward (-11, 6 or 5) until the size is 4.1 or
    /// less. Then it pans toward x 11 while zooming to 3, until x reaches 10.9. Last it recenters
    /// and zooms out to the screen's normal size, before EndCinematic and the UI fade-in. Phase two
    /// ends on x alone, so the size may not have reached 3.
    /// </summary>
    IEnumerator I_Scene11() {
        while (MainCamera.orthographicSize > 4.1f) {
            if (ScreenSize == "IphoneX")
            {
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(-11f, 6f, 0f), ref Velocity, 2f);

                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 4f, ref size, 2f);
               // On IphoneX this object is also placed at (145, 72, -30) on every frame of the
               // first phase.
               gameObject.transform.localPosition = new Vector3(145f, 72f, -30f);
          
            }
            else {
             
               
                   
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(-11f, 5f, 0f), ref Velocity, 2f);
                
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 4f, ref size, 2f);
               
            }

            yield return new WaitForSeconds(0f);

        }
        while (MainCamera.transform.localPosition.x < 10.9f) {
            
            if (ScreenSize == "IphoneX")
            {
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(11f, -10f, 0f), ref Velocity, 2f);
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 3f, ref size, 2f);
            }
            else {
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(11f, -11f, 0f), ref Velocity, 2f);
                
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 3f, ref size, 2f);
            }

            yield return new WaitForSeconds(0f);
        }
        // An unknown ScreenSize skips this last phase and goes straight to EndCinematic.
        if (ScreenSize == "IphoneX")
        {
            while (MainCamera.orthographicSize < 12.99f) {
               
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, -0f, 0f), ref Velocity, 2f);
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13f, ref size, 2f);
                yield return new WaitForSeconds(0f);
            }
        }
        else if (ScreenSize == "16:9")
        {
            while (MainCamera.orthographicSize < 13.44f) {
               
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, -0f, 0f), ref Velocity, 2f);
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13.45f, ref size, 2f);
                yield return new WaitForSeconds(0f);
            }
        }
        else if (ScreenSize == "4:3")///Thi is the normal photo on mini iPad, 
        {
            while (MainCamera.orthographicSize < 17.99f) {
               
                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, -0f, 0f), ref Velocity, 2f);
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 18f, ref size, 2f);
                
                yield return new WaitForSeconds(0f);
            }
        }
        EndCinematic();
        UICont.UIFadeIn(true);
    }
    /// <summary>
    /// StartCoroutine runs the coroutine up to its first yield at once, so the first camera step
    /// happens before StartCinematic is called.
    /// </summary>
    public void Scene11() {
        StartCoroutine(I_Scene11());
        StartCinematic();
    }

    /// <summary>
    /// Eases down to size 7, centered on (20, 7.6). If the size is already 6.99 or less, the loop
    /// never runs and the camera does not move.
    /// </summary>
    IEnumerator I_Scene11_Cinematic() {
        while (MainCamera.orthographicSize > 6.99f) {




            MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(20f, 7.6f, -0f), ref Velocity, 2f);
            MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 7f, ref size, 2f);
            



            yield return new WaitForSeconds(0f);

        }
    }
    public void Scene11_Cinematic() {
        StartCoroutine(I_Scene11_Cinematic());
    }

    public void TreeSceneCamera1() {
        StartCoroutine(I_TreeSceneCamera1());
    }
    /// <summary>
    /// After a 1 second pause it pans toward (0, -9) until x reaches -0.2, then sets the Saw flag
    /// on LostusGirl. A camera already at x -0.2 or more sets the flag right after the pause.
    /// </summary>
    IEnumerator I_TreeSceneCamera1() {
        yield return new WaitForSeconds(1f);
        while (MainCamera.transform.localPosition.x  < -.2f) {




            MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, -9f, 0f), ref Velocity, 2f);




            yield return new WaitForSeconds(0f);

        }
        LostusGirl.SetBool("Saw", true);
    }
    public void TreeSceneCamera2() {
        StartCoroutine(I_TreeSceneCamera2());
    }
    /// <summary>
    /// On each frame, the UI camera on UICont's object is set straight to the final size and origin
    /// while the main camera eases there. If the main camera is already wide enough, the loop body
    /// never runs and the UI camera is left untouched. The last branch covers every ScreenSize
    /// other than IphoneX and 16:9.
    /// </summary>
    IEnumerator I_TreeSceneCamera2() {
        yield return new WaitForSeconds(1f);
        if (ScreenSize == "IphoneX")
        {
            while (MainCamera.orthographicSize < 10.99f) {

                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, -0f, 0f), ref Velocity, 2.5f);
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 11f, ref size, 2.5f);
                UICont.gameObject.GetComponent<Camera>().orthographicSize = 11f;
                UICont.gameObject.transform.localPosition = new Vector3(0f, -0f, 0f);
                yield return new WaitForSeconds(0f);
            }
        }
        else if (ScreenSize == "16:9")
        {
            while (MainCamera.orthographicSize < 13.44f) {

                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, -0f, 0f), ref Velocity, 2.5f);
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13.45f, ref size, 2.5f);
                UICont.gameObject.GetComponent<Camera>().orthographicSize = 13.45f;
                UICont.gameObject.transform.localPosition = new Vector3(0f, -0f, 0f);
                yield return new WaitForSeconds(0f);
            }
        }
        else {///Thi is the normal photo on mini iPad, 
            while (MainCamera.orthographicSize < 17.99f) {

                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, -0f, 0f), ref Velocity, 2.5f);
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 18f, ref size, 2.5f);
                UICont.gameObject.GetComponent<Camera>().orthographicSize = 18f;
                UICont.gameObject.transform.localPosition = new Vector3(0f, -0f, 0f);
                yield return new WaitForSeconds(0f);
            }
        }



    }
    public void TreeSceneCamera3() {
        StartCoroutine(I_TreeSceneCamera3());
    }
    /// <summary>
    /// Zooms back in to the (0, -9) framing with a slow 3.5 second smoothing, stopping at size 5.2.
    /// </summary>
    IEnumerator I_TreeSceneCamera3() {
        while (MainCamera.orthographicSize > 5.2f) {

            MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, -9f, 0f), ref Velocity, 3.5f);
            MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 5f, ref size, 3.5f);
           
            yield return new WaitForSeconds(0f);
        }
    }

    public void Credit2() {
        StartCoroutine(I_Credit2());
    }
    /// <summary>
    /// A slow pull-out with 5 second smoothing for the credits. Then the Title fades in over 2
    /// seconds, and LoadScene waits 2 more before UICont.FilterFadeIn runs CK.LoadLevel, which
    /// records the unlock and loads the next scene.
    /// </summary>
    IEnumerator I_Credit2() {
        if (ScreenSize == "IphoneX")
        {
            while (MainCamera.orthographicSize < 23.9f) {

                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, 8f, 0f), ref Velocity, 5f);
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 24f, ref size, 5f);
                yield return new WaitForSeconds(0f);
            }
        }
        else {
            while (MainCamera.orthographicSize < 26.9f) {

                MainCamera.transform.localPosition = Vector3.SmoothDamp(MainCamera.transform.localPosition, new Vector3(0f, 8f, 0f), ref Velocity, 5f);
                MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 27f, ref size, 5f);
                yield return new WaitForSeconds(0f);
            }
        }
        LeanTween.alpha(Title, 1, 2).setOnComplete(LoadScene);
    }
    public void LoadScene() {
        StartCoroutine(DelayLoadScene());
    }
    IEnumerator DelayLoadScene() {
        yield return new WaitForSeconds(2f);
        UICont.FilterFadeIn(CK.LoadLevel, 2);
    }
    /// <summary>
    /// Public, so a caller must pass it to StartCoroutine. It changes only the size, to 13 with 0.5
    /// second smoothing, and leaves the position alone.
    /// </summary>
    public IEnumerator IphoneXLastScene() {
        while (MainCamera.orthographicSize < 12.99f) {
            MainCamera.orthographicSize = Mathf.SmoothDamp(MainCamera.orthographicSize, 13f, ref size, 0.5f);
            yield return new WaitForSeconds(0f);
        }
    }

}
