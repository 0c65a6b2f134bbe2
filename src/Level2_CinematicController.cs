/*
 * Each frame while B_Cinematic1 is set, Update starts another two-second delay before a filter
 * fade-out. FinishFadeOut clears the flag, so only the first fade to finish fades the title and
 * drives the player animator.
 */
using UnityEngine;
using System.Collections;

public class Level2_CinematicController : CinematicController {
    public UIController UICont;
    public Animator PlayerAnimator;
    public ChapterTitle Title;

    void Update()
    {
        if (B_Cinematic1)
        {
            StartCinematic1();
        }
    }

    IEnumerator DelayStart()
    {
        yield return new WaitForSeconds(2f);
        UICont.FilterFadeOut(FinishFadeOut);
    }

    void StartCinematic1()
    {
        StartCoroutine(DelayStart());
    }

    void FinishFadeOut()
    {
        if (B_Cinematic1)
        {
            B_Cinematic1 = false;
            Title.FadeOut();
            PlayerAnimator.SetTrigger("LV2Cinematic1");
            PlayerAnimator.SetBool("Level2Cinematic",false);
        }
    }
}
