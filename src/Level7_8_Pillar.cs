/*
 * Moves a pillar vertically with LeanTween. It either rises to EndPosition.y, where the level is
 * reset if B_Golem is false, or moves to GolemPosition.y for a golem passed in. B_Golem decides
 * onCompleteUri's outcome: once Activate2 or Activate3 sets it, a finished rise or Return no
 * longer resets the level. When the golem move ends, the golem, and any Uri given through
 * Activate2Add, are unparented. InitialPosition is captured in Start and used by Return and Reset.
 */
using System;
using UnityEngine;

public class Level7_8_Pillar : MonoBehaviour
{
    public Vector3 EndPosition;
    public Vector3 GolemPosition;
    public float Speed;
    private Vector3 InitialPosition;
    public CameraAnimation Camera;
    private GameObject Temp_Golem;
    private GameObject Temp_Uri;
    public Animator GolemAnimator;
    public Level7_AudioManager AM;
    public UIController UICont;
    public bool B_Golem;

    private void Start()
    {
        InitialPosition = transform.localPosition;
    }

    public void Activate()
    {
        // Speed is the tween's duration in seconds, not a rate; the rise starts after 0.3 seconds.
        LeanTween.moveLocalY(gameObject, EndPosition.y, Speed).setOnComplete(onCompleteUri).setDelay(0.3f);
    }

    private void onCompleteUri()
    {
        if(!B_Golem)
        {
            UICont.ResetLevel();
            AM.PlaySoundEffect(5);
            Camera.Shake();
        }
    }

    public void Activate2(GameObject Golem)
    {
        // Cancelling first stops a running rise from Activate, so its level-reset callback never
        // fires.
        LeanTween.cancel(gameObject);
        B_Golem = true;
        LeanTween.moveLocalY(gameObject, GolemPosition.y, Speed).setOnComplete(onCompleteGolem).setDelay(0.3f);
        Temp_Golem = Golem;
    }

    public void Activate2Add(GameObject Uri)
    {
        Temp_Uri = Uri;
    }

    private void onCompleteGolem()
    {
        AM.PlaySoundEffect(5);
        Temp_Golem.transform.parent = null;
        Temp_Golem = null;
        // Temp_Uri is set only by Activate2Add, so it may be null here.
        if(Temp_Uri != null)
        {
            Temp_Uri.transform.parent = null;
            Temp_Uri = null;
        }
        Camera.Shake();
    }

    public void Activate3()
    {
        B_Golem = true;
        LeanTween.cancel(gameObject);
        LeanTween.moveLocalY(gameObject, GolemPosition.y, Speed).setOnComplete(onCompleteGolem2);
    }

    private void onCompleteGolem2()
    {
        AM.PlaySoundEffect(5);
        Camera.Shake();
    }

    public void Return()
    {
        // Return also ends in onCompleteUri, so with B_Golem still false the level is reset once
        // the pillar is back down.
        LeanTween.moveLocalY(gameObject, InitialPosition.y, 1).setOnComplete(onCompleteUri);
    }

    /// <summary>
    /// Cancels any rise or return still running, clears Temp_Uri and B_Golem and puts the pillar
    /// back at once without a tween; Temp_Golem is left as it is.
    /// </summary>
    public void Reset()
    {
        LeanTween.cancel(gameObject);
        Temp_Uri = null;
        B_Golem = false;
        transform.localPosition = InitialPosition;
    }
}
