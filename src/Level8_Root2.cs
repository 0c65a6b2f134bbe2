/*
 * The same linger-and-release logic as Level8_Root1, but it drives a GoUp flag on Root2 and swaps
 * the two effects. Effect 2 plays when the player has stayed 1.5 seconds, and effect 3 when the
 * root resets two seconds after they leave.
 */
using UnityEngine;

public class Level8_Root2 : MonoBehaviour 
{ 
    public UriMovement Uri;
    public Animator Root2;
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
            // Any frame in the trigger cancels a pending exit, so leaving and returning within 2
            // seconds keeps the root in place.
            B_Exit = false;
            Timer_Exit = 0;
            if (Timer_Enter >= 1.5f && !B_Enter)
            {
                B_Enter = true;
                AM.PlaySoundEffect(2);
                Root2.SetBool("GoUp", false);
                Uri.PauseMovementFreeze();
                Uri.UnPauseMovement(3.0f);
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

    private void Update()
    {
        if (B_Exit)
        {
            Timer_Exit += Time.deltaTime;
            if (Timer_Exit >= 2.0f)
            {
                B_Enter = false;
                B_Exit = false;
                AM.PlaySoundEffect(3);
                Timer_Enter = 0.0f;
                Root2.SetBool("GoUp", true);
            }
        }
    }

    public void Reset()
    {
        B_Exit = false;
        B_Enter = false;
        Timer_Enter = 0.0f;
        Timer_Exit = 0.0f;
        AM.StopSoundEffect(3);
        AM.StopSoundEffect(2);
        // Reset leaves GoUp true, the same state Update sets after the player has gone.
        Root2.SetBool("GoUp", true);
    }
}
