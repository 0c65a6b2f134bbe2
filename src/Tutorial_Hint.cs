/*
 * Drives the tutorial's on-screen hints. Start applies the language and screen-size choices from
 * PlayerPrefs, then two chains of LeanTween callbacks reveal hints in order: Hint1 to Hint4 ending
 * in EndExplosion, which hands control to the player, and Hint6 to Hint8 ending in a door that
 * rises before movement resumes. Update polls the HUD buttons' release flags to show Hint5, and
 * the Reset and ChangeScene methods cancel or hide each group.
 */
using UnityEngine;

public class Tutorial_Hint : MonoBehaviour {

    public GameObject Hint1;
    public GameObject Hint2;
    public GameObject Hint3;
    public GameObject Hint4;
    public GameObject Hint5;
    public GameObject Hint6;
    public GameObject Hint7;
    public GameObject Hint8;

    public Sprite Hint1_EN;
    public Sprite Hint2_EN;
    public Sprite Hint3_EN;
    public Sprite Hint4_EN;
    public Sprite Hint5_EN;
    public Sprite Hint6_EN;
    public Sprite Hint7_EN;
    public Sprite Hint8_EN;
    public Sprite HD1_EN;
    public Sprite HD2_EN;

    public Sprite Hint1_SC;
    public Sprite Hint2_SC;
    public Sprite Hint3_SC;
    public Sprite Hint4_SC;
    public Sprite Hint5_SC;
    public Sprite Hint6_SC;
    public Sprite Hint7_SC;
    public Sprite Hint8_SC;
    public Sprite HD1_SC;
    public Sprite HD2_SC;

    public Sprite Hint1_TC;
    public Sprite Hint2_TC;
    public Sprite Hint3_TC;
    public Sprite Hint4_TC;
    public Sprite Hint5_TC;
    public Sprite Hint6_TC;
    public Sprite Hint7_TC;
    public Sprite Hint8_TC;
    public Sprite HD1_TC;
    public Sprite HD2_TC;

    public Sprite Hint1_JP;
    public Sprite Hint2_JP;
    public Sprite Hint3_JP;
    public Sprite Hint4_JP;
    public Sprite Hint5_JP;
    public Sprite Hint6_JP;
    public Sprite Hint7_JP;
    public Sprite Hint8_JP;
    public Sprite HD1_JP;
    public Sprite HD2_JP;

    public Sprite Hint1_IDN;
    public Sprite Hint2_IDN;
    public Sprite Hint3_IDN;
    public Sprite Hint4_IDN;
    public Sprite Hint5_IDN;
    public Sprite Hint6_IDN;
    public Sprite Hint7_IDN;
    public Sprite Hint8_IDN;
    public Sprite HD1_IDN;
    public Sprite HD2_IDN;

    public Sprite Hint1_Thai;
    public Sprite Hint2_Thai;
    public Sprite Hint3_Thai;
    public Sprite Hint4_Thai;
    public Sprite Hint5_Thai;
    public Sprite Hint6_Thai;
    public Sprite Hint7_Thai;
    public Sprite Hint8_Thai;
    public Sprite HD1_Thai;
    public Sprite HD2_Thai;

    public UIController UIcont;
    public GameObject HoldandDrag1;
    public GameObject HoldandDrag2;

    public UIFeithBar Feithbar;
    public UIReset Reset;
    public UIPause Pause;

