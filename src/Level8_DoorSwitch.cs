/*
 * Opens two gates while the player stands on a button and closes them when the player steps off,
 * using LeanTween moves on the button and both gates. Entry and exit first cancel any running
 * tweens on all three objects, so reversing midway starts from the current position. B_Enter keeps
 * entries and exits paired. Completion callbacks swap sound 6 for sound 7 and may shake the
 * camera, and Close and Reset snap the objects back over 0.1 seconds.
 */
using UnityEngine;

public class Level8_DoorSwitch : MonoBehaviour
{
    public GameObject TopGate;
    public GameObject BtmGate;
    public GameObject Button;
    public Level8_CameraAnimation Camera;
    public Level8_AudioManager AM;
    /// <summary>
    /// True between a player entry and the matching exit, which blocks repeat entries until the
    /// player leaves.
    /// </summary>
    bool B_Enter;
    public bool PassLevel;
    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player" && B_Enter == false) {
            LeanTween.cancel(Button);
            LeanTween.cancel(TopGate);
            LeanTween.cancel(BtmGate);
            B_Enter = true;
            GoDown();
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.gameObject.tag == "Player" && B_Enter == true) {
            LeanTween.cancel(Button);
            LeanTween.cancel(TopGate);
            LeanTween.cancel(BtmGate);
            B_Enter = false;
            GoUp();
        }
    }

    public void GoDown() {
        AM.PlaySoundEffect(6);
        Camera.Shake();
        // The button sinks to -12.6 in 1 second, while the gates take 5 seconds to reach y 7.7 and
        // -7.7. The completion callback hangs on the top gate only.
        LeanTween.moveLocalY(Button, -12.6f, 1);
        LeanTween.moveLocalY(TopGate, 7.7f, 5).setOnComplete(GoDownComplete);
        LeanTween.moveLocalY(BtmGate, -7.7f, 5);
    }

    void GoDownComplete() {
        Camera.Shake();
        AM.StopSoundEffect(6);
        AM.PlaySoundEffect(7);
    }

    public void GoUp() {

        AM.PlaySoundEffect(6);
        // Closing is slower at 8 seconds, and here the callback hangs on the bottom gate.
        LeanTween.moveLocalY(Button, -11.7f, 1);
        LeanTween.moveLocalY(TopGate, 0, 8);
        LeanTween.moveLocalY(BtmGate, 0, 8).setOnComplete(CompleteDoorClose);
    }

    public void Close() {

        // Only the gates are cancelled and snapped shut; the button and B_Enter are left
        // unchanged.
        LeanTween.cancel(TopGate);
        LeanTween.cancel(BtmGate);

        LeanTween.moveLocalY(TopGate, 0, .1f);
        LeanTween.moveLocalY(BtmGate, 0, .1f);

    }
    public void CompleteDoorClose() {

        AM.StopSoundEffect(6);
        AM.PlaySoundEffect(7);

        // With PassLevel set, the closing shake is skipped, but the sounds still change.
        if (PassLevel == false) {
            Camera.Shake();
        }
    }

    public void Reset() {

        AM.StopSoundEffect(6);

        B_Enter = false;
        // Re-enables the BoxCollider on each gate before snapping the button and gates back.
        TopGate.GetComponent<BoxCollider>().enabled = true;
        BtmGate.GetComponent<BoxCollider>().enabled = true;

        LeanTween.cancel(Button);
        LeanTween.cancel(TopGate);
        LeanTween.cancel(BtmGate);

        LeanTween.moveLocalY(Button, -11.7f, .1f);
        LeanTween.moveLocalY(TopGate, 0, .1f);
        LeanTween.moveLocalY(BtmGate, 0, .1f);
    }
}
