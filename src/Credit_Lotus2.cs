/*
 * Offers public steps for an ending: TitleFadeIn fades Title in over 10 s and then chains
 * SmallTitleFadeIn (2 s), and LoadScene passes CK.LoadLevel to UICont.FilterFadeIn with 2 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Credit_Lotus2 : MonoBehaviour {

    public GameObject Title;
    public GameObject SmallTitle;

    public UIController UICont;
    public Level8_CheckPointManager CK;

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void LoadScene()
    {
        UICont.FilterFadeIn(CK.LoadLevel, 2f);
    }

    public void TitleFadeIn()
    {
        LeanTween.alpha(Title, 1f, 10f).setOnComplete(SmallTitleFadeIn);
    }

    public void SmallTitleFadeIn()
    {
        LeanTween.alpha(SmallTitle, 1f, 2f);
    }

}
