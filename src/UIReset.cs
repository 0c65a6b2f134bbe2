/*
 * Implements the reset button: while it is dragged its height is clamped to layout-dependent
 * limits and FeithBar follows one unit left and 1.5 above; release runs UIFunction, which asks
 * UICont for a level reset at most once until Reset re-arms b_Reset. The petals fade in or out to
 * mark page state, and the page-drag methods pair with FeithBar's page animations, with b_Tranform
 * blocking resets while one plays.
 */
using UnityEngine;

public class UIReset : UIBaseClass
{
    public delegate void DResetHintStart();
    public event DResetHintStart ResetHintStart;
    public delegate void DResetHintEnd();
    public event DResetHintEnd ResetHintEnd;
    public GameObject FeithBar;
    public bool DisableReset;
    public SpriteRenderer ResetButton;
    /// <summary>
    /// Cleared when a reset is requested and set again only by Reset, so repeated presses request
    /// one reset.
    /// </summary>
    public bool b_Reset = true;
    /// <summary>
    /// Limits PlayAnimation's sound to once until StopAnimation.
    /// </summary>
    bool b_PlayAudio = true;
    public AudioSource Audio;
    public UIPetal[] uipetal;
    protected override void Start()
    {
        base.Start();
    }
    protected override void OnDragging()
    {
        // Only the upper limit moves the button; the lower one only clamps FeithBar. In 16:9, y 12
        // snaps the button to 11 with the bar at 12.5, while y -13 leaves the button there and
        // puts the bar at -10.5.
        float Ypos = transform.localPosition.y;
        if(ScreenSize == "16:9")
        {
            if (Ypos > 11)
            {
                Ypos = 11;
                transform.localPosition = new Vector3(transform.localPosition.x, 11, transform.localPosition.z);
            }
            else if(Ypos < -12)
            {
                Ypos = -12;
            }
            FeithBar.transform.localPosition = new Vector3(transform.localPosition.x - 1, Ypos + 1.5f, transform.localPosition.z);
        }
        else if(Level7 == false)
        {
            if (Ypos > 13.5f)
            {
                Ypos = 13.5f;
                transform.localPosition = new Vector3(transform.localPosition.x, 13.5f, transform.localPosition.z);
            }
            else if (Ypos < -15)
            {
                Ypos = -15;
            }
            FeithBar.transform.localPosition = new Vector3(transform.localPosition.x - 1, Ypos + 1.5f, transform.localPosition.z);
        }
        else
        {
            if (Ypos > 14.5f)
            {
                Ypos = 14.5f;
                transform.localPosition = new Vector3(transform.localPosition.x, 14.5f, transform.localPosition.z);
            }
            else if (Ypos < -16)
            {
                Ypos = -16;
            }
            FeithBar.transform.localPosition = new Vector3(transform.localPosition.x - 1, Ypos + 1.5f, transform.localPosition.z);
        }
        // The bar's handlers run after it is placed, and the hint event after the base drag
        // handling.
        FeithBar.GetComponent<UIFeithBar>().OnDrag_C();
        FeithBar.GetComponent<UIFeithBar>().OnDrag();
        base.OnDragging();
        if (ResetHintStart!=null)
        {
            ResetHintStart();
        }

    }

    public void DisableCollider()
    {
        foreach (BoxCollider temp in AllBoxCollider)
        {
            temp.enabled = false;
        }
    }
    public void EnableCollider()
    {
        foreach (BoxCollider temp in AllBoxCollider)
        {
            temp.enabled = true;
        }
    }

    protected override void OffDragging()
    {
        if (ResetHintEnd != null)
        {
            ResetHintEnd();
        }
        FeithBar.GetComponent<UIFeithBar>().OffDrag();
        FeithBar.GetComponent<UIFeithBar>().OffDrag_C();
        base.OffDragging();
    }

    protected override void UIFunction()
    {
        if (DisableReset == false)
        {
            // Resets are refused while the pause menu is open or a transform effect plays.
            if (UIPauseButton.Pause == false)
            {
                if (b_Tranform == false)
                {
                    if (b_Reset == true)
                    {
                        b_Reset = false;
                        // Dream levels pass true to ResetLevel.
                        if (b_Dream == true)
                        {
                            UICont.ResetLevel(true);
                        }
                        else
                        {
                            UICont.ResetLevel();
                        }

                    }

                    // Runs even when b_Reset was already false, so only the level reset itself is
                    // latched.
                    base.UIFunction();
                }
            }
            
        }
        

    }
    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Fades the petals in and clears the drag state.
    /// </summary>
    public void PlayResetNoPage()
    {
        b_Tranform = false;
        animator.SetBool("OnDrag", false);
        foreach (UIPetal temp in uipetal)
        {
            temp.FadeIn();
        }
    }


    /// <summary>
    /// Fades every petal out over one second.
    /// </summary>
    public void PlayResetGotPage()
    {
        foreach(UIPetal temp in uipetal)
        {
            temp.FadeOut(1f);
        }
    }

    public void OnDrag()
    {
        b_Tranform = true;
        animator.enabled = true;
        animator.SetBool("OnDrag", true);
    }

    public void OffDrag()
    {
        b_Tranform = false;
        animator.SetBool("OnDrag", false);
    }

    public override void Reset()
    {
        // Stops the sound, fades the petals out and re-arms b_Reset before the base reset.
        b_Tranform = false;
        if(Audio != null)
        {
            Audio.Stop();
        }
        PlayResetGotPage();
        b_Reset = true;
        base.Reset();
    }


    public void FadeInSpawn()
    {
        // GetComponentInChildren also searches this object, so its own renderer is picked first if
        // it has one.
        ResetButton = GetComponentInChildren<SpriteRenderer>();
        int id = LeanTween.alpha(ResetButton.gameObject, 1, 2).id;
        // The tween's id fetches its descriptor to attach the completion callback, so FeithBar
        // spawns after the two-second fade.
        LTDescr descr = LeanTween.descr(id);
        descr.setOnComplete(FadeInSpawnFinish);
    }

    public void SetPoition()
    {
        transform.position = new Vector3(0,0,0);
    }
    void FadeInSpawnFinish()
    {
        FeithBar.GetComponent<UIFeithBar>().Spawn();
    }

    public override void StartEffect()
    {
        if (UICont.GetMute() == false)
        {
            // Starts EffectSfx only when sound isn't muted and the source is silent.
            if (Audio.isPlaying == false)
            {
                Audio.clip = EffectSfx;
                Audio.Play();
            }
        }
        base.StartEffect();
    }

    public void PlayAnimation()
    {
        // Marks a page drag, blocking resets until StopAnimation clears it.
        b_Tranform = true;
        if (UICont.GetMute() == false)
        {
            if (Audio.isPlaying == false && b_PlayAudio == true)
            {
                b_PlayAudio = false;
                Audio.clip = EffectSfx;
                Audio.Play();
            }
        }
        animator.SetBool("OnDrag", true);
        FeithBar.GetComponent<UIFeithBar>().OnDragPage();
    }

    public void StopAnimation()
    {
        b_PlayAudio = true;
        b_Tranform = false;
        FeithBar.GetComponent<UIFeithBar>().ResetPageAnimation();
        animator.SetBool("OnDrag", false);
        FeithBar.GetComponent<UIFeithBar>().OffDragPage();
    }
}
