/*
 * Moves four platform groups between fixed layouts and fades the glow of four platform renderers.
 * Start tweens the groups to a home layout. Each Pattern coroutine shakes the camera and warns the
 * platform scripts that a move is coming. It then waits half a second, tweens all four groups to a
 * new layout, and resets the UI position one second later. Update steps the shared glow level
 * toward 60 or 0 each frame, and Glow and NoGlow flip that direction after three seconds. Deactive
 * parks the groups in a final layout, and Reset clears riders and returns to home.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level7_Mechanics : MonoBehaviour
{
    public GameObject Object1;
    public GameObject Object2;
    public GameObject Object3;
    public GameObject Object4;
    public Level7_PlatformCheckingArea Object4Checking1;
    public Level7_PlatformCheckingArea Object4Checking2;
    public CameraAnimation Camera;

    private bool B_Glow;
    /// <summary>
    /// Shared emission level for all four platforms, kept between 0 and 60 by the guards, so the
    /// byte never wraps; it starts at 0.
    /// </summary>
    byte byteGlowColor;
    public Renderer Platform1;
    public Renderer Platform2;
    public Renderer Platform3;
    public Renderer Platform4;
    public UIController UICont;
    public Level7_Golem Golem;

    void Start()
    {
        InitialPosition();
    }

    public void Update()
    {
        // One step per frame, so fading fully in from 0 to 60 takes 60 frames; the colour is
        // written every frame even once the level stops changing.
        if (B_Glow)
        {
            if (byteGlowColor < 60)
            {
                byteGlowColor += 1;
            }

            Platform1.material.SetColor("_EmissionColor", new Color32(byteGlowColor, byteGlowColor, byteGlowColor, 255));
            Platform2.material.SetColor("_EmissionColor", new Color32(byteGlowColor, byteGlowColor, byteGlowColor, 255));
            Platform3.material.SetColor("_EmissionColor", new Color32(byteGlowColor, byteGlowColor, byteGlowColor, 255));
            Platform4.material.SetColor("_EmissionColor", new Color32(byteGlowColor, byteGlowColor, byteGlowColor, 255));
        }
        else
        {
            if (byteGlowColor > 0)
            {
                byteGlowColor -= 1;
            }

            Platform1.material.SetColor("_EmissionColor", new Color32(byteGlowColor, byteGlowColor, byteGlowColor, 255));
            Platform2.material.SetColor("_EmissionColor", new Color32(byteGlowColor, byteGlowColor, byteGlowColor, 255));
            Platform3.material.SetColor("_EmissionColor", new Color32(byteGlowColor, byteGlowColor, byteGlowColor, 255));
            Platform4.material.SetColor("_EmissionColor", new Color32(byteGlowColor, byteGlowColor, byteGlowColor, 255));
        }
    }

    /// <summary>
    /// The three-second wait delays when the fade starts, not how long it takes; it must run as a
    /// coroutine for the wait to apply.
    /// </summary>
    public IEnumerator Glow()
    {
        yield return new WaitForSeconds(3f);
        B_Glow = true;
    }

    public IEnumerator NoGlow()
    {
        yield return new WaitForSeconds(3f);
        B_Glow = false;
    }

    /// <summary>
    /// StartMove runs first so that each platform script can freeze its rider or disable colliders
    /// for one second. That second spans the half-second wait and the half-second tween.
    /// </summary>
    public IEnumerator Pattern_1()
    {
        Camera.Shake();
        // Object2 must carry Level7_Platform on itself, while Object1 and Object3 may carry theirs
        // on a child; Object4 reaches its two areas through fields.
        Object1.GetComponentInChildren<Level7_Platform>().StartMove();
        Object2.GetComponent<Level7_Platform>().StartMove();
        Object3.GetComponentInChildren<Level7_PlatformCheckingArea>().StartMove();
        Object4Checking1.StartMove();
        Object4Checking2.StartMove();
        yield return new WaitForSeconds(0.5f);

        LeanTween.moveLocal(Object1, new Vector3(-0.5f, -2, 0), 0.5f);
        LeanTween.moveLocal(Object2, new Vector3(-6.5f, 0, 0), 0.5f);
        LeanTween.moveLocal(Object3, new Vector3(11, -1.9f, 0), 0.5f);
        LeanTween.moveLocal(Object4, new Vector3(1, -5f, 0), 0.5f);
        // One second after the tweens start, which is half a second after they end, the UI
        // position is reset.
        yield return new WaitForSeconds(1f);
        UICont.ResetUIPosition();
    }

    public IEnumerator Pattern_2()
    {
        Camera.Shake();
        Object1.GetComponentInChildren<Level7_Platform>().StartMove();
        Object2.GetComponent<Level7_Platform>().StartMove();
        Object3.GetComponentInChildren<Level7_PlatformCheckingArea>().StartMove();
        Object4Checking1.StartMove();
        Object4Checking2.StartMove();
        yield return new WaitForSeconds(0.5f);
        // These targets match InitialPosition, so this pattern brings the layout back to home.
        LeanTween.moveLocal(Object1, new Vector3(.6f, 6f, 0), 0.5f);
        LeanTween.moveLocal(Object2, new Vector3(.6f, -1.7f, 0), 0.5f);
        LeanTween.moveLocal(Object3, new Vector3(-8.6f, -4.5f, 0), 0.5f);
        LeanTween.moveLocal(Object4, new Vector3(9.4f, -4.8f, 0), 0.5f);
        yield return new WaitForSeconds(1f);
        UICont.ResetUIPosition();
    }

    public IEnumerator Pattern_3()
    {
        Camera.Shake();
        Object1.GetComponentInChildren<Level7_Platform>().StartMove();
        Object2.GetComponent<Level7_Platform>().StartMove();
        Object3.GetComponentInChildren<Level7_PlatformCheckingArea>().StartMove();
        Object4Checking1.StartMove();
        Object4Checking2.StartMove();
        yield return new WaitForSeconds(0.5f);
        LeanTween.moveLocal(Object1, new Vector3(-5f, 1f, 0), 0.5f);
        LeanTween.moveLocal(Object2, new Vector3(15f, 1.3f, 0), 0.5f);
        LeanTween.moveLocal(Object3, new Vector3(9f, -11f, 0), 0.5f);
        LeanTween.moveLocal(Object4, new Vector3(1f, 1f, 0), 0.5f);
        yield return new WaitForSeconds(1f);
        UICont.ResetUIPosition();
    }

    /// <summary>
    /// Used at Start and by Reset; the groups glide there over 0.5 seconds rather than snapping.
    /// </summary>
    public void InitialPosition()
    {
        LeanTween.moveLocal(Object1, new Vector3(.6f, 6f, 0), 0.5f);
        LeanTween.moveLocal(Object2, new Vector3(.6f, -1.7f, 0), 0.5f);
        LeanTween.moveLocal(Object3, new Vector3(-8.6f, -4.5f, 0), 0.5f);
        LeanTween.moveLocal(Object4, new Vector3(9.4f, -4.8f, 0), 0.5f);
    }

    /// <summary>
    /// Unlike the patterns, this resets the platform scripts instead of calling StartMove, so
    /// riders are forgotten rather than frozen. The glow starts fading three seconds later.
    /// </summary>
    public IEnumerator Deactive()
    {
        Camera.Shake();
        StartCoroutine(NoGlow());
        Object1.GetComponentInChildren<Level7_Platform>().Reset();
        Object2.GetComponentInChildren<Level7_Platform>().Reset();
        Object3.GetComponentInChildren<Level7_PlatformCheckingArea>().Reset();
        Object4Checking1.Reset();
        Object4Checking2.Reset();
        yield return new WaitForSeconds(0.5f);

        LeanTween.moveLocal(Object1, new Vector3(-2.48f, -12.79f, 0), 0.5f);
        LeanTween.moveLocal(Object2, new Vector3(6.75f, -12.79f, 0), 0.5f);
        // Rotations are set only here; InitialPosition moves the groups but does not rotate them.
        LeanTween.rotateLocal(Object2, new Vector3(0, 0, 90), 0.5f);
        LeanTween.rotateLocal(Object3, new Vector3(0, 0, 270), 0.5f);
        LeanTween.moveLocal(Object3, new Vector3(17.56f, -12.95f, 0), 0.5f);
        LeanTween.moveLocal(Object4, new Vector3(-13.21f, -12.93f, 0), 0.5f);
    }

    /// <summary>
    /// Forgets each platform script's rider, then glides back to the home layout; the glow
    /// direction is left as it was.
    /// </summary>
    public void Reset()
    {
        Object1.GetComponentInChildren<Level7_Platform>().Reset();
        Object2.GetComponentInChildren<Level7_Platform>().Reset();
        Object3.GetComponentInChildren<Level7_PlatformCheckingArea>().Reset();
        Object4Checking1.Reset();
        Object4Checking2.Reset();
        InitialPosition();
    }
}
