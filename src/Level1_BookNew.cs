/*
 * Runs the unlock sequence for the second book as a chain of LeanTween callbacks: float, fly to a
 * corner chosen by screen size, burst the particle effect, then unlock the reset button and faith
 * bar. b_Reset is checked at each step so that ResetEarly, which also cancels the object's tweens,
 * stops the chain partway. Reset clears the flag and puts the book back hidden at InitialPosition
 * for the next run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level1_BookNew : MonoBehaviour
{
    public UIReset ResetButton;
    public UIFeithBar FeithBar;
    public SpriteRenderer ResetSprite;
    public Sprite UnlockedReset;
    public ParticleSystem ReachEffect;
    public UriMovement Uri;
    public Level1_AudioManager AM;
    public Vector3 InitialPosition;

    private bool b_Reset;

    private string ScreenSize;

    private void Start()
    {
        ScreenSize = PlayerPrefs.GetString("ScreenSize");
    }

    public void StartUnlock()
    {
        if (!b_Reset)
        {
            // Ping-pong mode with a loop count of 1, after which FinishFloating continues the
            // chain.
            LeanTween.moveLocalY(gameObject, -1.5f, 2f).setLoopPingPong().setLoopCount(1).setOnComplete(FinishFloating);
        }
       
    }

    void FinishFloating()
    {
        if (!b_Reset)
        {
            // Any ScreenSize other than the first two strings, including an unset one, uses the
            // last position.
            if (ScreenSize == "IphoneX")
            {
                LeanTween.moveLocal(gameObject, new Vector3(-11.6f, 16f, -8f), 2f).setOnComplete(UnlockUI);
            }
            else if (ScreenSize == "16:9")
            {
                LeanTween.moveLocal(gameObject, new Vector3(-11.6f, 17.7f, -8f), 2f).setOnComplete(UnlockUI);
            }
            else
            {
                LeanTween.moveLocal(gameObject, new Vector3(-14.2f, 19.5f, -8f), 2f).setOnComplete(UnlockUI);
            }
        }
    }

    void UnlockUI()
    {
        if (!b_Reset)
        {
            // Unparenting keeps the effect alive when the book is deactivated at the end of
            // DelayUnlock.
            ReachEffect.transform.parent = null;
            ReachEffect.Play();
            // Unity cannot start a coroutine on an inactive object, so the unlock is skipped if
            // the book was hidden meanwhile.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(DelayUnlock());
            }
        }
    }


    IEnumerator DelayUnlock()
    {
        if (!b_Reset)
        {
            AM.PlaySoundEffect(1);
            yield return new WaitForSeconds(2f);
            FeithBar.B_Dragable = true;
            ResetButton.B_Dragable = true;
            ResetSprite.sprite = UnlockedReset;
            FeithBar.PlayAnimation();
            ResetButton.OnDrag();
            Uri.UnPauseMovement();
            gameObject.SetActive(false);
        }
    }

    public void Reset()
    {
        b_Reset = false;
        gameObject.SetActive(false);
        transform.localPosition = InitialPosition;
    }

    public void ResetEarly()
    {
        b_Reset = true;
        LeanTween.cancel(gameObject);
    }
}
