/*
 * PutBirdEnd shows the with-baby bird, hides the other one, returns the player to the plain Uri
 * model and parts, and calls StartSing on the Level8_MummyBird3 found under BirdWithBaby.
 */
using UnityEngine;

public class Level8_UriAnimationWithBird : UriAnimation
{
    public GameObject Uri;
    public GameObject UriWithBird;
    public GameObject UriCape;
    public GameObject UriCloth;
    public GameObject Urihand;
    public GameObject UriLeg;
    public UriMovement UriMovment;
    public GameObject BirdWithBaby;
    public GameObject BirdNoBaby;

    public void PutBirdEnd()
    {
        BirdWithBaby.SetActive(true);
        BirdNoBaby.SetActive(false);
        UriMovment.ChangeModel(Uri, UriCape, UriCloth, Urihand, UriLeg);
        UriWithBird.SetActive(false);
        Uri.SetActive(true);
        BirdWithBaby.GetComponentInChildren<Level8_MummyBird3>().StartSing();
    }
}
