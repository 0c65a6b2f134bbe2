using UnityEngine;

/// <summary>
/// Sits on Uri's model, the child that holds the Animator. The clips' animation events reach this
/// object, so the movement ones are handed on to the UriMovement above it.
/// </summary>
public class UriAnimation : MonoBehaviour
{
    protected UriMovement uriMovement;

    protected virtual void Start()
    {
        uriMovement = gameObject.GetComponentInParent<UriMovement>();
    }

    /// <summary>
    /// The jump clip's take-off: gives the jump the speed set by Jump or JumpOld.
    /// </summary>
    public void Jumpping()
    {
        uriMovement.Jumpping();
    }

    public void EndJump()
    {
        uriMovement.EndJump();
    }

    public void LandingStop()
    {
        uriMovement.LandingStop();
    }

    public void LandingUnpause()
    {
        uriMovement.LandingUnpause();
    }
}
