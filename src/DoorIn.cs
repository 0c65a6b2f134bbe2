/*
 * When the player enters, this trigger shows the door, pauses the player and plays its turn-in.
 * After that, this object fades opaque over one second, the player moves to the door's x at the
 * set y and z, and the object fades clear in 0.1 seconds. Reset hides the door and cancels both
 * tweens.
 */
using UnityEngine;

public class DoorIn : MonoBehaviour
{
    public GameObject door;
    public GameObject Player;
    public float PlayerZposition;
    public float PlayerYPosition;

    void OnTriggerEnter (Collider other)
    {
        if (other.tag=="Player")
        {
            door.SetActive(true);
            Player.GetComponent<UriMovement>().PauseMovement(true);
            Player.GetComponent<UriMovement>().TurnMidIn(FinishIn);
        }
    }

    void FinishIn()
    {
        LeanTween.alpha(this.gameObject,1f,1f).setOnComplete(FadeInFinish);
    }

    void FadeInFinish()
    {
        Player.transform.position = new Vector3(door.transform.position.x,PlayerYPosition,PlayerZposition);
        LeanTween.alpha(this.gameObject,0f,0.1f);
    }

    public void Reset()
    {
        this.gameObject.SetActive(true);
        door.SetActive(false);
        LeanTween.cancel(door.gameObject);
        LeanTween.cancel(this.gameObject);
    }
}
