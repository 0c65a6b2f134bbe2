using UnityEngine;

/// <summary>
/// Gives Uri's level-one animation handlers to call. They start the camera zoom, fade the UI in and
/// start the leaf, swap the static book for the one that runs Level1_BookNew's unlock chain, and
/// return control to the player.
/// </summary>
public class UriAnimation_Level1 : UriAnimation {

    public CameraAnimation_Level1 cameraAnimation;
    public UIController UIcont;
    public Level1_Leaf Leaf;
    public GameObject Book1;
    public GameObject Book2;
    public UIFeithBar Feithbar;

    

    protected override void Start()
    {
        base.Start();
    }

    public void Cinematic1End()
    {
        cameraAnimation.Level1_Cinematic1();
        UIcont.UIFadeIn(true);
    }

    /// <summary>
    /// Does the same camera step as Cinematic1End without fading the UI in.
    /// </summary>
    public void CameraPaning()
    {
        cameraAnimation.Level1_Cinematic1();
    }
    public void LeafStart()
    {
        Leaf.startanimator();
    }

    public void UnlockBook()
    {
        Book1.SetActive(false);
        Book2.SetActive(true);
        Book2.GetComponent<Level1_BookNew>().StartUnlock();
    }

    /// <summary>
    /// Enables dragging on the faith bar before unpausing, then reports progress for "1".
    /// </summary>
    public void Unpauseplayer()
    {
        Feithbar.EnableDragble();
        uriMovement.UnPauseMovement();

        Archivement.ReportProgress("1");
    }

}
