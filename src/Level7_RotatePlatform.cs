/*
 * Turns the world around the player. When the player enters, it freezes the player and, after 0.3
 * seconds, parents the player here, calls RotateWorld with Type and spins to Rotation.z over three
 * seconds. FinishRotate plays the landing sound, shakes the camera, lets any golem walk on and
 * releases the player. Type 3 triggers only while GetRotateWorldStatus is true. On exit the
 * platform swings back to 0 after a delay unless b_Reset is set. Reset cancels everything and
 * snaps the rotation back over 0.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level7_RotatePlatform : MonoBehaviour
{
    public UriMovement Uri;
    public Level7_Golem Golem;
    public Vector3 Rotation;
    public int Type;
    /// <summary>
    /// Blocks a second start while a rotation is pending or running; it is cleared on exit or
    /// Reset.
    /// </summary>
    bool b_Rotate;
    bool b_Reset;
    public Level7_AudioManager AM;
    public Level7_CameraAnimation _camera;
    Coroutine rotateRoutine;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (Type == 3)
            {
                if (Uri.GetRotateWorldStatus() && !b_Rotate)
                {
                    b_Rotate = true;
                    Uri.PauseMovementFreeze();
                    rotateRoutine = StartCoroutine(DelayRotate());
                }
            }
            else
            {
                if (!b_Rotate)
                {
                    b_Rotate = true;
                    Uri.PauseMovementFreeze();
                    rotateRoutine = StartCoroutine(DelayRotate());
                }
            }

        }
    }

    IEnumerator DelayRotate()
    {
        yield return new WaitForSeconds(0.3f);
        AM.PlaySoundEffect(4);
        // Parenting makes the player turn with the platform during the spin; FinishRotate undoes
        // it.
        Uri.transform.parent = transform;
        Uri.RotateWorld(Type);
        // rotateZ tweens to the angle Rotation.z in degrees, not by that amount.
        LeanTween.rotateZ(gameObject, Rotation.z, 3).setOnComplete(FinishRotate);
    }

    void FinishRotate()
    {
        AM.PlaySoundEffect(5);
        AM.StopSoundEffect(4);
        _camera.Shake();
        if(Golem != null)
        {
            Golem.WalkRight();
        }
        Uri.FinishRotatingWorld();
        Uri.UnPauseMovement();
        Uri.transform.parent = null;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            if (!b_Reset)
            {
                b_Rotate = false;

                // Type 1 waits three seconds before swinging back, other types two; the swing-back
                // itself takes one second.
                if (Type == 1)
                {
                    LeanTween.rotateZ(gameObject, 0, 1).setOnComplete(RotateBackComplete).setDelay(3);
                }
                else
                {
                    LeanTween.rotateZ(gameObject, 0, 1).setOnComplete(RotateBackComplete).setDelay(2);
                }
            }


        }
    }

    void RotateBackComplete()
    {
        _camera.Shake();
        AM.PlaySoundEffect(5);
    }

    public void EarlyReset()
    {
        // Set before the player leaves, this stops the exit from queuing a swing-back.
        b_Reset = true;
    }

    public void Reset()
    {

        // Cancelling stops the forward spin with its FinishRotate callback and any pending
        // swing-back before the quick return to 0.
        LeanTween.cancel(gameObject);
        AM.StopSoundEffect(4);
        AM.StopSoundEffect(5);
        // Stopping the stored coroutine covers a reset during the 0.3-second wait, before any
        // tween exists to cancel.
        if (rotateRoutine != null)
        {
            StopCoroutine(rotateRoutine);
            rotateRoutine = null;
        }
        b_Rotate = false;
        // Any b_Reset set by EarlyReset stays set for another 0.5 seconds, so an exit during the
        // reset queues no swing-back.
        StartCoroutine(DelayReset());
        LeanTween.rotateZ(gameObject, 0, 0.1f);
    }

    IEnumerator DelayReset()
    {
        yield return new WaitForSeconds(0.5f);
        b_Reset = false;
    }
}
