/*
 * Pressure button that calls OpenDoor when a matching collider enters and CloseDoor when it
 * leaves, dipping itself 0.3 units down and back. B_UriButton reacts to the Player tag and
 * B_GolemButton to the Golem tag; both can be set. GolemEnter marks a golem that entered and has
 * not left. Unpause re-enables the collider and, if GolemEnter is still set, closes the door and
 * raises the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level7_DoorButton : MonoBehaviour
{
    public Level7_Door Door;
    public bool B_UriButton;
    public bool B_GolemButton;
    private bool GolemEnter;

    private Vector3 InitialPosition;

    public void Start()
    {
        InitialPosition = transform.localPosition;
    }

    public void Pause()
    {
        GetComponent<BoxCollider>().enabled = false;
    }

    public void Unpause()
    {
        GetComponent<BoxCollider>().enabled = true;
        if (GolemEnter)
        {
            GolemEnter = false;
            Door.CloseDoor();
            LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y+0.3f, 0.5f);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if(B_UriButton && other.gameObject.tag == "Player")
        {
            Door.OpenDoor();
            // Each move is relative to the current height, so an enter without a matching exit
            // leaves the button 0.3 lower until DelayReset restores InitialPosition.
            LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y - 0.3f, 0.5f);
        }
        if (B_GolemButton && other.gameObject.tag == "Golem")
        {
            GolemEnter = true;
            Door.OpenDoor();
            LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y - 0.3f, 0.5f);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (B_UriButton && other.gameObject.tag == "Player")
        {
            Door.CloseDoor();
            LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y + 0.3f, 0.5f);
        }
        if (B_GolemButton && other.gameObject.tag == "Golem")
        {
            GolemEnter = false;
            Door.CloseDoor();
            LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y + 0.3f, 0.5f);
        }
    }

    public void Reset()
    {
        StartCoroutine(DelayReset());
    }

    IEnumerator DelayReset()
    {
        // The half-second wait means the restore lands after any 0.5-second press tween that was
        // already running.
        yield return new WaitForSeconds(0.5f);
        gameObject.transform.localPosition = InitialPosition;
        GolemEnter = false;
    }

}
