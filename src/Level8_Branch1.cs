/*
 * Holds the animator's GoDown flag true while an object tagged Player is inside the trigger, and
 * clears it when that object leaves.
 */
using UnityEngine;

public class Level8_Branch1 : MonoBehaviour
{
    public Animator animator;

    void OnTriggerEnter(Collider other) {

        if (other.tag == "Player") {
            animator.SetBool("GoDown",true);
        }
    }

    void OnTriggerExit(Collider other) {

        if (other.tag == "Player") {
            animator.SetBool("GoDown", false);
        }
    }

   
}
