/*
 * Mute object whose trigger opens a door. The first trigger sets b_MuteDoor, raises this object to
 * local y 4.5 over 4.5 seconds with sound 2 and a camera shake, then runs the base handling.
 * Finish shakes the camera again, unpauses Uri only if Event was already inactive, and then
 * deactivates Event.
 */
using System;
using UnityEngine;

public class Level7_DoorMute : MuteObject
{
    public GameObject Event;
    public UriMovement Uri;
    public CameraAnimation Camera;
    public bool b_DoorOpen;
    private Vector3 InitialPosition;
    public AudioManager AM;
    protected override void Start()
    {
        base.Start();
        InitialPosition = transform.localPosition;
    }

    public override void Update()
    {
        base.Update();
    }

    protected override void OnTriggerFunction()
    {
        b_MuteDoor = true;
        // b_DoorOpen stops a second trigger from restarting the rise; only Reset clears it.
        if (!b_DoorOpen)
        {
            OpenDoor();
        }
        StopHint();
        base.OnTriggerFunction();
    }

    private void OpenDoor()
    {
        b_DoorOpen = true;
        if (AM != null)
        {
            AM.PlaySoundEffect(2);
        }
        LeanTween.moveLocalY(gameObject, 4.5f, 4.5f).setOnComplete(Finish);
        Camera.Shake();
    }

    public void Finish()
    {
        Camera.Shake();
        if (!Event.activeInHierarchy)
        {
            Uri.UnPauseMovement();
        }
        Event.SetActive(false);
    }

    /// <summary>
    /// Cancels the rise and restores the starting position before the base reset runs.
    /// </summary>
    public override void Reset()
    {
        LeanTween.cancel(gameObject);
        b_DoorOpen = false;
        transform.localPosition = InitialPosition;
        base.Reset();
    }

}
