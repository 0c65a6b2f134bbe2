/*
 * A pillar that, once started, loops between its top and bottom heights. Each leg tweens over
 * speed seconds, and its callback starts the other leg after that leg's delay. GoDown cancels the
 * loop and sends the pillar to EndPosition's height. Reset cancels any tween, snaps to the
 * position saved in Start, and restarts the loop when B_StartTween is set.
 */
using UnityEngine;

public class Level7_Pillar : MonoBehaviour
{
    public Vector3 TopPostion;
    public Vector3 BtmPosition;
    public Vector3 EndPosition;
    public Vector3 InitialPosition;

    public int speed;
    public int delaybtm;
    public int delaytop;
    public bool B_StartTween;
    public Level7_AudioManager AM;
    // Start is called before the first frame update
    void Start()
    {
        InitialPosition = transform.localPosition;
        if (B_StartTween)
        {
            StartTween();
        }
    } 

    public void StartTween()
    {
        // Only the Y of each target vector is used. speed is a duration in seconds, so a larger
        // value moves slower.
        LeanTween.moveLocalY(gameObject, TopPostion.y, speed).setOnComplete(EndTween).setDelay(delaytop);
    }

    public void EndTween()
    {
        LeanTween.moveLocalY(gameObject, BtmPosition.y, speed).setOnComplete(StartTween).setDelay(delaybtm);
    }

    public void GoDown()
    {
        // Cancelling first stops the pending callback from restarting the loop.
        LeanTween.cancel(gameObject);
        LeanTween.moveLocalY(gameObject, EndPosition.y, speed).setOnComplete(GoDownComplete);
    }

    void GoDownComplete()
    {
    }

    public void Reset()
    {
        LeanTween.cancel(gameObject);
        transform.localPosition = InitialPosition;
        if (B_StartTween)
        {
            StartTween();
        }
    }
}
