/*
 * Exposes a camera shake and sound effects 8 and 9 as plain methods, each a single call on
 * CameraAnimation or on AM.
 */
using UnityEngine;

public class Level8_AnimationCameraShake : MonoBehaviour
{
    public CameraAnimation CameraAnimation;
    public Level8_AudioManager AM;

    public void CameraShake() {
        CameraAnimation.Shake();
    }

    public void RockFall() {

        AM.PlaySoundEffect(8);
    }

    public void RockRoll() {

        AM.PlaySoundEffect(9);
    }
}
