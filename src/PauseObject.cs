/*
 * Snaps a dragged pause button onto this target: when a collider tagged PauseStop enters, its
 * parent is tweened over half a second to the snap position for the screen shape stored under
 * ScreenSize. Start reads that shape once and hooks PlayHint, StopHint and PressFunction to
 * Pause's events, so Pause must be set before it runs. Update then watches the snapped button's
 * UIPause and, once it reports a drag, OffTriggerFunction stops the hint and forgets the button.
 * Subclasses can override the trigger, press and update steps.
 */
using UnityEngine;

/// <summary>
/// A snap target for the dragged pause button. The snap position is chosen by screen shape.
/// </summary>
public class PauseObject : MonoBehaviour
{

    public Vector3 SnapPositionIphone;
    public Vector3 SnapPositionIpad;
    public Vector3 SnapPositionIphoneX;
    public ParticleSystem HintParticle;
    public UIPause Pause;
    private GameObject SnappedButton;
    public bool b_PauseDoor;
    private string ScreenSize;

    protected virtual void Start()
    {
        ScreenSize = PlayerPrefs.GetString("ScreenSize");
        Pause.PauseHintStart += PlayHint;
        Pause.PauseHintEnd += StopHint;
        Pause.PausePress += PressFunction;
        // A zero IphoneX position counts as unset and takes the 16:9 position instead.
        if (SnapPositionIphoneX == Vector3.zero)
        {
            SnapPositionIphoneX = SnapPositionIphone;
        }
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PauseStop")
        {
            // With b_PauseDoor set, the button's drag animation is skipped and only the hook and
            // the snap run.
            if (!b_PauseDoor)
            {
                Pause.OnDragAnimation();
            }
            OnTriggerFunction();

            // The parent of the stop collider is what moves. It is kept so Update can see when a
            // drag starts again.
            SnappedButton = other.transform.parent.gameObject;
            // ScreenSize values other than these three move nothing, yet the button still counts
            // as snapped.
            if (ScreenSize == "IphoneX")
            {
                LeanTween.moveLocalX(SnappedButton, SnapPositionIphoneX.x, 0.5f);
                LeanTween.moveLocalY(SnappedButton, SnapPositionIphoneX.y, 0.5f);
            }
            else if (ScreenSize == "16:9")
            {
                LeanTween.moveLocalX(SnappedButton, SnapPositionIphone.x, 0.5f);
                LeanTween.moveLocalY(SnappedButton, SnapPositionIphone.y, 0.5f);
            }
            else if (ScreenSize == "4:3")
            {
                LeanTween.moveLocalX(SnappedButton, SnapPositionIpad.x, 0.5f);
                LeanTween.moveLocalY(SnappedButton, SnapPositionIpad.y, 0.5f);
            }
        }
    }

    protected virtual void OnTriggerFunction()
    {
    }

    protected virtual void OffTriggerFunction()
    {
        HintParticle.Stop();
        HintParticle.Clear();
        SnappedButton = null;
    }

    protected virtual void PressFunction()
    {
    }

    public void PlayHint()
    {
        if (!HintParticle.isPlaying)
        {
            HintParticle.Play();
            HintParticle.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }

    public void StopHint()
    {
        HintParticle.Stop();
        HintParticle.Clear();
    }

    protected virtual void Update()
    {
        if (SnappedButton != null)
        {
            // Dragging the snapped button again releases it and stops the hint.
            if (SnappedButton.GetComponent<UIPause>().B_Drag)
            {
                OffTriggerFunction();
            }
        }
    }

    public virtual void Reset()
    {
        HintParticle.Stop();
        HintParticle.Clear();
    }
}
