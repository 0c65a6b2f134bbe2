using UnityEngine;

/// <summary>
/// Fades its own sprite from opaque to clear over 1.5 s when the scene starts and swaps in the
/// reset button sprite. When the fade ends it fires the "Cinematic1" trigger on Uri's animator.
/// </summary>
public class Level1_WhiteFilter : MonoBehaviour
{
    public CameraAnimation_Level1 CameraAnimation;
    public UIController UICont;
    public SpriteRenderer Resetsprite;
    public Sprite UISprite;
    public Animator Urianimator;

    private void Start()
    {
        LeanTween.alpha(gameObject, 0, 1.5f).setOnComplete(Finish);
        Resetsprite.sprite = UISprite;
    }

    public void Finish()
    {
        Urianimator.SetTrigger("Cinematic1");
    }

    private void Update()
    {
        
    }
}
