/*
 * A root that reacts when the player lingers. While the player stays in the trigger, time
 * accumulates; at 1.5 seconds effect 3 plays, GoDown is switched off and the player is frozen
 * briefly. Two seconds after the player leaves without coming back, GoDown is set again with
 * effect 2 and the timers rearm.
 */
using UnityEngine;

public class Level8_Root1 : MonoBehaviour 
{
    public UriMovement Uri;
    public Animator Root1;
    public Level8_AudioManager AM;

    private float Timer_Enter;
    private float Timer_Exit;
    private bool B_Enter;
    private bool B_Exit;

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            // This is not cleared on exit, so time adds up across visits until the exit timer
            // fires. For example, staying 1 s, leaving for under 2 s and returning triggers after
            // 0.5 s more.
            Timer_Enter += Time.deltaTime;
            B_Exit = false;
            Timer_Exit = 0;
            if (Timer_Enter >= 1.5f && !B_Enter)
            {
                B_Enter = true;
                AM.PlaySoundEffect(3);
                Root1.SetBool("GoDown", false);
                // Freezes the player, and UnPauseMovement with 3.0 is then called at once.
                Uri.PauseMovementFreeze();
                Uri.UnPauseMovement(3.0f);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // Only marks the exit; Update does the timing so a quick return can cancel it.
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
                AM.PlaySoundEffect(2);
                Timer_Enter = 0.0f;
                Root1.SetBool("GoDown", true);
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
        // Leaves the animator in the same state Update sets after the player has gone.
        Root1.SetBool("GoDown", true);
    }
}
