/*
 * Moves a spinning lotus through two cinematic sequences. In the waterfall sequence it grows from
 * zero scale while rising, then bobs, drifts away and is destroyed. In the tree sequence it bobs,
 * flies to Parent and attaches to it, then detaches and rises while the camera pans up. A second
 * after it arrives, Symbol fades in with Explore as its callback. Explore plays the explosion,
 * swaps the sky and light, fades Sprite and, five seconds later, pans back down and attaches the
 * lotus to Uri's hand. Explore also runs when four objects with the listed tags have touched the
 * lotus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level8_Lotus : MonoBehaviour
{
    public ParticleSystem Ki;
    public Level8_CameraAnimation Camera;
    public ParticleSystem Explosion;
    public ParticleSystem FireWork;
    public SpriteRenderer Sky;
    public Sprite YellowSky;
    public Light DirectionLight;
    public Color32 LightColor;
    public Animator UriAnimator;
    public GameObject Parent;
    public GameObject UriHand;
    public UIController UICont;
    public GameObject Sprite;
    public Level8_Symbol Symbol;

   private int Count;
    void Update() {

        // Spins 10 degrees per second about the back axis every frame, alongside any running
        // tweens.
        transform.Rotate(Vector3.back,Time.deltaTime *10);
    }

    public void WaterFall() {
        transform.localScale = new Vector3( 0, 0, 0);
        transform.localPosition = new Vector3(190.5f, -9, -6);
        gameObject.SetActive(true);
        // The move and the scale share the 0.5-second delay and 3-second duration, so the lotus
        // grows as it rises. Only the move carries the completion callback.
        LeanTween.moveLocal(gameObject, new Vector3(194, -6f, -6), 3).setOnComplete(WaterFallComplete).setDelay(0.5f);
        LeanTween.scale(gameObject, new Vector3(100f, 100f, 100), 3).setDelay(0.5f);
        
    }

    void WaterFallComplete() {
        LeanTween.moveLocalY(gameObject, -6.5f, 1).setLoopPingPong();
        Ki.Stop();

        // The drift starts after 2 seconds and lasts 5, so it ends at the same moment as the
        // Destroy scheduled 7 seconds after this call.
        LeanTween.moveLocal(gameObject, new Vector3(220, -8, -7), 5).setDelay(2);

        Destroy(gameObject,7);
        

    }

    public void TreeSceneStart() {

        LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y + 0.5f,1.5f).setLoopPingPong();
    }
    
    public void TreeSceneMove() {
        // Cancelling first stops the ping-pong bob from TreeSceneStart, so the bob does not keep
        // acting on the position during the move.
        LeanTween.cancel(gameObject);
        LeanTween.moveLocal(gameObject,new Vector3(166.7f,99.4f,18),2).setOnComplete(SnapToPlayerHand);
    }

    void SnapToPlayerHand() {

        transform.parent = Parent.transform;
    }

    public void TreeScenePaneUp() {

        // Detaching before tweening means the target position is read in world space.
        transform.parent = null;
        LeanTween.cancel(gameObject);
        Camera.TreeSceneCamera2();
        LeanTween.moveLocal(gameObject, new Vector3(196f, 108f, -8), 5).setOnComplete(SpawnUI);
    }

    public void SpawnUI() {
        StartCoroutine(I_SpawnUIDelay());
    }

    IEnumerator I_SpawnUIDelay() {

        yield return new WaitForSeconds(1);
        Symbol.FadeIn(Explore);
    }


    public void Explore() {
        StartCoroutine(Delay());
    }

    /// <summary>
    /// Timeline: explosion and Uri's trigger at 0 seconds, sprite, light, sky and fade at 1 second,
    /// and the pan down at 6 seconds.
    /// </summary>
    IEnumerator Delay() {
        Explosion.Play();
        UriAnimator.SetTrigger("LV8Cinematic7");
        yield return new WaitForSeconds(1);
        Sprite.SetActive(true);
        DirectionLight.color = LightColor;
        Sky.sprite = YellowSky;
        LeanTween.alpha(Sprite, 0, 2);
        yield return new WaitForSeconds(5);
        TreeScenePaneDown();

    }

    public void TreeScenePaneDown() {
        LeanTween.cancel(gameObject);
        Camera.TreeSceneCamera3();
        LeanTween.moveLocal(gameObject, new Vector3(195.8f, 99.7f, -8), 5).setOnComplete(LastPlayerAnimation);
    }

    void LastPlayerAnimation() {
        transform.parent = UriHand.transform;
        LeanTween.moveLocal(gameObject, new Vector3(0, 0, 0), 0.5f);
        
        UriAnimator.SetTrigger("LV8Cinematic8");
    }
    void OnTriggerEnter(Collider other) {

        // Each object with one of the four tags is destroyed on contact and counted. The fourth
        // starts Explore; a fifth would make Count 5 and start nothing.
        if (other.tag == "MuteJump" || other.tag == "PauseStop" || other.tag == "ExitTransfer" || other.tag == "ResetButton") {
            FireWork.Play();
            Destroy(other.gameObject);
            Count = Count + 1;

            if (Count == 4) {
                Explore();
            }
        }
    }

   

}
