/*
 * Grows a plant after two seconds of continuous drinking. Update adds frame time to Timer only
 * while b_Drinking is set and zeroes it otherwise. StartGrowing sets the Growing flag and scales
 * Collider from 3 to 17 over 3 seconds, and Reset cancels that tween and restores scale 3.
 */
using UnityEngine;

public class Level8_GrowingPlant : MonoBehaviour
{
    public Animator animator;
    public GameObject Collider;
    public float Timer;
    private bool b_Drinking;
    void Update() {

        if (b_Drinking) {
            Timer += Time.deltaTime;
            // StartGrowing runs once, on the frame the count passes 2 seconds.
            if (Timer >= 2 && Timer - Time.deltaTime < 2) {
                StartGrowing();
            }
        }
        else {
            Timer =0;
        }
        
    }

    public void StartDrinking() {

        b_Drinking = true;
        animator.SetBool("Drinking",true);
    }

    public void StopDrinking() {
        Timer =0;
        b_Drinking = false;
        animator.SetBool("Drinking", false);
    }

    void StartGrowing() {

        animator.SetBool("Growing",true);
        LeanTween.scale(Collider, new Vector3(17, 17, 5), 3);
    }

    public void Reset() {
        Timer = 0;
        b_Drinking =false;
        animator.SetBool("Drinking", false);
        animator.SetBool("Growing",false);
        LeanTween.cancel(Collider);
        Collider.transform.localScale = new Vector3(3, 3, 5);
    }
}
