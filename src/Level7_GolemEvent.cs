/*
 * Forwards the golem entering this trigger to the event manager by calling the method named like
 * this object.
 */
using UnityEngine;

public class Level7_GolemEvent : MonoBehaviour {
	Level7_GolemEventManager EM;
	// Use this for initialization
	void Start () 
	{
		EM = GameObject.FindGameObjectWithTag("GolemEventManager").GetComponent<Level7_GolemEventManager>();
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Golem")
		{
			EM.SendMessage(name);
		}
	}
}
