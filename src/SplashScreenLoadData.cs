/*
 * Shows and hides a three-part prompt of Title, Yes and No by tweening their alpha over one
 * second; FadeIn first destroys the six L objects and then activates this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreenLoadData : MonoBehaviour
{
    public GameObject Title;
    public GameObject Yes;
    public GameObject No;
    public GameObject L1;
    public GameObject L2;
    public GameObject L3;
    public GameObject L4;
    public GameObject L5;
    public GameObject L6;

    public void FadeIn()
    {
        // Destroyed objects cannot be brought back, so FadeIn is one-way for the language objects.
        Destroy(L1);
        Destroy(L2);
        Destroy(L3);
        Destroy(L4);
        Destroy(L5);
        Destroy(L6);

        gameObject.SetActive(true);
        LeanTween.alpha(Title, 1f, 1f);
        LeanTween.alpha(Yes, 1f, 1f);
        LeanTween.alpha(No, 1f, 1f);
    }

    public void FadeOut()
    {
        LeanTween.alpha(Title, 0f, 1f);
        LeanTween.alpha(Yes, 0f, 1f);
        LeanTween.alpha(No, 0f, 1f);
    }

}
