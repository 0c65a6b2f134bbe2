/*
 * Cloth that launches Uri: a Player trigger sets the Jump animation and plays sound 2. Jump
 * applies JumpOld(14) to Uri, and EndAniamtion and Reset clear the state.
 */
using UnityEngine;

public class Level3_JumpingCloth : MonoBehaviour {

    public Animator animator;
    public UriMovement Uri;
    public Level3_AudioManager AM;

    public void StartAnimation()
    {
        // An unconsumed "Reset" trigger left by Reset is cleared so it cannot fire during the new
        // jump.
        animator.ResetTrigger("Reset");
        animator.SetBool("Jump",true);
        AM.PlaySoundEffect(2);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            StartAnimation();
        }
    }

    public void Jump()
    {
        Uri.JumpOld(14);
    }

    public void EndAniamtion()
    {
        animator.SetBool("Jump",false);
    }

    public void Reset(){
        animator.SetBool("Jump",false);
        animator.SetTrigger("Reset");
    }
}
