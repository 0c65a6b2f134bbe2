/*
 * A two-part door that opens only after both halves are lit. Buttons call GolemDoorActive and
 * UriDoorActive, and Update raises each lit half's emission by one step per frame up to 75. Once
 * both halves are at 75 and the golem is not paused, it hides the pause object, plays sound effect
 * 4 and tweens the halves apart. FinishOpenDoor then swaps to sound 5, shakes the camera and lets
 * the player and the golem move on. Reset cancels the tweens and restores flags, glow, buttons and
 * positions.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Level7_NewDoor : MonoBehaviour
{
    public UriMovement Uri;
    public Level7_Golem Golem;
    public GameObject GolemDoor;
    public GameObject UriDoor;
    public Renderer GolemDoor_Emi;
    public Renderer UriDoor_Emi;
    Vector3 InitialUriPosition;
    Vector3 InitialGolemPosition;

    public Level7_NewButton Button1;
    public Level7_NewButton Button2;
    public CameraAnimation Camera;
    private bool B_GolemDoor;
    private bool B_UriDoor;

    byte byteGolemColor;
    byte byteUriColor;
    bool B_OpenDoor;

    public GameObject PauseEvent;
    public Level7_AudioManager AM;
    public UIController UICont;

    public bool FadeOutUI;
    private bool B_UIFadeOut;

    // Start is called before the first frame update
    void Start()
    {
        InitialGolemPosition = GolemDoor.transform.localPosition;
        InitialUriPosition = UriDoor.transform.localPosition;
    }

    public void GolemDoorActive()
    {
        B_GolemDoor = true;
    }

    /// <summary>
    /// Clearing the flag stops the ramp but leaves the current glow level in place.
    /// </summary>
    public void GolemDoordeactive()
    {
        B_GolemDoor = false;
    }

    public void UriDoorActive()
    {
        // With FadeOutUI set, the UI fades as soon as the player half lights. Otherwise Update
        // fades it once both halves are lit.
        if (FadeOutUI) 
        { 
            UICont.UIFadeOut(); 
        }
        B_UriDoor = true;
    }

    public void Reset()
    {
        // Stops the halves' open tweens before they are snapped back, so a running tween cannot
        // move them again or run the opening callback.
        LeanTween.cancel(GolemDoor);
        LeanTween.cancel(UriDoor);
        B_GolemDoor = false;
        B_UriDoor = false;
        B_OpenDoor = false;
        byteGolemColor = 0;
        byteUriColor = 0;
        // Also returns both linked buttons to their unpressed height.
        Button1.Reset();
        Button2.Reset();
        UriDoor_Emi.material.SetColor("_EmissionColor", new Color32(0, 0, 0, 255));
        GolemDoor_Emi.material.SetColor("_EmissionColor", new Color32(0, 0, 0, 255));
        GolemDoor.transform.localPosition = InitialGolemPosition;
        UriDoor.transform.localPosition = InitialUriPosition;
        B_UIFadeOut = false;

        // PauseEvent is optional; it is re-enabled here because the opening step disables it.
        if (PauseEvent != null)
        {
            PauseEvent.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (B_GolemDoor)
        {
            // Reaching 75 from 0 takes 75 frames.
            if (byteGolemColor < 75)
            {
                byteGolemColor += 1;
            }

            GolemDoor_Emi.material.SetColor("_EmissionColor", new Color32(byteGolemColor, byteGolemColor, byteGolemColor, 255));
        }

        if (B_UriDoor)
        {
            if (byteUriColor < 75)
            {
                byteUriColor += 1;
            }

            UriDoor_Emi.material.SetColor("_EmissionColor", new Color32(byteUriColor, byteUriColor, byteUriColor, 255));
        }

        if (B_UriDoor && B_GolemDoor)
        {
            // B_UIFadeOut limits this fade to one call per Reset.
            if (!FadeOutUI && !B_UIFadeOut)
            {
                B_UIFadeOut = true;
                UICont.UIFadeOut();
            }
            // The exact test for 75 holds because the ramp stops there. B_OpenDoor keeps the
            // opening from starting again on later frames. While the golem is paused, the opening
            // simply waits.
            if (byteUriColor == 75 && byteGolemColor == 75 && !B_OpenDoor && !Golem.B_GolemPause)
            {
                if (PauseEvent != null)
                {
                    PauseEvent.SetActive(false);
                }
                AM.PlaySoundEffect(4);
                B_OpenDoor = true;
                // Only the golem half carries the completion callback; both tweens last one
                // second, so they finish together.
                LeanTween.moveLocalY(GolemDoor, -24, 1f).setOnComplete(FinishOpenDoor);
                LeanTween.moveLocalY(UriDoor, 8, 1f);
            }
        }
    }

    void FinishOpenDoor()
    {
        AM.StopSoundEffect(4);
        AM.PlaySoundEffect(5);
        Camera.Shake();
        Uri.UnPauseMovement();
        Golem.WalkRightRemoveUI();
    }
}
