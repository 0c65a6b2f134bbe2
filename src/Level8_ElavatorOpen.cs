/*
 * On player entry this shows MusicPlatform if one is assigned, pauses Uri and then unpauses it
 * with argument 2, and opens the base and platform animators. It also fades out the UI, removes
 * its pages, stores Scene under the Level8 key and sends the "Pass7-9" analytics event. There is
 * no entry guard, so each entry repeats every step.
 */
using UnityEngine;

public class Level8_ElavatorOpen : MonoBehaviour
{
    public UriMovement Uri;
    public Animator Base;
    public Animator Platform;
    public UIController UICont;
    public int Scene;
    public GameObject MusicPlatform;
    void OnTriggerEnter(Collider other) {

        if (other.tag == "Player") {

            if (MusicPlatform != null) {
                MusicPlatform.SetActive(true);
            }
            Uri.PauseMovement();
            Uri.UnPauseMovement(2);
            Base.SetBool("Open", true);
            Platform.SetBool("Open", true);
            UICont.UIFadeOut();
            UICont.RemoveAllPages();
            PlayerPrefs.SetInt("Level8", Scene);
            Analytic.SendAnalytic("Pass7-9");
        }
    }
}
