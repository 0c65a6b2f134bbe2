/*
 * Trigger relay for the exit button: touching an ExitWall opens the door and copies that wall's
 * ExitLayer door placement and turn flags into UIExit, and leaving the wall closes the door.
 */
using UnityEngine;

public class UIExitFunction : MonoBehaviour {

	public UIExit Exit;
	public GameObject ExitDoor;

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "ExitWall")
		{
			Exit.DoorOpen();
			ExitDoor.transform.localPosition = new Vector3(ExitDoor.transform.localPosition.x, ExitDoor.transform.localPosition.y, other.gameObject.GetComponent<ExitLayer>().DoorZPosition);
			Exit.TransferYPosition = other.gameObject.GetComponent<ExitLayer>().DoorYPosition;
			Exit.LeftIn = other.gameObject.GetComponent<ExitLayer>().LeftIn;
			Exit.LeftOut = other.gameObject.GetComponent<ExitLayer>().LeftOut;
		}

		if(other.gameObject.tag == "Golem")
		{
			// Touching a Golem moves the door to local z 3.6 but does not open it.
			ExitDoor.transform.localPosition = new Vector3(ExitDoor.transform.localPosition.x, ExitDoor.transform.localPosition.y, 3.6f);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "ExitWall")
		{
			Exit.DoorClose();
		}
	}
}
