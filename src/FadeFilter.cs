/*
 * Tweens this object's alpha, where 1 covers the scene and 0 reveals it, and runs the reset
 * sequence around that fade. A reset covers the view, fires the static events so listeners restore
 * their state unseen, then uncovers and respawns. The events are static, so subscribers from any
 * object stay until they are removed or Clear runs.
 */
using UnityEngine;
using System.Collections;

public class FadeFilter : MonoBehaviour
{
    public delegate void DReset();
    public static event DReset ResetEvent;

    public delegate void DResetEarly();
    public static event DResetEarly ResetEventEarly;
    public UIController UICon;
    public GameObject EventManager;
    public AchievementBaseclass achivement;
    private void BlankFunction()
    {

    }

    void Start()
    {
        // Gives ResetEventEarly a subscriber, so the direct calls to it below have a delegate to
        // invoke. ResetEvent has no such placeholder and needs a real subscriber before a reset
        // completes.
        ResetEventEarly += BlankFunction;
    }

    public static void Clear()
    {
        ResetEventEarly = null;
        ResetEvent = null;
    }

    public void FadeOut(System.Action finish, float time)
    {
        int i = LeanTween.alpha(gameObject, 0f, time).id;
        LTDescr ltDescr = LeanTween.descr(i);
        ltDescr.setOnComplete(finish);
    }

    public void FadeOut(System.Action finish)
    {
        int i = LeanTween.alpha(gameObject, 0f, 1.0f).id;
        LTDescr ltDescr = LeanTween.descr(i);
        ltDescr.setOnComplete(finish);
    }

    public void FadeOut(float time)
    {
        LeanTween.alpha(gameObject, 0f, time);
    }

    public void FadeOut()
    {
        LeanTween.alpha(gameObject, 0f, 2f);
    }

    public void FadeIn(System.Action finish,float time)
    {
        int i = LeanTween.alpha(gameObject, 1f, time).id;
        LTDescr ltDescr = LeanTween.descr(i);
        ltDescr.setOnComplete(finish);
    }
    public void FadeIn(System.Action finish)
    {
        int i = LeanTween.alpha(gameObject, 1f, 2.0f).id;
        LTDescr ltDescr = LeanTween.descr(i);
        ltDescr.setOnComplete(finish);
    }

    public void FadeIn(float time)
    {
        LeanTween.alpha(gameObject, 1f, time);
    }

    public void FadeIn()
    {
        LeanTween.alpha(gameObject, 1f, 2f);
    }

    public void FadeInSpawn()
    {
        UICon.Spawn();
        LeanTween.alpha(gameObject, 0f, 2f).setOnComplete(FadeInSpawnComplete);
        // The event manager returns 0.5 seconds into the uncover, while button input waits until
        // the fade completes.
        StartCoroutine(DelayEvent());
    }

    IEnumerator DelayEvent()
    {
        yield return new WaitForSeconds(0.5f);
        this.EventManager.SetActive(true);
    }

    void FadeInSpawnComplete()
    {
        UICon.EnableButtonFunction();
    }

    public void FadeOutReset()
    {
        if (achivement != null)
        {
            achivement.StopAchievementReset();
        }
        ResetEventEarly();
        EventManager.SetActive(false);
        // Timeline: the filter covers over 2 seconds and the reset runs behind it. FadeInSpawn
        // then uncovers over 2 more seconds and re-enables the event manager at 2.5 seconds.
        LeanTween.alpha(gameObject, 1f, 2f).setOnComplete(FadeOutCompleteReset);
    }
    void FadeOutCompleteReset()
    {
        
        UICon.ResetUIPosition();
        ResetEvent();

        FadeInSpawn();
    }

    public void FadeOutResetNoSpawnUI()
    {
        ResetEventEarly();
        int i = LeanTween.alpha(gameObject, 1f, 2f).id;
        LTDescr ltDescr = LeanTween.descr(i);
        ltDescr.setOnComplete(FadeOutCompleteResetNoSpawnUI);
    }
    void FadeOutCompleteResetNoSpawnUI()
    {
        UICon.ResetUIPosition();
        ResetEvent();
        // Without a respawn, the filter stays covered for one second and then clears over two.
        LeanTween.alpha(gameObject, 0f, 2f).setDelay(1.0f);
    }

    public void RemoveAllEvent()
    {
    }
}
