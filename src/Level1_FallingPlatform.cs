using UnityEngine;

/// <summary>
/// Drops the platform 12 units down over 0.5 s. When the drop ends it unpauses the player, shakes
/// the camera and starts the faith bar's drop. ResetEarly makes that finish callback do nothing if
/// a reset begins mid-drop, and Reset moves the platform back to the position captured in Start.
/// </summary>
public class Level1_FallingPlatform : MonoBehaviour
{
    private Vector3 InitialPosition;
    public Level1_FeithBar FeithBar;
    public UriMovement Player;
    public CameraAnimation Camera;
    private bool b_Reset;

    private void Start()
    {
        InitialPosition = transform.localPosition;
    }

    public void ResetEarly()
    {
        b_Reset = true;
    }
    public void Reset()
    {
        b_Reset = false;
        transform.localPosition = InitialPosition;
    }
    public void RunAnimation()
    {
        LeanTween.moveLocalY(gameObject, -12f, 0.5f).setOnComplete(FinishAnimation);
    }
    void FinishAnimation()
    {
        if (!b_Reset)
        {
            Player.UnPauseMovement(0.5f);
            Camera.Shake();
            FeithBar.RunAnimtion();
        }
    }
}
