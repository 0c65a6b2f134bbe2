/*
 * When the player enters, this snaps the switch's gates shut and pauses the player's movement. It
 * also disables both gate colliders and asks UICont to reset the level.
 */
using UnityEngine;

public class Level8_DoorGate : MonoBehaviour
{
    public UIController UICont;
    public Level8_DoorSwitch Switch;
    public BoxCollider Top;
    public BoxCollider Btm;
    void OnTriggerEnter(Collider other) {

        if (other.gameObject.tag == "Player") {
            Switch.Close();
            other.gameObject.GetComponent<UriMovement>().PauseMovement();
            Top.enabled =false;
            Btm.enabled =false;
            UICont.ResetLevel();
        }
    }
}
