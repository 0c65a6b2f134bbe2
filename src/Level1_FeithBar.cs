using UnityEngine;

/// <summary>
/// Drops the faith bar and the reset button together by a LeanTween move, then shakes the camera.
/// Moved latches true as soon as the bar's local position differs from its Start value, and it
/// stops any later drop. Reset clears the flag, but Update sets it again on the next frame if the
/// position has not been restored.
/// </summary>
public class Level1_FeithBar : MonoBehaviour {
    private bool Moved;
    private Vector3 InitialPosition;
    public CameraAnimation Camera;
    public GameObject ResetButton;

    private void Start()
    {
        InitialPosition = transform.localPosition;
    }

    private void Update()
    {
        if(transform.localPosition!= InitialPosition)
        {
            Moved = true;
        }
    }

    public void RunAnimtion()
    {
        if(!Moved)
        {
            // The reset button goes to -10.2 and the bar to -10, both over 0.5 s. Only the bar's
            // tween triggers FinishAnimation.
            LeanTween.moveLocalY(ResetButton, -10.2f, 0.5f);
            LeanTween.moveLocalY(gameObject, -10f, 0.5f).setOnComplete(FinishAnimation);
        }
    }

    public void FinishAnimation()
    {
        Camera.Shake();
    }
    public void Reset()
    {
        Moved = false;
    }
}
