using UnityEngine;

/// <summary>
/// Ends the tutorial dream: music fades, the white filter fades to opaque over 5 s, and then the
/// checkpoint manager loads the next level.
/// </summary>
public class Tutorial_UriAnimation : UriAnimation {

    public GameObject WhiteFilter;
    public Tutorial_CheckPointManager CK;
    public Tutorial_AudioManager Audio;

    protected override void Start()
    {
        base.Start();
    }

    public void DreamWakeUp()
    {
        Audio.FadeOutMusic();
        LeanTween.alpha(WhiteFilter, 1f, 5f).setOnComplete(Finish);
    }

    public void Finish()
    {
        CK.LoadLevel();
    }
}
