/*
 * Coordinates a watchtower scene. Play starts the thug and door animations, then an animation
 * event activates the four Level5_Thug5_9 thugs and starts their walk. Reset returns both
 * animators and all four thugs to their initial state.
 */
using UnityEngine;

public class Levl5_WatchTower : MonoBehaviour
{
    public Animator ThugAnimator;
    public Animator DoorAnimator;
    public Level5_AudioManager AM;

    public Level5_Thug5_9 Thug1;
    public Level5_Thug5_9 Thug2;
    public Level5_Thug5_9 Thug3;
    public Level5_Thug5_9 Thug4;

    public void Reset()
    {
        ThugAnimator.SetTrigger("Initial");
        DoorAnimator.SetTrigger("Initial");
        Thug1.Reset();
        Thug2.Reset();
        Thug3.Reset();
        Thug4.Reset();
    }

    public void Play()
    {
        // Clears an Initial trigger left pending by Reset so it does not compete with Start.
        ThugAnimator.ResetTrigger("Initial");
        DoorAnimator.ResetTrigger("Initial");
        ThugAnimator.SetTrigger("Start");
        DoorAnimator.SetTrigger("Start");
    }

    public void ThugStartAI() // animationevent
    {
        // The objects are activated before startAI so each thug's Update runs the movement that
        // startAI turns on.
        Thug1.gameObject.SetActive(true);
        Thug2.gameObject.SetActive(true);
        Thug3.gameObject.SetActive(true);
        Thug4.gameObject.SetActive(true);
        Thug1.startAI();
        Thug2.startAI();
        Thug3.startAI();
        Thug4.startAI();
    }

    public void PlayRing()
    {
        AM.PlaySoundEffect(8);
    }
}
