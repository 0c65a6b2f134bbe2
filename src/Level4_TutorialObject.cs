/*
 * When this trigger meets a collider tagged PauseStop, it ends the level 4 tutorial. It unpauses
 * sound effect 4, tells the pause UI the tutorial ended, and resumes player movement. It then
 * shows the four UI objects, enables the watch guard's animator and hides itself. reset only shows
 * the four UI objects again.
 */
using UnityEngine;

public class Level4_TutorialObject : MonoBehaviour
{
    public UIPause Pause;
    public UriMovement Player;
    public Animator WatchGuard;

    public GameObject FeithBar, Reset, Mute, Exit;

    public Level4_AudioManager AM;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PauseStop")
        {
            AM.UnPauseSoundEffect(4);
            Pause.TutorialEnd();
            Player.GetComponent<UriMovement>().b_StartTutorial = false;
            Player.GetComponent<UriMovement>().UnPauseMovement();
            FeithBar.SetActive(true);
            Reset.SetActive(true);
            Mute.SetActive(true);
            Exit.SetActive(true);
            WatchGuard.enabled = true;
            gameObject.SetActive(false);
        }

    }
    public void reset()
    {
        FeithBar.SetActive(true);
        Reset.SetActive(true);
        Mute.SetActive(true);
        Exit.SetActive(true);
    }

}
