using UnityEngine;

/// <summary>
/// Fades in the big title, then the small one. It then unlocks the next level in PlayerPrefs and
/// fades to CheckpointManager_Level1.LoadLevel.
/// </summary>
public class Level1_Title : MonoBehaviour {

    public GameObject BigTitle;
    public GameObject SmallTitle;
    public CheckpointManager_Level1 checkpoint;
    public UIController UIcont;

    public void ShowTitle()
    {
        LeanTween.alpha(BigTitle, 1f, 0.1f).setOnComplete(BigTitleFinish);
    }

    void BigTitleFinish()
    {
        // Starts 2 s after the big title is fully shown and takes 2 s to fade in.
        LeanTween.alpha(SmallTitle, 1f, 2f).setOnComplete(SmallTitleFinish).setDelay(2f);
    }

    void SmallTitleFinish()
    {
        // The key read differs from the key written. A missing "OldUnlockedLevel" reads as 0, so
        // "UnlockedLevel" is set to 1.
        int unlockLevel = PlayerPrefs.GetInt("OldUnlockedLevel");
        if (unlockLevel < 1)
        {
            PlayerPrefs.SetInt("UnlockedLevel", 1);
        }
        UIcont.FilterFadeIn(checkpoint.LoadLevel,3f);
    }
}
