/*
 * A trigger that, on Player contact, moves the player to the depth of its 1-based Layer.
 */
using UnityEngine;

public class EventTransferLayer : MonoBehaviour {

    public int Layer;
    public EventManager EventManager;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            EventManager.TransferLayer(Layer);
        }
    }
}
