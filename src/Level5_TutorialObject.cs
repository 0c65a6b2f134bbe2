/*
 * When a collider tagged ExitTransfer enters, ends the tutorial on the exit, unpauses Uri, shows
 * FeithBar, Reset, Pause and Mute, then deactivates itself so it fires only once.
 */
using UnityEngine;

public class Level5_TutorialObject : MonoBehaviour
{
    public UIExit Exit;
    public UriMovement Player;
    public GameObject FeithBar;
    public GameObject Reset;
    public GameObject Pause;
    public GameObject Mute;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ExitTransfer")
        {
            Exit.TutorialEnd();
            Player.GetComponent<UriMovement>().UnPauseMovement();
            FeithBar.SetActive(true);
            Reset.SetActive(true);
            Pause.SetActive(true);
            Mute.SetActive(true);
            gameObject.SetActive(false);
        }
    }

}
