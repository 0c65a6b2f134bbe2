/*
 * Ends level 3 through the flower girl. EndAnimation turns the reset button pink, fades its sprite
 * in at a fixed spot, and plays its drag effect, fading out again after two seconds. StartFadeOut
 * swaps the renderer to FadeMaterial and fades the girl out over two seconds. It then raises the
 * unlocked level to 3, fades the music, and fades the screen into the checkpoint manager's
 * LoadLevel.
 */
using UnityEngine;
using System.Collections;

public class Level3_FlowerGirl : MonoBehaviour {

    public Animator PlayerAnimator;
    public Material FadeMaterial;
    public Renderer Rendere;
    public UIController UICont;
    public Level3_CheckpointManager Checkpoint;
    public GameObject FlowerGirl;
    public Animator ResetButton;
    public GameObject ResetSprite;
    public Level3_AudioManager AM;

    public void EndAnimation()
    {
        ResetButton.SetTrigger("StartPink");
        LeanTween.alpha(ResetSprite, 1, 0.5f);
        // The sprite's parent, which carries the UIReset component, is moved to (-19, 9, 1).
        ResetSprite.transform.parent.localPosition = new Vector3(-19, 9, 1);
        ResetSprite.transform.parent.GetComponent<UIReset>().DragEffect.Play();
        StartCoroutine(FadeOutLotus());
    }

    IEnumerator FadeOutLotus()
    {
        yield return new WaitForSeconds(2);
        LeanTween.alpha(ResetSprite, 0, 1);
        ResetSprite.transform.parent.GetComponent<UIReset>().DragEffect.Stop();
    }

    public void StartFadeOut()
    {
        Rendere.material = FadeMaterial;
        LeanTween.alpha(FlowerGirl,0,2).setOnComplete(completefadeout);
        Analytic.SendAnalytic("Pass3-5");
    }

    void completefadeout()
    {
      int OldLevel = PlayerPrefs.GetInt("OldUnlockedLevel");
      // Example: OldUnlockedLevel 4 skips the write, leaving UnlockedLevel unchanged.
      if (OldLevel < 3)
      {
          PlayerPrefs.SetInt("UnlockedLevel", 3);
      }
      AM.FadeOutBGMusic(0.01f);
      UICont.FilterFadeIn(Checkpoint.LoadLevel,3);
    }
}
