using UnityEngine;

/// <summary>
/// Controls the bridge and the book on it through Animator booleans. Reset puts both back to their
/// uncollapsed state, shows the book and re-enables the collider. The bridge parameter is spelled
/// "Collasp" and the book's "Collapse"; each must match its animator controller.
/// </summary>
public class Level1_Bridge : MonoBehaviour
{

    public GameObject Book;
    public CameraAnimation Camera;
    public BoxCollider Boxcollider;
    public Level1_AudioManager AM;

    public void PlaySoundEffect()
    {
        AM.PlaySoundEffect(0);
    }

    public void BridgeCollasp()
    {
        GetComponent<Animator>().SetBool("Collasp", true);
    }

    public void BookCollasp()
    {
        Book.GetComponent<Animator>().SetBool("Collapse", true);
    }

    public void Reset()
    {
        Book.SetActive(true);
        GetComponent<Animator>().SetBool("Collasp", false);
        Book.GetComponent<Animator>().SetBool("Collapse", false);
        Boxcollider.enabled = true;
    }

    public void FinishCollasp()
    {
        Camera.Shake();
    }
}
