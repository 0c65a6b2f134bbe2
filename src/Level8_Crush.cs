/*
 * Starts the Crush animation when the player enters the trigger and disables _Collider; Reset
 * turns the collider back on and clears the flag.
 */
using UnityEngine;

public class Level8_Crush : MonoBehaviour
{
    public Animator animator;
    public Collider _Collider;
   
    void OnTriggerEnter(Collider other) {

        if (other.tag == "Player") {
            animator.SetBool("Crush",true);
            _Collider.enabled = false;
        }
    }

    public void Reset() {
        _Collider.enabled = true;
        animator.SetBool("Crush",false);
    }
    
}
