/*
 * Parents a player entering this trigger to the trigger's parent so that the player moves with it,
 * and unparents the player to the scene root on exit; Reset does nothing.
 */
using UnityEngine;

public class Level7_PillarDetectionLong : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            other.transform.parent = gameObject.transform.parent.transform;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            other.transform.parent = null;
        }
    }

    public void Reset()
    {
        
    }
}
