/*
 * Handles clicks on settings-book objects. Each inspector flag enables one branch of OnMouseDown,
 * and the branches are checked independently. The Reset and Wechat branches freeze LevelSelector's
 * controls and fade in a filter plus popup objects with LeanTween. The No and NoWeChat branches
 * fade them out, reactivate SettingBook and unfreeze after a delay. Language buttons save the
 * index 1 to 6 that LevelBook reads, then reload scene 1 once the filter fade finishes.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;

public class LevelSelector_Button : MonoBehaviour {
   
    public bool EN;
    public bool SC;
    public bool TC;
    public bool JP;
    public bool IND;
    public bool Thai;
	public bool Reset;
	public bool Credit;
	public bool FB;
	public bool TW;
	public bool INS;
    public bool Ach;
	public bool Yes;
	public bool No;
    public bool Wechat;
    public bool NoWeChat;
	public GameObject Y;
	public GameObject N;
    public GameObject ResetTitle;
	/// <summary>
	/// LV and LevelSelector are separate fields; only the Credit branch uses LV.
	/// </summary>
	public LevelSelectorNew LV;
	public CloundSave CS;
	public GameObject FadeFilter;
    public LevelSelectorNew LevelSelector;
	public GameObject SettingBook;
    public GameObject QRCode;
    public GameObject QRx;
    public BloomOptimized Bloom;


    void DisableSettingBook(){
		SettingBook.SetActive(false);
	}
    /// <summary>
    /// The 1.5 s wait outlasts the 1 s fade-outs, so controls return only after the popup has gone.
    /// </summary>
    IEnumerator DelayUnFreeze(){
        yield return new WaitForSeconds(1.5f);
        LevelSelector.unfreezecontrol();
    }
    /// <summary>
    /// Runs when the title fade-in completes, so Y and N accept clicks only once the popup is fully
    /// shown.
    /// </summary>
    void EnableButton(){
        Y.GetComponent<BoxCollider>().enabled = true;
        N.GetComponent<BoxCollider>().enabled = true;
	}
	void OnMouseDown(){
		if (Yes) {
			// Clears saved data through CS before reloading build index 0.
			CS.ResetData ();
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
 		}
        if (No)
        {
            SettingBook.SetActive(true);
            StartCoroutine(DelayUnFreeze());
            LeanTween.alpha(FadeFilter,0,1);
            LeanTween.alpha(Y,0,1);
            LeanTween.alpha(N,0,1);
            LeanTween.alpha(ResetTitle, 0, 1);
            // The colliders are turned off immediately so the fading buttons cannot be clicked
            // again; EnableButton turns them back on the next time Reset opens the popup.
            Y.GetComponent<BoxCollider>().enabled = false;
            N.GetComponent<BoxCollider>().enabled = false;
        }
        if (NoWeChat)
        {
            SettingBook.SetActive(true);
            StartCoroutine(DelayUnFreeze());
            LeanTween.alpha(QRCode,0,1);
            LeanTween.alpha(FadeFilter,0,1);
            QRx.GetComponent<BoxCollider>().enabled = false;
            Bloom.enabled = true;
        }
        if (Reset) {
            Analytic.SendAnalytic("RSPress");
            LevelSelector.freezecontrol();
            // SettingBook is deactivated only after the 0.3 s filter fade completes, hiding it
            // behind the filter.
            LeanTween.alpha(FadeFilter, 1, .3f).setOnComplete(DisableSettingBook);
            LeanTween.alpha(Y, 1, 1).setDelay(0.5f);
            LeanTween.alpha(N, 1, 1).setDelay(0.5f);
            LeanTween.alpha(ResetTitle, 1, 1).setDelay(0.5f).setOnComplete(EnableButton);
        }
        if (Ach)
        {
            Analytic.SendAnalytic("ACHPress");
            NPBinding.GameServices.ShowAchievementsUI(
                 delegate (string _error)
                 {
                     Debug.Log("Achievements view dismissed.");
                 }
            );
        }
        if (Wechat)
        {
            Analytic.SendAnalytic("WCPress");
            LevelSelector.freezecontrol();
            LeanTween.alpha(QRCode, 1, 1);
            LeanTween.alpha(FadeFilter, 1, .3f).setOnComplete(DisableSettingBook);
            Bloom.enabled = false;
            QRx.GetComponent<BoxCollider>().enabled = true;
        }
		if (Credit) {
			LV.PrevPageCredit ();
		}
		if (EN) {
			// Uses the same key and numbering that LevelBook reads in Start; the new language
			// appears once DelayLoadScene reloads scene 1.
			PlayerPrefs.SetInt ("Languague",1);
			LeanTween.alpha (FadeFilter, 1, .3f).setOnComplete(DelayLoadScene); 
		}
		if (SC) {
			PlayerPrefs.SetInt ("Languague",2);
			LeanTween.alpha (FadeFilter, 1, .3f).setOnComplete (DelayLoadScene); 
		}
		if (TC) {
			PlayerPrefs.SetInt ("Languague",3);
			LeanTween.alpha (FadeFilter, 1, .3f).setOnComplete (DelayLoadScene); 
		}
		if (JP) {
			PlayerPrefs.SetInt ("Languague",4);
			LeanTween.alpha (FadeFilter, 1, .3f).setOnComplete (DelayLoadScene); 
		}
		if (IND) {
			PlayerPrefs.SetInt ("Languague",5);
			LeanTween.alpha (FadeFilter, 1, .3f).setOnComplete (DelayLoadScene); 
		}
		if (Thai) {
			PlayerPrefs.SetInt ("Languague",6);
			LeanTween.alpha (FadeFilter, 1, .3f).setOnComplete (DelayLoadScene);
		}
		if (FB) {
			// Each social branch sends an analytics event first, then opens an external page.
			Analytic.SendAnalytic ("FBPress"); 
			Application.OpenURL ("https://www.facebook.com/ExampleStudio/");
		}
		if (TW) {
			Analytic.SendAnalytic ("TWPress"); 
			Application.OpenURL ("https://twitter.com/ExampleStudio");
		}
		if (INS) {
			Analytic.SendAnalytic ("IGPress"); 
			Application.OpenURL ("https://www.instagram.com/examplestudio/");
		}
     }
		
	void DelayLoadScene(){
        SceneManager.LoadScene(1);
	}
}
