/*
 * Runs a chapter-select screen that shows one chapter at a time by activating the LevelScene,
 * Chapter and BGMusic entries at index CurrentLevel, with the arrows stepping that index. Each
 * step fades FadeFilter to opaque, swaps the active entries and music while the screen is covered,
 * then fades back. The Press flag blocks new steps until that fade-in completes. Play fades the
 * interface away and loads the chapter's scene after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class MainScreen : MonoBehaviour {

	public GameObject[] LevelScene;
	public GameObject[] Chapter;
	public FadeOutMusic[] BGMusic;

	public GameObject FadeFilter;
	public GameObject UnlockFilter;
	public GameObject TabToStart;
	public GameObject LeftArrow;
	public GameObject RightArrow;
	public GameObject ComingSoon;

	private int CurrentUnlockLevel;
	private int CurrentLevel;
	public bool Press =true;

	void Start () {
		// The unlock level is written as 5 before it is read back, so CurrentUnlockLevel is always
		// 5, whatever was saved before.
		PlayerPrefs.SetInt("CurrentUnlockLevel",5);
		LeanTween.init(1500);
		LeanTween.reset();
		LeanTween.alpha(FadeFilter,0f,3f);
		CurrentUnlockLevel = PlayerPrefs.GetInt("CurrentUnlockLevel");
		
		CurrentLevel = 0;
		ArrowLogic();
		LevelScene[CurrentLevel].SetActive(true);
		if(CurrentLevel<0){
			Chapter[CurrentLevel+1].SetActive(true);
			UnlockFilter.SetActive(false);
		}
		else{
			Chapter[CurrentLevel].SetActive(true);
			BGMusic[CurrentLevel].FadeIn();
			if(CurrentLevel+1 == Chapter.Length)
			{
				LevelScene[CurrentLevel].SetActive(true);
				UnlockFilter.SetActive(false);
			}
		}
	}
	void ArrowLogic(){
		if(CurrentLevel<0){
			LeftArrow.SetActive(false);
			RightArrow.SetActive(false);
		}
		else if(CurrentLevel == 0){
			LeftArrow.SetActive(false);
			RightArrow.SetActive(true);
		}
		else{
			LeftArrow.SetActive(true);
			// The right arrow hides once CurrentLevel reaches the unlock level, which is 5 here.
			if(CurrentUnlockLevel == CurrentLevel)
				RightArrow.SetActive(false);
			else
				RightArrow.SetActive(true);
		}
		if(CurrentLevel>=6){
			TabToStart.SetActive(false);
			ComingSoon.SetActive(true);
		}
		else{
			TabToStart.SetActive(true);
			ComingSoon.SetActive(false);
		}
	}
	public void NextPress(){
		if(Press){
			Press = false;
			LeanTween.descr(LeanTween.alpha(FadeFilter,1f,0.5f).id).setOnComplete(() => NextScene());
		}
	}
	public void PrevPress(){
		if(Press){
			Press = false;
			LeanTween.descr(LeanTween.alpha(FadeFilter,1f,0.5f).id).setOnComplete(() => PrevScene());
		}
	}
	void NextScene(){
		LevelScene[CurrentLevel].SetActive(false);
		Chapter[CurrentLevel].SetActive(false);
		BGMusic[CurrentLevel].FadeOut();
		CurrentLevel+=1;
		// Here UnlockFilter is only ever switched off. With an unlock level of 5, indices up to 4
		// pass the check, since 4 + 1 <= 5.
		if(CurrentLevel+1<=CurrentUnlockLevel)
			UnlockFilter.SetActive(false);
		ArrowLogic();
		LevelScene[CurrentLevel].SetActive(true);
		Chapter[CurrentLevel].SetActive(true);
		BGMusic[CurrentLevel].FadeIn();
		LeanTween.descr(LeanTween.alpha(FadeFilter,0f,0.5f).id).setOnComplete(() => FinishLoad());
	}
	void PrevScene(){
		LevelScene[CurrentLevel].SetActive(false);
		Chapter[CurrentLevel].SetActive(false);
		BGMusic[CurrentLevel].FadeOut();
		CurrentLevel-=1;
		if(CurrentLevel+1<=CurrentUnlockLevel)
			UnlockFilter.SetActive(false);
		ArrowLogic();
		BGMusic[CurrentLevel].FadeIn();
		LevelScene[CurrentLevel].SetActive(true);
		Chapter[CurrentLevel].SetActive(true);
		LeanTween.descr(LeanTween.alpha(FadeFilter,0f,0.5f).id).setOnComplete(() => FinishLoad());
	}
	void FinishLoad(){
		Press =true;
	}

	void Update () {

	}
	public void Play(){
		if(CurrentLevel!=6)
		{
			BGMusic[CurrentLevel].FadeOut();
			// The left-arrow fade also acts as the timer: LoadLevel runs when it completes 1 s
			// later, and then waits a further 0.2 s.
			LeanTween.descr(LeanTween.alpha(LeftArrow,0f,1f).id).setOnComplete(() => LoadLevel());
			if(!UnlockFilter.activeInHierarchy){
				LeanTween.alpha(UnlockFilter,0f,0.01f);
				UnlockFilter.SetActive(true);
				LeanTween.alpha(UnlockFilter,1f,1f);
			}
			LeanTween.alpha(RightArrow,0f,1f);
			LeanTween.alpha(TabToStart,0f,1f);
		}
	}
	void LoadLevel(){
		StartCoroutine(DelayLoadLevel());
	}
	IEnumerator DelayLoadLevel(){
		yield return new WaitForSeconds(0.2f);
		// Build index is 2 for chapter 0 and CurrentLevel + 3 otherwise, so chapter 1 loads scene
		// 4 and this method never loads scene 3.
		if(CurrentLevel == 0)
			SceneManager.LoadScene(CurrentLevel+2);
		else{
			SceneManager.LoadScene(CurrentLevel+3);
		}
	}
	void OnGUI(){

	}
}