    /// <summary>
    /// Set from PlayerPrefs in Start: 1 to 6 pick a sprite set; any other value, including 0 when
    /// the key was never saved, keeps the sprites set in the scene.
    /// </summary>
    int Languague;
    string ScreenSize;

   
    // Use this for initialization
    public void Start()
    {
        // The key is read exactly as spelled, so it must match the spelling used wherever it is
        // saved.
        Languague = PlayerPrefs.GetInt("Languague");
        ScreenSize = PlayerPrefs.GetString("ScreenSize");

        // Only Hint6 to Hint8 are moved per screen size; an unknown ScreenSize leaves their scene
        // positions.
        if (ScreenSize == "16:9")
        {
            Hint6.transform.localPosition = new Vector3(28f, 2f, -11f);
            Hint7.transform.localPosition = new Vector3(30f, 0.5f, -11f);
            Hint8.transform.localPosition = new Vector3(30f, -1f, -11f);
        }
        else if (ScreenSize == "4:3")
        {
            Hint6.transform.localPosition = new Vector3(30f, 2f, -11f);
            Hint7.transform.localPosition = new Vector3(30f, 0.5f, -11f);
            Hint8.transform.localPosition = new Vector3(30f, -1f, -11f);
        }
        else if(ScreenSize == "IphoneX")
        {
            Hint6.transform.localPosition = new Vector3(28f, -3f, -11f);
            Hint7.transform.localPosition = new Vector3(28f, -4f, -11f);
            Hint8.transform.localPosition = new Vector3(28f, -5f, -11f);
        }

        switch (Languague)
        {
            case 1:
                Hint1.GetComponent<SpriteRenderer>().sprite = Hint1_EN;
                Hint2.GetComponent<SpriteRenderer>().sprite = Hint2_EN;
                Hint3.GetComponent<SpriteRenderer>().sprite = Hint3_EN;
                Hint4.GetComponent<SpriteRenderer>().sprite = Hint4_EN;
                Hint5.GetComponent<SpriteRenderer>().sprite = Hint5_EN;
                Hint6.GetComponent<SpriteRenderer>().sprite = Hint6_EN;
                Hint7.GetComponent<SpriteRenderer>().sprite = Hint7_EN;
                Hint8.GetComponent<SpriteRenderer>().sprite = Hint8_EN;

                // The two hold-and-drag prompts use their own HD sprites, swapped with the same
                // language.
                HoldandDrag1.GetComponent<SpriteRenderer>().sprite = HD1_EN;
                HoldandDrag2.GetComponent<SpriteRenderer>().sprite = HD2_EN;

                break;
            case 2:
                Hint1.GetComponent<SpriteRenderer>().sprite = Hint1_SC;
                Hint2.GetComponent<SpriteRenderer>().sprite = Hint2_SC;
                Hint3.GetComponent<SpriteRenderer>().sprite = Hint3_SC;
                Hint4.GetComponent<SpriteRenderer>().sprite = Hint4_SC;
                Hint5.GetComponent<SpriteRenderer>().sprite = Hint5_SC;
                Hint6.GetComponent<SpriteRenderer>().sprite = Hint6_SC;
                Hint7.GetComponent<SpriteRenderer>().sprite = Hint7_SC;
                Hint8.GetComponent<SpriteRenderer>().sprite = Hint8_SC;

                HoldandDrag1.GetComponent<SpriteRenderer>().sprite = HD1_SC;
                HoldandDrag2.GetComponent<SpriteRenderer>().sprite = HD2_SC;
                break;
            case 3:
                Hint1.GetComponent<SpriteRenderer>().sprite = Hint1_TC;
                Hint2.GetComponent<SpriteRenderer>().sprite = Hint2_TC;
                Hint3.GetComponent<SpriteRenderer>().sprite = Hint3_TC;
                Hint4.GetComponent<SpriteRenderer>().sprite = Hint4_TC;
                Hint5.GetComponent<SpriteRenderer>().sprite = Hint5_TC;
                Hint6.GetComponent<SpriteRenderer>().sprite = Hint6_TC;
                Hint7.GetComponent<SpriteRenderer>().sprite = Hint7_TC;
                Hint8.GetComponent<SpriteRenderer>().sprite = Hint8_TC;

                HoldandDrag1.GetComponent<SpriteRenderer>().sprite = HD1_TC;
                HoldandDrag2.GetComponent<SpriteRenderer>().sprite = HD2_TC;
                break;
            case 4:
                Hint1.GetComponent<SpriteRenderer>().sprite = Hint1_JP;
                Hint2.GetComponent<SpriteRenderer>().sprite = Hint2_JP;
                Hint3.GetComponent<SpriteRenderer>().sprite = Hint3_JP;
                Hint4.GetComponent<SpriteRenderer>().sprite = Hint4_JP;
                Hint5.GetComponent<SpriteRenderer>().sprite = Hint5_JP;
                Hint6.GetComponent<SpriteRenderer>().sprite = Hint6_JP;
                Hint7.GetComponent<SpriteRenderer>().sprite = Hint7_JP;
                Hint8.GetComponent<SpriteRenderer>().sprite = Hint8_JP;

                HoldandDrag1.GetComponent<SpriteRenderer>().sprite = HD1_JP;
                HoldandDrag2.GetComponent<SpriteRenderer>().sprite = HD2_JP;
                break;
            case 5:
                Hint1.GetComponent<SpriteRenderer>().sprite = Hint1_IDN;
                Hint2.GetComponent<SpriteRenderer>().sprite = Hint2_IDN;
                Hint3.GetComponent<SpriteRenderer>().sprite = Hint3_IDN;
                Hint4.GetComponent<SpriteRenderer>().sprite = Hint4_IDN;
                Hint5.GetComponent<SpriteRenderer>().sprite = Hint5_IDN;
                Hint6.GetComponent<SpriteRenderer>().sprite = Hint6_IDN;
                Hint7.GetComponent<SpriteRenderer>().sprite = Hint7_IDN;
                Hint8.GetComponent<SpriteRenderer>().sprite = Hint8_IDN;

                HoldandDrag1.GetComponent<SpriteRenderer>().sprite = HD1_IDN;
                HoldandDrag2.GetComponent<SpriteRenderer>().sprite = HD2_IDN;
                break;
            case 6:
                Hint1.GetComponent<SpriteRenderer>().sprite = Hint1_Thai;
                Hint2.GetComponent<SpriteRenderer>().sprite = Hint2_Thai;
                Hint3.GetComponent<SpriteRenderer>().sprite = Hint3_Thai;
                Hint4.GetComponent<SpriteRenderer>().sprite = Hint4_Thai;
                Hint5.GetComponent<SpriteRenderer>().sprite = Hint5_Thai;
                Hint6.GetComponent<SpriteRenderer>().sprite = Hint6_Thai;
                Hint7.GetComponent<SpriteRenderer>().sprite = Hint7_Thai;
                Hint8.GetComponent<SpriteRenderer>().sprite = Hint8_Thai;

                HoldandDrag1.GetComponent<SpriteRenderer>().sprite = HD1_Thai;
                HoldandDrag2.GetComponent<SpriteRenderer>().sprite = HD2_Thai;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Timeline from this call: Hint1 is visible at 3 s, Hint2 at 5 s, the UI starts fading in at 5
    /// s, Hint3 is done at 7 s, Hint4 at 9 s, and EndExplosion runs at 9 s.
    /// </summary>
    public void StartHint1()
    {
        
        LeanTween.alpha(Hint1, 1, 1).setDelay(2).setOnComplete(StartHint2); 
    }

    void StartHint2()
    {
        LeanTween.alpha(Hint2, 1, 1).setDelay(1).setOnComplete(StartHint3);
    }

    void StartHint3()
    {
        // The UI fade begins together with Hint3, before its 1 s delay.
        UIcont.UIFadeIn();

        LeanTween.alpha(Hint3, 1, 1).setDelay(1).setOnComplete(StartHint4);
    }

    void StartHint4()
    {
        LeanTween.alpha(Hint4, 1, 1).setDelay(1).setOnComplete(EndExplosion);
    }

    /// <summary>
    /// HoldandDrag1 is hidden here as well, since EndExplosion shows it after the first four hints.
    /// </summary>
    void ResetHint1to4()
    {
        LeanTween.alpha(Hint1, 0,0.5f);
        LeanTween.alpha(Hint2, 0, 0.5f);
        LeanTween.alpha(Hint3, 0, 0.5f);
        LeanTween.alpha(Hint4, 0, 0.5f);
        LeanTween.alpha(HoldandDrag1, 0, 0.5f);
    }

    void EndExplosion()
    {
        // EnableDrag goes through UICont but Spawn through UIcont; these are separate fields and
        // each must be assigned.
        UICont.EnableDrag();
        UIcont.Spawn();
        Player.UnPauseMovement(1);
        // The hold-and-drag prompt starts 1 s after control returns and is fully shown at 2 s.
        LeanTween.alpha(HoldandDrag1, 1, 1).setDelay(1);
    }

    /// <summary>
    /// Fades Hint1 to Hint4 and HoldandDrag1 out over 0.5 s and brings Hint5 in after 0.5 s, so the
    /// two overlap only for an instant.
    /// </summary>
    public void FeithBarOnMouseUp()
    {
        ResetHint1to4();
        LeanTween.alpha(Hint5, 1, 1).setDelay(0.5f);
    }

    public void PauseButtonHoldandDrag()
    {
        // HoldandDrag2 is shown only while the pause button's release flag is still false.
        if (!Pause.B_OnMouseUp)
        {
            LeanTween.alpha(HoldandDrag2, 1, 1);
        }
    }

    public void ChangeScene1()
    {
        // Clearing the flag here keeps Update from calling FeithBarOnMouseUp, which would bring
        // Hint5 back, for a release recorded before the change.
        Feithbar.B_OnMouseUp = false;
        LeanTween.alpha(Hint5, 0, 0.5f);        
        LeanTween.alpha(HoldandDrag2, 0, 0.5f);
    }

    public void Reset1()
    {
        // cancelAll stops every LeanTween tween, not only this object's, which cuts off any
        // pending step of either hint chain before the fast 0.1 s hide.
        LeanTween.cancelAll();
        LeanTween.alpha(Hint1, 0, 0.1f);
        LeanTween.alpha(Hint2, 0, 0.1f);
        LeanTween.alpha(Hint3, 0, 0.1f);
        LeanTween.alpha(Hint4, 0, 0.1f);
        LeanTween.alpha(HoldandDrag1, 0, 0.1f);
        LeanTween.alpha(Hint5, 0, 0.1f);
        LeanTween.alpha(HoldandDrag2, 0, 0.1f);

        // The chain restarts at once; Hint1's 2 s delay lets the 0.1 s hides finish first.
        StartHint1();
        // Drag is turned off again until EndExplosion re-enables it.
        UICont.DisableDrag();
        UICont.UIFadeOut();
    }

    public void Update()
    {
        // Either button's release triggers the same Hint5 step; both flags are cleared first so
        // one release is handled once, even if both were set in the same frame.
        if (Feithbar.B_OnMouseUp || Reset.B_OnMouseUp)
        {
            Feithbar.B_OnMouseUp = false;
            Reset.B_OnMouseUp = false;
            FeithBarOnMouseUp();
        }
        
    }

    public CameraAnimation Camera;
    public UriMovement Player;
    public GameObject Door1;
    public UIController UICont;
    public AudioManager AM;

    /// <summary>
    /// Timeline from this call: Hint6 done at 4.5 s, Hint7 at 7 s, Hint8 at 9.5 s, then
    /// OnCompleteHint.
    /// </summary>
    public void StartHint6()
    {        
        LeanTween.alpha(Hint6, 1, 1).setDelay(3.5f).setOnComplete(StartHint7);
    }

    void StartHint7()
    {       
        LeanTween.alpha(Hint7, 1, 1).setDelay(1.5f).setOnComplete(StartHint8);
    }

    void StartHint8()
    {
        LeanTween.alpha(Hint8, 1, 1).setDelay(1.5f).setOnComplete(OnCompleteHint);
    }

    /// <summary>
    /// Runs at 9.5 s after StartHint6: the first shake, sound effect 0 and the door's rise all
    /// start together.
    /// </summary>
    void OnCompleteHint()
    {
        Camera.Shake();
        // Door1 rises to local Y 4.5 over 4.5 s; movement resumes only when onCompleteDoor runs at
        // the end.
        LeanTween.moveLocalY(Door1, 4.5f, 4.5f).setOnComplete(onCompleteDoor);
        AM.PlaySoundEffect(0);
    }

    void onCompleteDoor()
    {
        Camera.Shake();
        // A second shake marks the door stopping, then the UI fades in and movement resumes.
        UICont.UIFadeIn(true);
        Player.UnPauseMovement();
    }

    public void Reset2()
    {
        // As in Reset1, cancelAll also halts a door rise in progress from OnCompleteHint, leaving
        // Door1 wherever it stopped, and its completion callback does not run.
        LeanTween.cancelAll();
        LeanTween.alpha(Hint6, 0, 0.1f);
        LeanTween.alpha(Hint7, 0, 0.1f);
        LeanTween.alpha(Hint8, 0, 0.1f);

        UICont.UIFadeOut();
        Player.UnPauseMovement(5);
    }

    public void ChangeScene2()
    {
        // Unlike Reset2 this cancels nothing, so a hint chain still in progress can fade a later
        // hint in afterwards.
        LeanTween.alpha(Hint6, 0, 0.5f);
        LeanTween.alpha(Hint7, 0, 0.5f);
        LeanTween.alpha(Hint8, 0, 0.5f);
    }
        
}
