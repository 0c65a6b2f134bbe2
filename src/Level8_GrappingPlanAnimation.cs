/*
 * On player entry, fires the grappling animator's Jump trigger and makes Uri jump with argument
 * 15.
 */
using UnityEngine;

public class Level8_GrappingPlanAnimation : MonoBehaviour
{
    public UriMovement Uri;
    public Animator GrappingAnimator;
    void OnTriggerEnter(Collider other) {

        if (other.gameObject.tag == "Player") {

            GrappingAnimator.SetTrigger("Jump");
            Uri.Jump(15);
        }
    }

   public void Jump() {

    }
}
