/*
 * Plays a timed credits sequence as a chain of LeanTween completion callbacks and coroutines, each
 * step starting the next. For each of Credit1 to Credit4 the card fades in, then after 3 s the
 * card and FadeFilter fade out while a coroutine shows a level object. FadeFilter then fades back
 * in to hide that level's removal before the next card. After the fourth card, Level1 stays on
 * screen while the camera zooms, pans and rises, the titles fade in, FadeFilter covers the screen
 * and build scene 1 loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Credit_Lotus : MonoBehaviour {

    public GameObject Level6;
    public GameObject Level5;
    public GameObject Level4;
    public GameObject Level1;
    public GameObject Credit1;
    public GameObject Credit2;
    public GameObject Credit3;
    public GameObject Credit4;
    public GameObject FadeFilter;

    public GameObject BigTitle;
    public GameObject SmallTitle;

    public GameObject Scene1Camera;
    /// <summary>
    /// SmoothDamp velocity state for the orthographic size; it must persist between frames of
    /// Cinematic1, so it is a field rather than a local.
    /// </summary>
    private float size;
    private Vector3 velocity;

	// Use this for initialization
	void Start () {
        Archivement.Start();
        LeanTween.alpha(Credit1, 1f, 2f).setOnComplete(FadeOutCredit1);
	}
	
    void FadeOutCredit1()
    {
        LeanTween.alpha(Credit1, 0f, 1f).setDelay(3f);
        LeanTween.alpha(FadeFilter, 0f, 1f).setDelay(3f);
        StartCoroutine(I_Credit2());
    }

    /// <summary>
    /// Starts together with the 3 s delayed fade-outs, so Level6 is activated just as FadeFilter
    /// begins to clear; it stays active 7 s before FadeFilter fades back in over 1 s.
    /// </summary>
    IEnumerator I_Credit2()
    {
        yield return new WaitForSeconds(3f);
        Level6.SetActive(true);
        yield return new WaitForSeconds(7f);
        LeanTween.alpha(FadeFilter, 1f, 1f).setOnComplete(FadeInCredit2);
    }

    void FadeInCredit2()
    {
        Level6.SetActive(false);
        LeanTween.alpha(Credit2, 1f, 2f).setOnComplete(FadeOutCredit2);
    }

    void FadeOutCredit2()
    {
        LeanTween.alpha(Credit2, 0f, 1f).setDelay(3f);
        LeanTween.alpha(FadeFilter, 0f, 1f).setDelay(3f);
        StartCoroutine(I_Credit3());
    }

    IEnumerator I_Credit3()
    {
        yield return new WaitForSeconds(3f);
        Level5.SetActive(true);
        yield return new WaitForSeconds(5f);
        LeanTween.alpha(FadeFilter, 1f, 1f).setOnComplete(FadeInCredit3);
    }

    void FadeInCredit3()
    {
        Level5.SetActive(false);
        LeanTween.alpha(Credit3, 1f, 2f).setOnComplete(FadeOutCredit3);
    }

    void FadeOutCredit3()
    {
        LeanTween.alpha(Credit3, 0f, 1f).setDelay(3f);
        LeanTween.alpha(FadeFilter, 0f, 1f).setDelay(3f);
        StartCoroutine(I_Credit4());
    }

    IEnumerator I_Credit4()
    {
        yield return new WaitForSeconds(3f);
        Level4.SetActive(true);
        yield return new WaitForSeconds(5f);
        LeanTween.alpha(FadeFilter, 1f, 1f).setOnComplete(FadeInCredit4);
    }

    void FadeInCredit4()
    {
        Level4.SetActive(false);
        LeanTween.alpha(Credit4, 1f, 2f).setOnComplete(FadeOutCredit4);
    }

    void FadeOutCredit4()
    {
        LeanTween.alpha(Credit4, 0f, 1f).setDelay(3f);
        LeanTween.alpha(FadeFilter, 0f, 1f).setDelay(3f);
        StartCoroutine(I_Credit5());
    }

    IEnumerator I_Credit5()
    {
        yield return new WaitForSeconds(3f);
        Level1.SetActive(true);
        yield return new WaitForSeconds(2f);
        StartCoroutine(Cinematic1());
    }

    IEnumerator Cinematic1()
    {
        Archivement.ReportProgress("12");
        // The loop exits at 13 while SmoothDamp aims at 13.45: SmoothDamp only approaches its
        // target, so aiming past the threshold makes the size cross 13 in finite time. A size
        // already at 13 or more skips the zoom and pan.
        while (Scene1Camera.GetComponent<Camera>().orthographicSize < 13f)
        {
            Scene1Camera.GetComponent<Camera>().orthographicSize = Mathf.SmoothDamp(Scene1Camera.GetComponent<Camera>().orthographicSize, 13.45f, ref size, 3f);
            Scene1Camera.transform.localPosition = Vector3.SmoothDamp(Scene1Camera.transform.localPosition, new Vector3(0f, 0f, -30), ref velocity, 3f);
            // WaitForSeconds(0f) resumes on a later frame, giving one SmoothDamp step per frame
            // with a 3 s smooth time.
            yield return new WaitForSeconds(0f);
        }
        LeanTween.moveLocalY(Scene1Camera, 25f, 5f).setOnComplete(FadeInTitle);
    }

    void FadeInTitle()
    {
        LeanTween.alpha(BigTitle, 1f, 3f);
        LeanTween.alpha(SmallTitle, 1f, 2f).setDelay(4.5f).setOnComplete(FilterFadeOut);
    }

    void FilterFadeOut()
    {
        // After a 2 s hold, FadeFilter goes opaque over 3 s and only then is build index 1 loaded.
        LeanTween.alpha(FadeFilter, 1f, 3f).setOnComplete(LoadScene).setDelay(2f);
    }

    void LoadScene()
    {
        SceneManager.LoadScene(1);
    }

}
