/*
 * Base behaviour for a sprite-based UI piece that is either tapped or, if dragable, held and
 * dragged. A press starts a 0.15-second timer that Update counts down; releasing before it ends
 * runs UIFunction, which flips sprites between default and pressed, while holding past it sets
 * B_Drag and makes Update follow the mouse. The first drag frame calls UICont.RemovePage and grows
 * DragPauseEffect, whose completion freezes time, and the drop undoes this and calls
 * CalculateNoPage. Start sets the y position from the ScreenSize preference, Update clamps the
 * position by the same preference, and Reset returns to the recorded InitialPosition.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBaseClass : MonoBehaviour {
    
    /// <summary>
    /// Filled from the children in Start and collected again in FadeOutUI; most loops skip null
    /// entries.
    /// </summary>
    public SpriteRenderer[] AllUISprite;
    public Sprite DefaultSprite;
    /// <summary>
    /// UIFunction flips each child sprite between DefaultSprite and PressedSprite; a sprite that
    /// matches neither is left as it is.
    /// </summary>
    public Sprite PressedSprite;
	public AudioClip PressedDownSfx;
	public AudioClip EffectSfx;
	public AudioClip FreezeTimeSfx;

	protected AudioSource UIAudioSource;

	public bool B_Dragable;
    /// <summary>
    /// True while the mouse is held on this object; only then does Update count Timer down.
    /// </summary>
    private bool B_CounterStart = false;
    /// <summary>
    /// Set by Update once Timer reaches zero and cleared on release; decides whether the release is
    /// a tap or a drop.
    /// </summary>
    public bool B_Drag = false;
    
	/// <summary>
	/// Offset from the piece to the mouse at press time, so the grab point stays under the pointer;
	/// for example, mouse at (3,2) over a piece at (1,1) gives (2,1).
	/// </summary>
	private Vector2 Different;
	protected BoxCollider[] AllBoxCollider;

    private Vector3 InitialPosition;
    /// <summary>
    /// Hold threshold in seconds, reset to 0.15 on every release; it counts scaled time, so it does
    /// not advance while Time.timeScale is 0.
    /// </summary>
    private float Timer = 0.15f;

    private bool UIActive = true;
    /// <summary>
    /// Set by OutOffPage_C and cleared by Reset; while it is set, OffDrag_C leaves the greyed
    /// colours alone.
    /// </summary>
    private bool B_nopage = false;
    public UIController UICont;
    public GameObject mainCamera;
	protected Animator animator;

    public ParticleSystem DragEffect;
    public ParticleSystem PlatformEffect;

	public UIReset UIResetButton;
	public UIPause UIPauseButton;

    /// <summary>
    /// True until the first drag frame of a hold; Update clears it and OnMouseUp sets it back, so
    /// the page and pause steps pair up once per drag.
    /// </summary>
    private bool B_DragEffectStart = true;

    public bool b_Dream = false;
    public bool b_Tranform = false;

    public GameObject PauseFilter;
    protected Transform Parent;

    public Level7_Golem Golem;
    public bool B_TouchGolem = false;

    public bool B_OnMouseUp;

    protected bool B_Tutorial;

    public GameObject DragPauseEffect;

    /// <summary>
    /// LeanTween ids of the grow and shrink tweens, kept so that each tween can cancel the other.
    /// </summary>
    private int DragEffectOut;
    private int DragEffectIn;

    public string ScreenSize;
    public bool Level7 = false;

    /// <summary>
    /// While true, Update does nothing and OffDrag_C paints sprites fully transparent.
    /// </summary>
    protected bool B_FadeOut = false;

    public GameObject TutorialObject;

    /// <summary>
    /// Caches components and the UIController found by tag, then sets local y from the ScreenSize
    /// preference, with FaithBar placed higher than the other pieces.
    /// </summary>
    protected virtual void Start()
    {
        ScreenSize = PlayerPrefs.GetString("ScreenSize");

        Parent = transform.parent;

        UICont = GameObject.FindGameObjectWithTag("UIController").GetComponent<UIController>();
        AllUISprite = GetComponentsInChildren<SpriteRenderer>();
        AllBoxCollider = GetComponentsInChildren<BoxCollider>();
        mainCamera = Camera.main.gameObject;

		if (GetComponent<AudioSource>() != null)
		{
			UIAudioSource = GetComponent<AudioSource>();
		}

		if (GetComponentInChildren<Animator>() != null)
		{
			animator = GetComponentInChildren<Animator>();
		}

        // If the stored string matches none of the three values, the y position is left where the
        // scene placed it.
        if (ScreenSize == "IphoneX")
        {
            if(gameObject.name == "FaithBar")
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 9.5f, transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 8f, transform.localPosition.z);
            }
        }
        else if(ScreenSize == "16:9")
        {
            if (gameObject.name == "FaithBar")
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 11f, transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 9.5f, transform.localPosition.z);
            }
        }
        else if(ScreenSize == "4:3")
        {
            if (gameObject.name == "FaithBar")
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 12.5f, transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 11f, transform.localPosition.z);
            }
        }

        
        // Recorded after the screen adjustment, so Reset returns to the adjusted spot.
        InitialPosition = transform.localPosition;

		
    }

    /// <summary>
    /// Re-parents to the parent cached in Start and zeroes local rotation before reading
    /// localPosition, so the offset is taken against the same parent that Update positions in.
    /// </summary>
    void OnMouseDown()
    {
        B_CounterStart = true;

        Vector3 MousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.parent = Parent;
        transform.localEulerAngles = new Vector3(0, 0, 0);

        Vector3 currentPosition = transform.localPosition;

        Different = new Vector2(MousePos.x - currentPosition.x, MousePos.y - currentPosition.y);
             
    }

    /// <summary>
    /// A release before B_Drag is set counts as a tap and runs UIFunction; otherwise a dragable
    /// piece is dropped and its drag state is undone.
    /// </summary>
    void OnMouseUp()
    {
        if (B_Drag == false)
        {
            UIFunction();
        }
        else
        {
            if (B_Dragable == true)
            {
                B_OnMouseUp = true;
                UICont.DragPlayerUnpause();

                // False only if Update ran the first-drag step during this hold, so the undo below
                // runs once per drag.
                if (!B_DragEffectStart)
                {
                    B_DragEffectStart = true;

                    // Only the drag whose Update removed a page drops the count.
                    if (!B_Tutorial)
                    {
                        UICont.CalculateNoPage();
                    }

                    if (DragPauseEffect != null)
                    {
                        // Cancelling the grow tween keeps its completion callback from freezing
                        // time after the drop; time is then set running again in case it already
                        // froze.
                        LeanTween.cancel(DragEffectOut);
                        Time.timeScale = 1;
                        if (!B_Tutorial)
                        {
                            DragEffectIn = LeanTween.scale(DragPauseEffect, new Vector3(0, 0, 0), 0.5f).setUseEstimatedTime(true).id;
                        }
                    }
                }

                // Colliders were turned off on every drag frame, so they are turned back on here
                // to let the piece be pressed again.
                foreach (BoxCollider B in AllBoxCollider)
                {
                    B.enabled = true;
                }

                if (DragEffect != null)
                {
                    DragEffect.Clear();
                }

                if (!B_Tutorial)
                {
                    if (animator != null)
                    {
                        animator.SetBool("OnDrag", false);
                        animator.SetBool("Puzzle", false);
                    }
                }

                OffDragging();

                if (Golem != null)
                {
                    Golem.CheckHint();
                }
            }
            
        }

        // Cleared for the next press whichever branch ran.
        B_Drag = false;
        B_CounterStart = false;
        Timer = 0.15f;

        
    }
    /// <summary>
    /// Runs the hold timer, drives the drag, and clamps the position to the screen bounds; the
    /// whole body is skipped while faded out.
    /// </summary>
    protected virtual void Update()
    {
        if (!B_FadeOut)
        {
            // Once the hold passes 0.15 s, B_Drag stays true until OnMouseUp; at 60 fps this takes
            // about nine frames.
            if (Timer <= 0f)
            {
                B_Drag = true;
            }

            else
            {
                if (B_CounterStart == true)
                {
                    Timer -= Time.deltaTime;
                }
            }

            // Dragging also needs UICont.CurrentPage above zero; with no pages left the piece
            // stays put even though B_Drag is set.
            if (B_Drag == true && B_Dragable == true && UICont.CurrentPage > 0)
            {
                if (Golem != null)
                {
                    Golem.HintStart();
                }

                Vector3 MousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);


                // Subtracts the grab offset and lifts the piece 1.5 units above the pointer, with
                // z fixed at 1.
                transform.localPosition = new Vector3(MousePos.x - Different.x, MousePos.y - Different.y + 1.5f, 1f);

                foreach (BoxCollider B in AllBoxCollider)
                {
                    B.enabled = false;
                }

                if (DragEffect != null)
                {
                    if (!DragEffect.isPlaying)
                    {
                        DragEffect.Play();

                        // Advances the particles by one unscaled frame, so they move even when
                        // Time.timeScale is 0.
                        DragEffect.Simulate(Time.unscaledDeltaTime, true, false);
                    }
                    
                }

                // First drag frame only: takes a page outside the tutorial, grows DragPauseEffect
                // to scale 6 over 0.2 s, and then freezes time through OnCompleteStartPause.
                if (B_DragEffectStart == true)
                {
                    if (!B_Tutorial)
                    {
                        UICont.RemovePage();
                    }
                    
                    B_DragEffectStart = false;

                    if (DragPauseEffect != null)
                    {
                        // Cancels any shrink still running from a previous drop, so the two tweens
                        // don't act on the same object at once.
                        LeanTween.cancel(DragEffectIn);

                        DragEffectOut = LeanTween.scale(DragPauseEffect, new Vector3(6, 6, 0), 0.2f).setUseEstimatedTime(true).setOnComplete(OnCompleteStartPause).id;


                        if (!B_Tutorial)
                        {
                            if (!UICont.GetMute())
                            {
                                UIAudioSource.clip = FreezeTimeSfx;
                                UIAudioSource.Play();
                            }
                        }

                    }
                    
                }

                if (animator != null)
                {
                    animator.enabled = true;
                    animator.SetBool("OnDrag", true);
                }

                OnDragging();

            }

            // Clamps the position on every frame, dragged or not; with 16:9, y 13.4 becomes 12 and
            // x -30 becomes -22.5, while 4:3 uses ±16 for y on Level7 and ±15 for y and ±20 for x
            // otherwise.
            if (ScreenSize == "IphoneX")
            {
                if (transform.localPosition.y > 9.5f)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, 9.5f, transform.localPosition.z);
                }
                if (transform.localPosition.y < -9.5f)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, -9.5f, transform.localPosition.z);
                }
                if (transform.localPosition.x < -22.5f)
                {
                    transform.localPosition = new Vector3(-22.5f, transform.localPosition.y, transform.localPosition.z);
                }
                if (transform.localPosition.x > 22.5f)
                {
                    transform.localPosition = new Vector3(22.5f, transform.localPosition.y, transform.localPosition.z);
                }
            }
            else if (ScreenSize == "16:9")
            {
                if (transform.localPosition.y > 12)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, 12, transform.localPosition.z);
                }
                if (transform.localPosition.y < -12)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, -12, transform.localPosition.z);
                }
                if (transform.localPosition.x < -22.5f)
                {
                    transform.localPosition = new Vector3(-22.5f, transform.localPosition.y, transform.localPosition.z);
                }
                if (transform.localPosition.x > 22.5f)
                {
                    transform.localPosition = new Vector3(22.5f, transform.localPosition.y, transform.localPosition.z);
                }
            }
            else if (ScreenSize == "4:3")
            {

                if (Level7)
                {
                    if (transform.localPosition.y > 16)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, 16, transform.localPosition.z);
                    }
                    if (transform.localPosition.y < -16)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, -16, transform.localPosition.z);
                    }
                    if (transform.localPosition.x < -22.5f)
                    {
                        transform.localPosition = new Vector3(-22.5f, transform.localPosition.y, transform.localPosition.z);
                    }
                    if (transform.localPosition.x > 22.5f)
                    {
                        transform.localPosition = new Vector3(22.5f, transform.localPosition.y, transform.localPosition.z);
                    }

                }
                else
                {
                    if (transform.localPosition.y > 15)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, 15, transform.localPosition.z);
                    }
                    if (transform.localPosition.y < -15)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, -15, transform.localPosition.z);
                    }
                    if (transform.localPosition.x < -20f)
                    {
                        transform.localPosition = new Vector3(-20, transform.localPosition.y, transform.localPosition.z);
                    }
                    if (transform.localPosition.x > 20f)
                    {
                        transform.localPosition = new Vector3(20, transform.localPosition.y, transform.localPosition.z);
                    }
                }
                    
                
                
            }
        }
        
        
            
    }

    /// <summary>
    /// Completion of the grow tween; once time is frozen, scaled tweens and the hold timer stop,
    /// which is why the effect tweens use estimated time.
    /// </summary>
    void OnCompleteStartPause()
    {
        Time.timeScale = 0f;
    }

    

    /// <summary>
    /// Whitens every child sprite except those named PauseDragEffect and uri_petal.
    /// </summary>
    public void OnDrag_C()
    {
            foreach (SpriteRenderer S in AllUISprite)
            {
                if (S != null)
                {
                    if(S.gameObject.name != "PauseDragEffect" && S.gameObject.name != "uri_petal")
                    {
                    S.color = new Color32(255, 255, 255, 255);
                    }
                    
                }
            }
    }

    /// <summary>
    /// Does nothing once OutOffPage_C has greyed the piece; otherwise it restores white, fully
    /// transparent if the piece is faded out.
    /// </summary>
    public void OffDrag_C()
    {

        
        if (!B_nopage)
        {
            foreach (SpriteRenderer S in AllUISprite)
            {
                if (S != null)
                {
                    if (S.gameObject.name != "PauseDragEffect" && S.gameObject.name != "uri_petal")
                    {
                        if (B_FadeOut == false)
                        {
                            S.color = new Color32(255, 255, 255, 255);
                        }
                        else
                        {
                            S.color = new Color32(255, 255, 255, 0);
                        }
                        
                        
                    }
                    
                }
            }
        }
        
    }

    /// <summary>
    /// Greys every sprite to (79,79,79) and sets B_nopage, which stops OffDrag_C from undoing the
    /// grey until Reset.
    /// </summary>
    public void OutOffPage_C()
    {
        B_nopage = true;


        foreach (SpriteRenderer S in AllUISprite)
        {
            if (S != null)
            {
                S.color = new Color32(79, 79, 79, 255);
            }
        }
    }

    public void ChangeColorWhite()
    {
        foreach (SpriteRenderer S in AllUISprite)
        {
            if (S != null)
            {
                S.color = new Color32(255, 255, 255, 255);
            }
        }
    }

    /// <summary>
    /// Replaces both sprites and shows the new default on every child except PauseDragEffect, after
    /// disabling the animator as UIFunction does before it shows a pressed sprite.
    /// </summary>
    public void ChangeSprite(Sprite Default, Sprite Pressed)
    {
        animator.enabled = false;
        DefaultSprite = Default;
        PressedSprite = Pressed;

        foreach (SpriteRenderer S in AllUISprite)
        {
            if(S.gameObject.name != "PauseDragEffect")
            {
                S.sprite = DefaultSprite;
            }
            
        }
    }

    public void DisableAnimator()
    {
        animator.enabled = false;
    }

    public void OnDragAnimation()
    {
        animator.enabled = true;
        animator.SetBool("OnDrag", true);
    }

    public void PuzzleAnimation()
    {
        animator.enabled = true;
        animator.SetBool("Puzzle", true);
    }

    /// <summary>
    /// Skips the colour restore when CurrentPage is 0; subclasses can override this.
    /// </summary>
    protected virtual void OffDragging()
    {
        if (UICont.CurrentPage == 0)
        {
        }
        else
        {
            OffDrag_C();
        }
    }
    protected virtual void OnDragging()
    {
        OnDrag_C();
    }

    /// <summary>
    /// Tap handler: toggles UIActive, plays PressedDownSfx unless muted, and flips each child
    /// sprite; the animator is off while the pressed sprite shows and is turned back on for
    /// dragable pieces when the default returns.
    /// </summary>
    protected virtual void UIFunction()
    {
        GetComponent<BoxCollider>().enabled = true;

        if (UIActive == true)
        {
            UIActive = false;
        }
        else
        {
            UIActive = true;
        }

		if (!UICont.GetMute())
		{
			UIAudioSource.clip = PressedDownSfx;
			UIAudioSource.Play();
		}

        if (AllUISprite != null)
        {
            foreach (SpriteRenderer S in AllUISprite)
            {
                if (S != null)
                {
                    if (S.sprite == DefaultSprite)
                    {
                        if (PressedSprite != null)
                        {
                            if (animator != null)
                            {
                                animator.enabled = false;
                            }
                            S.sprite = PressedSprite;
                        }
                        

                    }
                    else if (S.sprite == PressedSprite)
                    {
                        if(B_Dragable == true && animator != null)
                        {
                            animator.enabled = true;
                        }
                        
                        S.sprite = DefaultSprite;
                    }
                }

            }
        }
        
    }

    public void DisableButtonFunction()
    {
        GetComponent<BoxCollider>().enabled = false;
    }

    public void EnableButtonFunction()
    {
        GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Restores pressed sprites, hides the tutorial object and shrinks DragPauseEffect, re-parents,
    /// then returns to InitialPosition with zero rotation and clears the drag animation flags.
    /// </summary>
    public virtual void Reset()
    {
        if (AllUISprite != null)
        {
            foreach (SpriteRenderer S in AllUISprite)
            {
                if (S != null)
                {
                    if (S.sprite == PressedSprite)
                    {

                        if (B_Dragable == true && animator != null)
                        {
                            animator.enabled = true;
                        }
                        S.sprite = DefaultSprite;
                    }
                }

            }

        }

        if (TutorialObject != null)
        {
            TutorialObject.SetActive(false);

            DragPauseEffect.transform.localScale = new Vector3(0, 0, 0);
        }

        B_OnMouseUp = false;

        transform.parent = Parent;
        B_nopage = false;
        b_Tranform = false;

        transform.localPosition = InitialPosition;
        transform.eulerAngles = new Vector3(0, 0, 0);



        if(animator != null)
        {
            animator.SetBool("OnDrag", false);
            animator.SetBool("Puzzle", false);
        }

        foreach (SpriteRenderer S in AllUISprite)
        {
            if (S != null)
            {
                // Keeps each sprite's current alpha while setting its RGB channels.
                S.color = new Color(255, 255, 255, S.color.a);
            }
        }

    }

    /// <summary>
    /// Sets time running, disables colliders and collects child sprites again before fading them
    /// all to alpha 0 over 0.3 s; B_FadeOut makes Update skip its work.
    /// </summary>
    public void FadeOutUI()
    {
        B_FadeOut = true;

        Time.timeScale = 1;
        foreach (BoxCollider B in AllBoxCollider)
        {
            B.enabled = false;
        }


        AllUISprite = GetComponentsInChildren<SpriteRenderer>();

        foreach (SpriteRenderer S in AllUISprite)
        {
            if (S != null)
            {
                LeanTween.alpha(S.gameObject, 0f, 0.3f);
            }
        }
    }

    /// <summary>
    /// Reverses FadeOutUI over 2 s in estimated time, but leaves uri_petal sprites transparent.
    /// </summary>
    public void FadeInUI()
    {
        B_FadeOut = false;

        foreach (BoxCollider B in AllBoxCollider)
        {
            B.enabled = true;
        }

        foreach (SpriteRenderer S in AllUISprite)
        {
            if (S != null && S.name != "uri_petal")
            {
                LeanTween.alpha(S.gameObject, 1f, 2f).setUseEstimatedTime(true);
            }
        }
    }

    public virtual void StartEffect()
    {
        if (PlatformEffect != null)
        {
            if (!PlatformEffect.isPlaying)
            {
                PlatformEffect.Play();
            }
        }
    }

    public void EndEffect()
    {
        if (PlatformEffect != null)
        {
            PlatformEffect.Stop();

        }
    }

	/// <summary>
	/// Does not interrupt a clip already playing on the shared source, unlike PlaySoudEffect.
	/// </summary>
	public void PlayEffectSound()
	{
		if (!UICont.GetMute())
		{
			if (UIAudioSource.isPlaying == false)
			{
				UIAudioSource.clip = EffectSfx;
				UIAudioSource.Play();
			}
		}
	}
    

    /// <summary>
    /// Moves the point Reset returns to; the object itself is not moved.
    /// </summary>
    public void SetInitialPosition(Vector3 newInitialPosition)
    {
        InitialPosition = newInitialPosition;
    }

    /// <summary>
    /// Grows DragPauseEffect to scale 7 and sets B_Tutorial, which makes drags skip RemovePage,
    /// CalculateNoPage, the freeze sound, the shrink on drop and the animator reset.
    /// </summary>
    public void TutorialStart()
    {
        LeanTween.scale(DragPauseEffect, new Vector3(7, 7, 0), 0.5f).setUseEstimatedTime(true);

        B_Tutorial = true;

        TutorialObject.SetActive(true);

        PlaySoudEffect();
    }

    /// <summary>
    /// Clears the tutorial mode and shrinks DragPauseEffect back to zero over 0.5 s.
    /// </summary>
    public void TutorialEnd()
    {
        B_Tutorial = false;

        animator.SetBool("OnDrag", false);
        animator.SetBool("Puzzle", false);

        LeanTween.scale(DragPauseEffect, new Vector3(0, 0, 0), 0.5f).setUseEstimatedTime(true);

    }

    protected void PlaySoudEffect()
    {
        if (!UICont.GetMute())
        {
            UIAudioSource.clip = FreezeTimeSfx;
            UIAudioSource.Play();
        }
    }
}
