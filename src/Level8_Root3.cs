/*
 * The same linger-and-release logic as Level8_Root2, with its GoUp flag, effect 3 on entry and
 * effect 2 on release. It adds a RootWall collider that is switched on while the root is active
 * and off again on release or Reset.
 */
using UnityEngine;

public class Level8_Root3 : MonoBehaviour 
{
    public Animator animator;
    public UriMovement Uri;
    public BoxCollider RootWall;
    public Level8_AudioManager AM;

    private float Timer_Enter;
    private float Timer_Exit;
    private bool B_Enter;
    private bool B_Exit;

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            Timer_Enter += Time.deltaTime;
            B_Exit = false;
            Timer_Exit = 0;
            if (Timer_Enter >= 1.5f && !B_Enter)
            {
                B_Enter = true;
                AM.PlaySoundEffect(3);
                animator.SetBool("GoUp", false);
                Uri.PauseMovementFreeze();
                Uri.UnPauseMovement(3.0f);
                // The wall stays enabled until Update's two-second exit timer or Reset turns it
                // off.
                RootWall.enabled = true;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            B_Exit = true;
        }
    }

    public void Reset()
    {
        AM.StopSoundEffect(3);
        AM.StopSoundEffect(2);
        B_Exit = false;
        B_Enter = false;
        Timer_Enter = 0.0f;
        Timer_Exit = 0.0f;
        // Disables the wall to match GoUp being true, the same pair Update restores after the
        // player leaves.
        RootWall.enabled = false;
        animator.SetBool("GoUp", true);
    }

    private void Update()
    {
        if (B_Exit)
        {
            // Timer_Exit is zeroed each frame the player is in the trigger, so this counts only
            // the time since the last stay.
            Timer_Exit += Time.deltaTime;
            if (Timer_Exit >= 2.0f)
            {
                B_Enter = false;
                B_Exit = false;
                AM.PlaySoundEffect(2);
                Timer_Enter = 0.0f;
                animator.SetBool("GoUp", true);
                RootWall.enabled = false;
            }
        }
    }
}
