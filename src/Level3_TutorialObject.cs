/*
 * Ends the tutorial when a collider tagged "MuteJump" enters its trigger. It re-enables the mute
 * UI, unpauses the player, shows the Reset, Feithbar, Pause and Exit objects, then deactivates
 * itself.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Level3_TutorialObject : MonoBehaviour {

    public UIMute Mute;
    public UriMovement Player;
    public GameObject Hint;
    public GameObject Reset;
    public GameObject Feithbar;
    public GameObject Pause;
    public GameObject Exit;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "MuteJump")
        {
            Mute.StopUIfunction = false;
            Mute.TutorialEnd();
            Player.GetComponent<UriMovement>().b_StartTutorial = false;
            Player.GetComponent<UriMovement>().UnPauseMovement();

            Reset.SetActive(true);
            Feithbar.SetActive(true);
            Pause.SetActive(true);
            Exit.SetActive(true);

            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only shows the four UI objects again; it does not reactivate this object after the trigger
    /// has turned it off.
    /// </summary>
    public void reset()
    {
        Reset.SetActive(true);
        Feithbar.SetActive(true);
        Pause.SetActive(true);
        Exit.SetActive(true);
    }
}
