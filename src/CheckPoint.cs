/*
 * A trigger that, on contact with a Player-tagged collider, sends the tagged checkpoint manager a
 * message named after this object and then disables itself.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {

    private CheckpointManager CM;

	// Use this for initialization
	void Start () {
        CM = GameObject.FindGameObjectWithTag("CheckpointManager").GetComponent<CheckpointManager>();
	}
	
	void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Player")
        {
            CM.SendMessage(this.name);
            this.gameObject.SetActive(false);
        }
    }
}
