/*
 * A pressure button that sinks 0.3 units and plays sound effect 9 when the player or the golem
 * enters its trigger. It then lights the player half, the golem half or both halves of the linked
 * door, depending on its two flags. A player press also pauses that player's movement and raises
 * UriButtonOnComplete. A golem press stops the golem and clears its UI. Pause and Unpause toggle
 * the box collider, and Reset snaps the button back to the position captured in Start.
 */
using UnityEngine;

public class Level7_NewButton : MonoBehaviour
{
    public delegate void oncomplete();
    public event oncomplete UriButtonOnComplete;
    public Level7_NewDoor NewDoor;
    public bool b_UriDoor;
    public bool b_GolemDoor;
    Vector3 InitialPosition;
    public Level7_AudioManager AM;
        
    // Start is called before the first frame update
    void Start ()
    {
        InitialPosition = transform.localPosition;
    }

    public void Reset()
    {
        transform.localPosition = InitialPosition;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            AM.PlaySoundEffect(9);
            // The sink is relative to the current height, so each entry before a Reset pushes the
            // button another 0.3 lower.
            LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y - 0.3f, 0.5f);
            other.gameObject.GetComponent<UriMovement>().PauseMovement();
            // The event is raised only for the player, after its movement is paused, and only when
            // a handler is attached.
            if (UriButtonOnComplete != null)
            {
                UriButtonOnComplete();
            }
            
            if (b_UriDoor)
            {
                NewDoor.UriDoorActive();
            }
            if (b_GolemDoor)
            {
                NewDoor.GolemDoorActive();
            }
        }

        // A golem press does everything a player press does except pausing the player and raising
        // the event.
        if (other.gameObject.tag == "Golem")
        {
            AM.PlaySoundEffect(9);
            LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y - 0.3f, 0.5f);
            other.gameObject.GetComponent<Level7_Golem>().StopMove();
            other.gameObject.GetComponent<Level7_Golem>().ClearUI();
            if (b_UriDoor)
            {
                NewDoor.UriDoorActive();
            }
            if (b_GolemDoor)
            {
                NewDoor.GolemDoorActive();
            }
        }
    }

    public void Pause()
    {
        GetComponent<BoxCollider>().enabled = false;
    }

    public void Unpause()
    {
        GetComponent<BoxCollider>().enabled = true;
    }


}
