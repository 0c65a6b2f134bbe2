using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fades in the four tutorial icons once, then turns them white, plays their particle bursts and
/// sounds, and starts the music. Two seconds later it triggers the next player cinematic. B_FadeIN
/// keeps repeat calls from restarting the fades.
/// </summary>
public class TutorialSymbol : MonoBehaviour {

    public GameObject Reset;
    public GameObject Pause;
    public GameObject Mute;
    public GameObject Exit;

    public Sprite ResetWhite;
    public Sprite PauseWhite;
    public Sprite MuteWhite;
    public Sprite ExitWhite;

    public SpriteRenderer ResetRenderer;
    public SpriteRenderer PauseRenderer;
    public SpriteRenderer MuteRenderer;
    public SpriteRenderer ExitRenderer;

    public ParticleSystem PSReset;
    public ParticleSystem PSPause;
    public ParticleSystem PSMute;
    public ParticleSystem PSExit;

    public Tutorial_AudioManager AM;

    private bool B_FadeIN;

    public Animator PlayerAnimator;

    public void FadeIn()
    {
        if (!B_FadeIN)
        {
            B_FadeIN = true;
            // All four fades last 8 s, so the callback on the first alone marks the end of all of
            // them.
            LeanTween.alpha(Reset, 1f, 8f).setOnComplete(Explore);
            LeanTween.alpha(Pause, 1f, 8f);
            LeanTween.alpha(Mute, 1f, 8f);
            LeanTween.alpha(Exit, 1f, 8f);
        }
    }

    void Explore()
    {
        StartCoroutine(I_Explore());
    }

    /// <summary>
    /// Sound effect 4 is played once per icon, four times in the same frame.
    /// </summary>
    IEnumerator I_Explore()
    {
        PSReset.Play();
        ResetRenderer.sprite = ResetWhite;
        AM.PlaySoundEffect(4);
        PSPause.Play();
        PauseRenderer.sprite = PauseWhite;
        AM.PlaySoundEffect(4);
        PSMute.Play();
        MuteRenderer.sprite = MuteWhite;
        AM.PlaySoundEffect(4);
        PSExit.Play();
        ExitRenderer.sprite = ExitWhite;
        AM.PlaySoundEffect(4);
        AM.FadeInMusic();
        yield return new WaitForSeconds(2f);
        PlayerAnimator.SetBool("Level1Cinematic",true);
        PlayerAnimator.SetTrigger("LV1Cinematic3");
    }
}
