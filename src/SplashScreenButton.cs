/*
 * Handles clicks on splash-screen buttons: the Yes and No flags pick the role, and a button with
 * neither set acts as a language choice whose fade leads on to LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreenButton : MonoBehaviour
{
    public int Language;
    public GameObject Language1;
    public GameObject Language2;
    public GameObject Language3;
    public GameObject Language4;
    public GameObject Language5;
    public GameObject Language6;

    public CloundSave CS;

    public bool Yes;
    public bool No;
    public SplashScreenLoadData SplashScreenLoadData;
    void OnMouseDown()
    {
        if (Yes)
        {
            StartCoroutine(CS.LoadFromClound());
            SplashScreenLoadData.FadeOut();
        }else if(No)
        {
            SceneManager.LoadScene(2);
        }
        else
        {
            // Stores the choice under the key spelled "Languague", so anything reading it must use
            // that exact spelling.
            PlayerPrefs.SetInt("Languague", Language);

            // Only the first fade carries the callback, so LoadScene runs once, after one second.
            LeanTween.alpha(Language1, 0f, 1f).setOnComplete(LoadScene);
            LeanTween.alpha(Language2, 0f, 1f);
            LeanTween.alpha(Language3, 0f, 1f);
            LeanTween.alpha(Language4, 0f, 1f);
            LeanTween.alpha(Language5, 0f, 1f);
            LeanTween.alpha(Language6, 0f, 1f);
        }
        
    }

    void LoadScene()
    {
        // When CS.CheckData returns true, the Yes/No prompt on SplashScreenLoadData is faded in
        // instead of loading scene 2 directly.
        if(CS.CheckData())
        {
            SplashScreenLoadData.FadeIn();
        }
        else
        {
            SceneManager.LoadScene(2);
        }
        

    }
}
