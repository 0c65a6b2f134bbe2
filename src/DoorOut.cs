/*
 * On player contact, this object fades out over half a second while the player turns mid-out; when
 * the fade ends, the player turns left or right and the object is disabled. TurnLeft wins if both
 * flags are set, and with neither set the object stays active and faded.
 */
using UnityEngine;

public class DoorOut : MonoBehaviour
{
    public GameObject Player;
    public bool TurnLeft;
    public bool TurnRight;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            FinishOut();
            Player.GetComponent<UriMovement>().TurnMidOut();
        }
    }

void FinishOut()
    {
        LeanTween.alpha(this.gameObject, 0f, 0.5f).setOnComplete(FadeOutFinish);
    }

void FadeOutFinish()
    {
        if (TurnLeft)
        {
            Player.GetComponent<UriMovement>().TurnLeft();
            this.gameObject.SetActive(false);
        }
        else if (TurnRight)
        {
            Player.GetComponent<UriMovement>().TurnRight();
            this.gameObject.SetActive(false);
        }
    }
}
