/*
 * Cinematic callbacks for the lotus girl. UriMoveIn places Uri, sets its speed to 2 and unpauses
 * it. LotusFly starts the lotus's upward pan and Uri's LV8Cinematic6 trigger. FadeOut switches
 * Rendere to FadeMaterial, fades this object to transparent over 2 seconds and fires
 * LV8Cinematic8.
 */
using UnityEngine;

public class Level8_LotusGirl : MonoBehaviour
{
    public GameObject Lotus;
    public GameObject Uri;
    public Renderer Rendere;
    public Material FadeMaterial;
    
    public void UriMoveIn() {

        Uri.transform.localPosition = new Vector3(186,99,17);
        Uri.GetComponent<UriMovement>().MovementSpeed = 2;
        Uri.GetComponent<UriMovement>().UnPauseMovement();
       
    }

    public void LotusFly() {
        Lotus.GetComponent<Level8_Lotus>().TreeScenePaneUp();
        Uri.GetComponentInChildren<Animator>().SetTrigger("LV8Cinematic6");
    }

    public void FadeOut() {
        Rendere.material = FadeMaterial;
        LeanTween.alpha(gameObject,0,2);
        Uri.GetComponentInChildren<Animator>().SetTrigger("LV8Cinematic8");
    }

}
