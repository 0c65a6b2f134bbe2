/*
 * Collapses a platform when the player enters its trigger while B_Hold is false. It sets the
 * Collap flag, disables Collider so the trigger cannot fire again, and raises WaterParticle to
 * local y 68. Reset clears both animator flags and B_Hold, re-enables Collider and puts the
 * particle back at its starting position.
 */
using UnityEngine;

public class Level8_CollpatePlatform : MonoBehaviour
{
    public bool B_Hold;
    public Animator animator;
    public GameObject WaterParticle;
    public BoxCollider Collider;
    void OnTriggerEnter(Collider other) {

        if (other.tag == "Player" && B_Hold == false) {
            animator.SetBool("Collap", true);
            Collider.enabled = false;
            LeanTween.moveLocalY(WaterParticle, 68, 0.8f);
        }
        
    }

    public void Reset() {

        animator.SetBool("Collap", false);
        animator.SetBool("Hold", false);
        Collider.enabled =true;
        B_Hold = false;
        WaterParticle.transform.localPosition = new Vector3(144.5f,74,6);
    }

}
