/*
 * Implements the pause button: UIFunction toggles a pause menu, showing its filter overlay and
 * disabling other buttons, and Escape, ExternelUnpause, Reset and GolemFunctionOff also close it.
 * A normal pause freezes Time.timeScale and all LeanTween tweens; while GolemPause is set, time
 * keeps running and Golem and Player are told to pause instead. OnApplicationPause shows the
 * hidden button when the app goes to the background and opens the menu once on return. Pause and
 * B_PauseButtonPause are shared by all these paths, and PausePress, PauseHintStart and
 * PauseHintEnd tell listeners about presses and drags.
 */
using UnityEngine;

public class UIPause : UIBaseClass
{
    public UriMovement Player;
    public bool Pause;
    public GameObject PauseMenu;
    /// <summary>
    /// Chooses the pause style: set by GolemFunctionOn, cleared by GolemFunctionOff and Reset.
    /// </summary>
    public bool GolemPause;
    bool OnPressDown = false;

    /// <summary>
    /// True only while a pause opened by UIFunction is showing; both unpause paths do nothing
    /// without it.
    /// </summary>
    public bool B_PauseButtonPause;

    public GameObject PauseFunction;

    public delegate void DPausePress();
    public event DPausePress PausePress;
    public delegate void DPauseHintStart();
    public event DPauseHintStart PauseHintStart;
    public delegate void DPauseHintEnd();
    public event DPauseHintEnd PauseHintEnd;

