/*
 * Handles a click on the Yes or No button of a prompt. Yes sets time running and, for every
 * checkpoint manager reference that is assigned, starts a two-second fade whose callback is that
 * manager's LoadLevelSelector. No hides the prompt objects, either hides or dims the pause filter
 * depending on b_Dream, re-enables buttons through Exit and sets time running. If
 * Exit.b_InitialPause was set, No also clears it and unpauses through PauseButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButton : MonoBehaviour {

    public bool Y;
    public bool N;
    public GameObject YObject;
    public GameObject NObject;
    public GameObject QuitObject;

    public GameObject mainCamera;
    public UIExit Exit;

    public Tutorial_CheckPointManager Ck0;
    public CheckpointManager_Level1 Ck1;
    public Level2_CheckpointManager Ck2;
    public Level3_CheckpointManager Ck3;
    public Level4_CheckpointManager Ck4;
    public Level5_CheckPointManager Ck5;
    public Level7_CheckPointManager Ck7;
    public Level8_CheckPointManager Ck8;
    
    public FadeFilter fadefilter;

    public GameObject Pausefilter;

    public bool b_Dream = false;

    public UIPause PauseButton;
  
    void OnMouseDown()
    {
        // None of these checks excludes the others, so each assigned manager starts its own fade.
        if (Y)
        {
            if(Ck0 != null)
            {
                Time.timeScale = 1f;

                fadefilter.FadeIn(Ck0.LoadLevelSelector, 2f);
            }

            if (Ck1 != null)
            {
                Time.timeScale = 1f;

                fadefilter.FadeIn(Ck1.LoadLevelSelector, 2f);
            }

            if (Ck2 != null)
            {
                Time.timeScale = 1f;

                fadefilter.FadeIn(Ck2.LoadLevelSelector, 2f);
            }

            if(Ck3 != null)
            {
                Time.timeScale = 1f;

                fadefilter.FadeIn(Ck3.LoadLevelSelector, 2f);
            }

            if (Ck4 != null)
            {
                Time.timeScale = 1f;

                fadefilter.FadeIn(Ck4.LoadLevelSelector, 2f);
            }

            if (Ck5 != null)
            {
                Time.timeScale = 1f;
                fadefilter.FadeIn(Ck5.LoadLevelSelector, 2f);

            }

            if (Ck7 != null)
            {
                Time.timeScale = 1f;
                fadefilter.FadeIn(Ck7.LoadLevelSelector, 2f);

            }

            if (Ck8 != null)
            {
                Time.timeScale = 1f;
                fadefilter.FadeIn(Ck8.LoadLevelSelector, 2f);

            }
        }
        else if(N)
        {
            if (b_Dream == false)
            {
                Pausefilter.SetActive(false);
            }
            else
            {
                // In dream mode the filter stays visible, tinted to alpha 80 of 255, instead of
                // being hidden.
                Pausefilter.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 80);
            }

            YObject.SetActive(false);
            NObject.SetActive(false);
            QuitObject.SetActive(false);

            Exit.EnabaleAllButton();
            Time.timeScale = 1f;

            // The flag is cleared before ExternelUnpause, so it triggers the unpause only once.
            if (Exit.b_InitialPause)
            {
                Exit.b_InitialPause = false;
                PauseButton.ExternelUnpause();
            }
        }
    }
}
