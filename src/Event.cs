/*
 * A trigger that forwards an entry to the tagged event manager as a message named after this
 * object. The Player flag accepts a Player-tagged collider whose b_Die is false, and the Object
 * flag accepts an Object-tagged one.
 */
using UnityEngine;

public class Event : MonoBehaviour {

    public bool Player;
    public bool Object;
    private EventManager EM;

	// Use this for initialization
	void Start () {
        EM = GameObject.FindGameObjectWithTag("EventManager").GetComponent<EventManager>();
	}
	
	void OnTriggerEnter (Collider other) {
        if(Player)
        {
            if(other.tag=="Player"&&!other.gameObject.GetComponent<UriMovement>().b_Die)
            {
                EM.SendMessage(this.name);
            }
        }

        if (Object)
        {
            if (other.tag == "Object")
            {
                EM.SendMessage(this.name);
            }
        }
	}
}
