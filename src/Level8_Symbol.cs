/*
 * Plays a timed reveal of four UI objects. FadeIn fades Pause, Mute, Exit and Reset to full alpha.
 * When Pause's fade ends, a coroutine waits, then shrinks all four to zero scale while moving them
 * to the local origin, and fires the given callback when Pause's move completes. From that point
 * this object's transform is turned around each of the four positions every frame.
 */
using UnityEngine;
using System.Collections;

public class Level8_Symbol : MonoBehaviour 
{
    public GameObject Pause;
    public GameObject Mute;
    public GameObject Exit;
    public GameObject Reset;

    private bool B_StartRotate;

    private System.Action OnFinish;

    void Start()
    {
    }

    public void FadeIn(System.Action Finish)
    {
        // Timeline from this call: a 2 s delay, a 2 s fade, a 2 s wait in DelayTweenIn, then a 2 s
        // move and scale, so Finish runs about 8 s later. Only Pause's tweens carry callbacks; the
        // other three share their timing.
        LeanTween.alpha(Pause, 1.0f, 2.0f).setOnComplete(TweenIn).setDelay(2.0f);
        LeanTween.alpha(Mute, 1.0f, 2.0f).setDelay(2.0f);
        LeanTween.alpha(Exit, 1.0f, 2.0f).setDelay(2.0f);
        LeanTween.alpha(Reset, 1.0f, 2.0f).setDelay(2.0f);
        // Stored after the tweens are queued but read only when DelayTweenIn attaches it, so a
        // second FadeIn before then replaces the first callback.
        OnFinish = Finish;
    }

    private void TweenIn()
    {
        StartCoroutine(DelayTweenIn());
    }

    IEnumerator DelayTweenIn()
    {
        yield return new WaitForSeconds(2.0f);
        LeanTween.moveLocal(Pause, Vector3.zero, 2.0f).setOnComplete(OnFinish);
        LeanTween.moveLocal(Mute, Vector3.zero, 2.0f);
        LeanTween.moveLocal(Exit, Vector3.zero, 2.0f);
        LeanTween.moveLocal(Reset, Vector3.zero, 2.0f);
        LeanTween.scale(Pause, Vector3.zero, 2.0f);
        LeanTween.scale(Mute, Vector3.zero, 2.0f);
        LeanTween.scale(Exit, Vector3.zero, 2.0f);
        LeanTween.scale(Reset, Vector3.zero, 2.0f);
        // Nothing clears this flag, so the rotation keeps running after the tweens end.
        B_StartRotate = true;
    }

    void Update()
    {
        if (B_StartRotate)
        {
            // 100 degrees per second around each pivot, with four pivots per frame.
            transform.RotateAround(Pause.transform.position, -Vector3.forward, 100 * Time.deltaTime);
            transform.RotateAround(Mute.transform.position, -Vector3.forward, 100 * Time.deltaTime);
            transform.RotateAround(Exit.transform.position, -Vector3.forward, 100 * Time.deltaTime);
            transform.RotateAround(Reset.transform.position, -Vector3.forward, 100 * Time.deltaTime);
        }
    }
}
