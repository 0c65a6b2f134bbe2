/*
 * Slides a door vertically with LeanTween between its starting height and DoorEndPosition.y,
 * driven by OpenDoor and CloseDoor. When an opening finishes, it plays sound 5, optionally
 * disables the collider, shakes the camera and sends any golem walking right. It then unpauses
 * Uri, unless Event is still active, in which case Event is switched off instead. B_CloseDoor
 * stops a running close from being restarted; OpenDoor and Reset clear it.
 */
using System;
using UnityEngine;

public class Level7_Door : MonoBehaviour
{
    public Vector3 DoorEndPosition;
    private Vector3 InitialPosition;
    private bool B_CloseDoor;
    public Level7_Golem Golem;
    public UriMovement Uri;
    public GameObject Event;
    public CameraAnimation Camera;
    public bool B_DisableCollider;
    public Level7_AudioManager AM;

    public void OpenDoor()
    {
        AM.PlaySoundEffect(4);
        LeanTween.cancel(gameObject);
        // A close cut short here never finishes, so its flag is cleared too.
        B_CloseDoor = false;
        LeanTween.moveLocalY(gameObject, DoorEndPosition.y, 3f).setOnComplete(FinishOpenDoor);
    }

    private void FinishOpenDoor()
    {
        AM.StopSoundEffect(4);
        AM.PlaySoundEffect(5);
        if (B_DisableCollider)
        {
            GetComponent<BoxCollider>().enabled = false;
        }
        Camera.Shake();
        if(Golem != null)
        {
            Golem.WalkRightRemoveUI();
        }
        if(Uri != null)
        {
            if (Event != null)
            {
                if (Event.activeInHierarchy)
                {
                    Event.SetActive(false);
                }
                else
                {
                    Uri.UnPauseMovement();
                }
            }
            else
            {
                Uri.UnPauseMovement();
            }
        }
    }

    public void CloseDoor()
    {
        AM.PlaySoundEffect(4);
        // A second CloseDoor during a close only replays sound 4; the tween is not restarted.
        if(!B_CloseDoor)
        {
            LeanTween.cancel(gameObject);
            B_CloseDoor = true;
            LeanTween.moveLocalY(gameObject, InitialPosition.y, 0.3f).setOnComplete(FinishCloseDoor);
        }
    }

    private void FinishCloseDoor()
    {
        AM.StopSoundEffect(4);
        AM.PlaySoundEffect(5);
        Camera.Shake();
        B_CloseDoor = false;
    }

    public void Reset()
    {
        if (Event != null)
        {
            Event.SetActive(true);
        }
        B_CloseDoor = false;
        LeanTween.cancel(gameObject);
        // Reset moves the door back with a 0.01-second tween rather than setting the position, and
        // it has no completion, so FinishCloseDoor does not run.
        LeanTween.moveLocalY(gameObject, InitialPosition.y, 0.01f);
    }

    public void Pause()
    {
    }

    void Start()
    {
        InitialPosition = transform.localPosition;
    }
}
