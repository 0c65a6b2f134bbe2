using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Resets the level's first checkpoint when the fade filter signals a reset. It also unhooks those
/// handlers and schedules a scene change when the level is left. CheckPoint1 places the character
/// and subscribes Scene1Early and Scene1 to FadeFilter's early and main reset events. Scene1Early
/// stops the book's running unlock sequence. Scene1 then relocks the reset button and faith bar and
/// restores the book and bridge. It re-arms the event triggers and, after half a second, the
/// book-pickup trigger. Both exit paths unsubscribe first, so the handlers do not stay attached to
/// the static-looking FadeFilter events after the scene changes.
/// </summary>
public class CheckpointManager_Level1 : CheckpointManager
{
    public GameObject event1;
    public GameObject event4;
    public UIFeithBar FeithBar;
    public UIReset ResetButton;

    public SpriteRenderer ResetButtonSpriteRender;
    public Sprite ResetButtonSprite;
    public Animator ResetButtonAnimator;

    public Level1_BookNew Book2;
    public Level1_Bridge Bridge;

    public UriMovement Uri;

    protected override void Start()
    {
        base.Start();
    }

    void CheckPoint1()
    {
        SetCharacterPosition();
        FadeFilter.ResetEventEarly += Scene1Early;
        FadeFilter.ResetEvent += Scene1;
        SetStep(1);
    }

    /// <summary>
    /// Undoes what Level1_BookNew.DelayUnlock grants: drag is turned off and the locked sprite is
    /// put back.
    /// </summary>
    void Scene1()
    {
        ResetButtonAnimator.enabled = false;
        ResetButton.B_Dragable = false;
        FeithBar.B_Dragable = false;
        ResetButtonSpriteRender.sprite = ResetButtonSprite;
        Book2.Reset();
        event1.SetActive(true);
        Bridge.Reset();
        Uri.b_FirstTime = true;
        Uri.UnPauseMovement(2f);
        StartCoroutine(DelayReset());
    }

    /// <summary>
    /// event4 comes back 0.5 s after the other resets rather than at the same moment.
    /// </summary>
    IEnumerator DelayReset()
    {
        yield return new WaitForSeconds(0.5f);
        event4.SetActive(true);
    }

    void Scene1Early()
    {
        Book2.ResetEarly();
    }

    public override void LoadLevel()
    {
        FadeFilter.ResetEvent -= Scene1;
        FadeFilter.ResetEventEarly -= Scene1Early;
        StartCoroutine(LoadLevelDelay(1));
        base.LoadLevel();
    }

    /// <summary>
    /// Does the same as LoadLevel, including loading build index 1.
    /// </summary>
    public void LoadLevelSelector()
    {
        FadeFilter.ResetEvent -= Scene1;
        FadeFilter.ResetEventEarly -= Scene1Early;
        StartCoroutine(LoadLevelDelay(1));
        base.LoadLevel();
    }

    /// <summary>
    /// base.LoadLevel runs at once, and the actual scene load follows 0.3 s later.
    /// </summary>
    IEnumerator LoadLevelDelay(int scenenumber)
    {
        yield return new WaitForSeconds(0.3f);
        SceneManager.LoadScene(scenenumber);
    }
}
