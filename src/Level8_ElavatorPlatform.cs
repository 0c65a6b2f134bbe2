/*
 * Carries the player on a moving platform. On entry it turns Uri, pauses it, parents it to
 * Platform, starts the GoUp animation and the camera transition for Type, and tweens the platform
 * to EndPosition over 4 seconds. When the tween ends, ReachPosition unparents Uri, resumes it,
 * sends the platform back to InitialPosition over 4 seconds and activates CheckPoint if one is
 * assigned.
 */
using UnityEngine;

public class Level8_ElavatorPlatform : MonoBehaviour
{
    public Vector3 EndPosition;
    public Vector3 InitialPosition;
    public GameObject Uri;
    public Animator animator;
    public GameObject Platform;
    public Level8_CameraAnimation CameraAnimation;
    public GameObject CheckPoint;
    public int Type;
    void OnTriggerEnter(Collider other) {

        if (other.tag == "Player") {
            Uri.GetComponent<UriMovement>().TurnLeftRotate();
            Uri.GetComponent<UriMovement>().PauseMovement();
            // Parenting makes Uri ride the platform's tween; its local z is zeroed so it sits in
            // the platform's plane.
            Uri.transform.parent = Platform.transform;
            Uri.transform.localPosition = new Vector3(Uri.transform.localPosition.x, Uri.transform.localPosition.y, 0);
            animator.SetBool("GoUp", true);
            
            CameraAnimation.ElevatorTransition(Type);
            LeanTween.moveLocal(Platform, EndPosition, 4).setOnComplete(ReachPosition);
            
        }
    }

    void ReachPosition() {

        Uri.transform.parent = null;
        // With no parent, localPosition is the world position, so 5.5 here is a world z.
        Uri.transform.localPosition = new Vector3(Uri.transform.localPosition.x, Uri.transform.localPosition.y, 5.5f);
        Uri.GetComponent<UriMovement>().UnPauseMovement();
        GoBack();

        if (CheckPoint != null) {
            CheckPoint.SetActive(true);
        }
    }

    void GoBack() {

        LeanTween.moveLocal(Platform, InitialPosition, 4);
    }

    
}
