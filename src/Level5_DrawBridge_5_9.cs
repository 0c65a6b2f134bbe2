/*
 * Open sets "Open" on the lever and drawbridge animators and starts effect 9. Seven seconds later,
 * it shakes the camera, starts effect 10 and fades effect 9 out over 0.5. Reset stops both
 * effects, sets effect 9's volume to 0.2 and clears both "Open" flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level5_DrawBridge_5_9 : MonoBehaviour 
{
    public Animator LeverAnimator;
    public Animator DrawBridgeAnimator;
    public Level5_AudioManager AM;

    public CameraAnimation Camera;

    public void Open()
    {
        LeverAnimator.SetBool("Open",true);
        DrawBridgeAnimator.SetBool("Open", true);
        AM.PlaySoundEffect(9);
        StartCoroutine(DelayOffSoundEffect());
    }

    IEnumerator  DelayOffSoundEffect()
    {
        yield return new WaitForSeconds(7f);
        Camera.Shake();
        AM.PlaySoundEffect(10);
        AM.FadeOutSFX(9, 0.5f);
    }

    public void Reset()
    {
        // Stopping coroutines first keeps a pending DelayOffSoundEffect from starting effect 10
        // again after the reset.
        StopAllCoroutines();
        AM.StopSoundEffect(9);
        AM.StopSoundEffect(10);
        AM.SetSfxVolume(9, 0.2f);
        LeverAnimator.SetBool("Open", false);
        DrawBridgeAnimator.SetBool("Open", false);
    }
}