    /// <summary>
    /// Set when backgrounding revealed the hidden button, so unpausing can hide it and disable its
    /// collider again.
    /// </summary>
    bool onApplicationPause;
    /// <summary>
    /// True between a background pause and its resume, so repeated callbacks act once.
    /// </summary>
    bool pauseapplication;
    /// <summary>
    /// Keeps a resume from reopening the menu until an unpause clears it.
    /// </summary>
    bool onApplicationPausing;
    protected override void Start()
    {
        // Looked up by name, replacing any Inspector value; every pause and unpause path uses it.
        PauseFunction = GameObject.Find("PauseFunction");
        base.Start();
    }
    private void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus == true)
        {
            if(pauseapplication == false)
            {
                pauseapplication = true;
                // Only a fully transparent button is revealed and made pressable.
                if (PauseFunction.GetComponent<SpriteRenderer>().color.a == 0)
                {
                    GetComponent<BoxCollider>().enabled = true;
                    PauseFunction.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
                    onApplicationPause = true;
                }
            }
            
            
        }
        else if(pauseapplication == true)
        {
            pauseapplication = false;
            // On resume the pause menu opens once, unless the game is already paused.
            // onApplicationPausing blocks further opens until an unpause.
            if (onApplicationPausing == false && Pause == false)
            {
                onApplicationPausing = true;
                UIFunction();
            }
        }

    }
    /// <summary>
    /// Repeats UIFunction's unpause branch for outside callers and Escape, but skips the reset and
    /// transform checks and doesn't raise PausePress; it does nothing unless B_PauseButtonPause is
    /// set.
    /// </summary>
    public void ExternelUnpause()
    {
        if (B_PauseButtonPause == true)
        {
            // Undoes the sorting order of 11 set when pausing.
            PauseFunction.GetComponent<SpriteRenderer>().sortingOrder = 0;
            onApplicationPausing = false;
            if (onApplicationPause == true)
            {
                onApplicationPause = false;
                GetComponent<BoxCollider>().enabled = false;
                PauseFunction.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
            }
            UICont.EnableButtonFunction();
            B_PauseButtonPause = false;
            LeanTween.resumeAll();
            PauseMenu.SetActive(false);
            Pause = false;
            Time.timeScale = 1f;
            // In Golem mode the Golem and Player are told to resume movement.
            if (GolemPause == true)
            {
                Golem.StickPauseButton();
                Golem.UIUnpause();
                Player.GolemUnpauseMovement();
            }
            // In dream mode the filter stays visible, dropping from alpha 180 back to 80 instead
            // of being hidden.
            if (b_Dream == false)
            {
                PauseFilter.SetActive(false);
            }
            else
            {
                PauseFilter.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,80);
            }
            base.UIFunction();
        }
    }


    public void DisablePauseMenu()
    {
        PauseMenu.SetActive(false);
    }
    protected override void UIFunction()
    {
        // Presses are ignored while UIResetButton.b_Reset is false or a transform effect
        // (b_Tranform) is playing.
        if (UIResetButton.b_Reset == true)
        {
            if (b_Tranform == false)
            {
                if (Pause == false)
                {
                    PauseFunction.GetComponent<SpriteRenderer>().sortingOrder = 11;
                    if (UICont != null)
                    {
                        UICont.DisableButtonFunction(1);
                    }
                    
                    PauseMenu.SetActive(true);
                    Pause = true;
                    B_PauseButtonPause = true;
                    if (b_Dream == false)
                    {
                        PauseFilter.SetActive(true);
                    }
                    else
                    {
                        PauseFilter.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 180);
                    }
                    // A normal pause freezes time; a Golem pause leaves time running, hides
                    // DragPauseEffect by scaling it to zero and hands movement to Golem and
                    // Player.
                    if (GolemPause == false)
                    {
                        LeanTween.pauseAll();
                        Time.timeScale = 0f;
                    }
                    else
                    {
                        DragPauseEffect.transform.localScale = new Vector3(0, 0, 0);
                        foreach (SpriteRenderer temp in AllUISprite)
                        {
                            if (temp != null)
                            {
                                // The animator is disabled first so it can't replace DefaultSprite
                                // on the PauseFunction button.
                                if (temp.gameObject.name == "PauseFunction")
                                {
                                    animator.enabled = false;
                                    temp.sprite = DefaultSprite;
                                }
                            }
                        }
                        LeanTween.pauseAll();
                        Golem.WalkRightPause();
                        Player.GolemPauseMovement();
                    }
                    base.UIFunction();
                }
                else
                {
                    // If Pause is true without B_PauseButtonPause, the press changes nothing but
                    // still raises PausePress below.
                    if (B_PauseButtonPause == true)
                    {
                        PauseFunction.GetComponent<SpriteRenderer>().sortingOrder = 0;
                        onApplicationPausing = false;
                        if (onApplicationPause == true)
                        {
                            onApplicationPause = false;
                            GetComponent<BoxCollider>().enabled = false;
                            PauseFunction.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
                        }
                        UICont.EnableButtonFunction();
                        B_PauseButtonPause = false;
                        LeanTween.resumeAll();
                        PauseMenu.SetActive(false);
                        Pause = false;
                        Time.timeScale = 1f;
                        if (GolemPause == true)
                        {
                            Golem.StickPauseButton();
                            Golem.UIUnpause();
                            Player.GolemUnpauseMovement();
                        }
                        if (b_Dream == false)
                        {
                            PauseFilter.SetActive(false);
                        }
                        else
                        {
                            PauseFilter.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 80);
                        }
                        base.UIFunction();
                    }
                }
                // Raised for every accepted press, whether opening or closing.
                if(PausePress != null)
                {
                    PausePress();
                }
            }
            
        }
    }

    protected override void Update()
    {
        base.Update();

        // Escape toggles through UIFunction while time runs, which includes a Golem pause, and
        // uses ExternelUnpause once time is frozen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(Time.timeScale != 0)
            {
                UIFunction();
            }
            else
            {
                ExternelUnpause();
            }
        }
    }
    /// <summary>
    /// Ends the hint and clears b_Tranform, so presses are accepted again after PlayPlatformEffect.
    /// </summary>
    protected override void OffDragging()
    {
        if (PauseHintEnd != null)
        {
            PauseHintEnd();
        }
        b_Tranform = false;
        base.OffDragging();
    }
    /// <summary>
    /// Starting a drag notifies Golem and hint listeners, clears the animator's Pause and Puzzle
    /// flags and calls Player.UnpauseCharacter.
    /// </summary>
    protected override void OnDragging()
    {
        OnPressDown = true;
        if (Golem != null)
        {
            Golem.PausePress();
        }
        if(PauseHintStart!= null)
        {
            PauseHintStart();
        }
        
        animator.SetBool("Pause", false);
        animator.SetBool("Puzzle", false);
        Player.UnpauseCharacter();
        base.OnDragging();
    }

    public void PlayPlatformEffect()
    {
        // Blocks UIFunction until OffDragging clears it.
        b_Tranform = true;
        animator.SetBool("Pause", true);
    }
    /// <summary>
    /// Forces the unpaused state whatever the current state and also ends Golem mode; unlike the
    /// unpause branch it leaves the button's sorting order and the background-pause flags
    /// unchanged, and in dream mode leaves the filter as it is.
    /// </summary>
    public override void Reset()
    {
        B_PauseButtonPause = false;
        animator.SetBool("Pause", false);
        LeanTween.resumeAll();
        PauseMenu.SetActive(false);
        if (b_Dream == false)
        {
            PauseFilter.SetActive(false);
        }
        Pause = false;
        Time.timeScale = 1f;
        UICont.EnableButtonFunction();
        if (GolemPause == true)
        {
            Golem.UIUnpause();
        }
        GolemPause = false;
        base.Reset();
    }

    public void GolemFunctionOn()
    {
        GolemPause = true;
    }

    /// <summary>
    /// Closes the menu and resumes tweens, but leaves Time.timeScale, B_PauseButtonPause and the
    /// other buttons as they are.
    /// </summary>
    public void GolemFunctionOff()
    {
        if (GolemPause == true)
        {
            GolemPause = false;
            LeanTween.resumeAll();
            PauseMenu.SetActive(false);
            if (b_Dream == false)
            {
                PauseFilter.SetActive(false);
            }
            else
            {
                PauseFilter.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 80);
            }
            Pause = false;
        }
    }
    public void DisableFunction()
    {
        foreach (BoxCollider temp in AllBoxCollider)
        {
            temp.enabled = false;
        }
    }

    /// <summary>
    /// Pushes the button off a MuteJump or ExitTransfer object whose centre is under one unit away:
    /// down 3.5 outside slot mode, otherwise right 1.5 or 3; a ResetButton that close pushes it
    /// down 3.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "MuteJump" || other.tag == "ExitTransfer")
        {
            float Dist = Vector3.Distance(transform.position, other.transform.position);
            // For example, a distance of 0.8 moves the button and 1.2 leaves it in place.
            if (Dist < 1f)
            {
                if (Golem != null)
                {
                    if (Golem.B_SlotMode == false)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 3.5f, transform.localPosition.z);
                    }
                    else
                    {
                        if (other.tag == "MuteJump")
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x + 1.5f, transform.localPosition.y, transform.localPosition.z);
                        }
                        if (other.tag == "ExitTransfer")
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x + 3, transform.localPosition.y, transform.localPosition.z);
                        }
                    }
                }
                else
                {
                    // With no Golem the slot-mode offsets are used.
                    if (other.tag == "MuteJump")
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x + 1.5f, transform.localPosition.y, transform.localPosition.z);
                    }
                    if (other.tag == "ExitTransfer")
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x + 3, transform.localPosition.y, transform.localPosition.z);
                    }
                }
            }
            
        }

        if (other.tag == "ResetButton")
        {
            float Dist = Vector3.Distance(transform.position, other.transform.position);
            if (Dist < 1f)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 3, transform.localPosition.z);
            }
        }
    }
}
