/*
 * Tutorial event handlers: each EventN method applies one scripted change, such as moving the
 * camera to the next section, opening a door while pausing the player, starting hints or music, or
 * saving progress. Progress is recorded by raising the PlayerPrefs key "Level1" to 1, 2 and 3 in
 * Event4, Event9 and Event10, each time sending an analytic event and calling CS.Save. Update dims
 * the sky emission while B_StartDark is set.
 */
using UnityEngine;

public class Tutorial_EventManager : EventManager
{

    public UIFeithBar FeithBar;
    public UIReset ResetButton;
    public UIPause PauseButton;
    public Tutorial_Hint Hint;
    public Tutorial_AudioManager Audio;
    public GameObject TutorialDoor1;
    public GameObject TutorialDoor2;
    public GameObject TutorialDoor3;
    public GameObject event8;
    public GameObject event11;

    bool B_StartDark;
    public Renderer SkyMaterial;
    /// <summary>
    /// Emission grey level, starting at 255 (white); Update lowers it by one per frame.
    /// </summary>
    byte byteSkyColor = 255;
    public TutorialSymbol TutorialSymbol;

    void Event4()
    {
        Hint.ChangeScene1();
        // Each supported ScreenSize gets its own camera x and HUD positions; any other value moves
        // neither, while the rest of the method still runs.
        if (ScreenSize == "16:9")
        {
            Camera.MoveNextSceneHardcode(-163);
            FeithBar.SetInitialPosition(new Vector3(-18f, 11f, 1f));
            ResetButton.SetInitialPosition(new Vector3(-17f, 9.5f, 1f));
            PauseButton.SetInitialPosition(new Vector3(11f, 9.5f, 1f));
        }
        else if(ScreenSize == "4:3")
        {
            Camera.MoveNextSceneHardcode(-160.5f);
            FeithBar.SetInitialPosition(new Vector3(-18f, 12.5f, 1f));
            ResetButton.SetInitialPosition(new Vector3(-17f, 11, 1f));
            PauseButton.SetInitialPosition(new Vector3(11f, 11, 1f));
        }
        else if(ScreenSize == "IphoneX")
        {
            Camera.MoveNextSceneHardcode(-163);
            FeithBar.SetInitialPosition(new Vector3(-18f, 9.5f, 1f));
            ResetButton.SetInitialPosition(new Vector3(-17f, 8f, 1f));
            PauseButton.SetInitialPosition(new Vector3(11f, 8f, 1f));
        }
        SetLevel(2);
        UICont.UIFadeOut();

        UICont.RemoveAllPages();

        PlayerPrefs.SetInt("Level1", 1);
        Analytic.SendAnalytic("Pass1-1");
        CS.Save();
    }

    void Event5()
    {
        
        UICont.b_FirstDrag = true;
        TutorialDoor1.SetActive(false);
        Player.GetComponent<UriMovement>().PauseMovement();
    }

    void Event6()
    {
        
        TutorialDoor2.SetActive(false);
        Player.GetComponent<UriMovement>().PauseMovement();
    }

    void Event7()
    {
        
        TutorialDoor3.SetActive(false);
        Player.GetComponent<UriMovement>().PauseMovement();
    }

    void Event8()
    {
        event8.SetActive(false);
        Player.GetComponent<UriMovement>().PauseMovement();
    }

    void onCompleteDoor()
    {
        Camera.Shake();
        Player.GetComponent<UriMovement>().UnPauseMovement();
    }

    void Event9()
    {        
        Audio.FadeInMusic();
        // On IphoneX the camera move uses the variant that also takes a Y value, -3.
        if (ScreenSize == "IphoneX")
        {
            Camera.MoveNextSceneHardcodeY(-115f,-3f);
        }
        else
        {
            Camera.MoveNextSceneHardcode(-115f);
        }
        UICont.UIFadeOut();

        PlayerPrefs.SetInt("Level1", 2);
        Analytic.SendAnalytic("Pass1-2");
        CS.Save();
    }

    void Event10()
    {
        Player.GetComponent<UriMovement>().PauseMovement();
        PlayerAnimator.SetBool("Level1Cinematic", true);
        PlayerAnimator.SetTrigger("LV1Cinematic3");
        PlayerPrefs.SetInt("Level1", 3);
        Analytic.SendAnalytic("Pass1-3");
        CS.Save();
    }

    void Event11()
    {
        Hint.StartHint6();
        event11.SetActive(false);
    }

    void Event12()
    {
        Hint.ChangeScene2();
    }

    void Event13()
    {
        Hint.PauseButtonHoldandDrag();
    }

    public void Update()
    {
        if (B_StartDark)
        {
            // The guard keeps the byte from wrapping from 0 to 255; at 60 frames per second the
            // fade from 255 to 0 takes about 4.25 s, and it runs faster or slower with frame rate.
            if(byteSkyColor > 0)
            {
                byteSkyColor--;
            }
            // The colour is still written every frame after reaching 0, keeping the emission
            // black.
            SkyMaterial.material.SetColor("_EmissionColor", new Color32(byteSkyColor, byteSkyColor, byteSkyColor, 255));
        }
    }
}
