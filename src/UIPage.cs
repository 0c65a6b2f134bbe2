/*
 * Drives one page sprite in a row of pages: Setup supplies its slot and lock state, Start places
 * it and fades it in, and Remove fades it out and destroys it. A draggable (unlocked) page also
 * drops and sways while fading, while a locked one only fades. Player trigger contact lowers the
 * page and exit raises it, using LeanTween moves on local Y.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPage : MonoBehaviour
{
    [HideInInspector]
    public Vector3 RemoveDestination;
    private bool B_remove = false;
    private bool B_removereset = false;
    private Animator animator;

    public float MoveSpeed;
    public int Index;
    public bool b_OnDrag;
    public bool b_Dragable;

    public Sprite Unlock;
    public Sprite Lock;

    void Start()
    {
        animator = GetComponent<Animator>();
        // Slots are one unit apart, so Index 3 sits at x 3, y 0.2, keeping its z.
        transform.localPosition = new Vector3(Index * 1f, 0.2f, transform.localPosition.z);
        LeanTween.alpha(gameObject, 1, 1f).setUseEstimatedTime(true);

        if (b_Dragable == true)
        {
            GetComponent<SpriteRenderer>().sprite = Unlock;
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = Lock;
        }
    }

    /// <summary>
    /// Must run before Start, which reads Index and b_Dragable to place the page and pick its
    /// sprite.
    /// </summary>
    public void Setup(int Number,bool Lastpage,bool b_dragable)
    {
        Index = Number;
        b_Dragable = b_dragable;
    }

    public void ChangeSprite()
    {
        b_Dragable = true;
        GetComponent<SpriteRenderer>().sprite = Unlock;
    }
    
    public void Remove()
    {
        if(gameObject.activeInHierarchy == true)
        {
            
            // Stops fade-in or hover moves that would fight the removal tweens.
            LeanTween.cancel(gameObject);
            if (b_Dragable == true)
            {
                animator.enabled = true;
                animator.SetBool("OnDrag", true);
                B_remove = true;
                // Once unparented, the local moves below act in world space.
                transform.parent = null;
                LeanTween.moveLocalY(gameObject, transform.localPosition.y - 10, 2f).setUseEstimatedTime(true);
                float TimeMove = Random.Range(0.5f, 1f);
                // Sways 2 units right and back repeatedly, each pass taking a random 0.5 to 1
                // second.
                LeanTween.moveLocalX(gameObject, transform.localPosition.x + 2, TimeMove).setLoopPingPong().setUseEstimatedTime(true);
                
            }
            LeanTween.alpha(gameObject, 0, 2f).setUseEstimatedTime(true).setOnComplete(DestoryObject);
        }
        
    }

    void DestoryObject()
    {
        Destroy(gameObject);
    }

    public void RemoveReset()
    {
        StartCoroutine(DelayRemoveReset());
    }

    IEnumerator DelayRemoveReset()
    {
        // The random delay staggers pages reset together; the one-second Destroy ends the page
        // before Remove's two-second fade finishes.
        yield return new WaitForSeconds(Random.Range(0.1f,1f));
        animator.SetBool("OnDrag", true);
        Remove();
        Destroy(this.gameObject, 1f);
    }

    public void OnDrag()
    {
        if (b_OnDrag == false)
        {
            b_OnDrag = true;
            DelayOnDrag();
        }
    }

    void DelayOnDrag()
    {
        if (animator != null)
        {
            animator.enabled = true;
            animator.SetBool("OnDrag", true);
        }
    }

    public void OffDrag()
    { 
        if (animator != null)
        {
            b_OnDrag = false;
            animator.SetBool("OnDrag", false);
        }
    }

    public void MoveDown()
    {
        // B_remove is set only when a draggable page starts falling, so player contact doesn't
        // start a competing Y move on it.
        if (B_remove == false)
        {
            LeanTween.moveLocalY(gameObject, -0.3f, 0.5f);
        }
    }

    public void MoveUp()
    {
        LeanTween.moveLocalY(gameObject, 0, 0.5f);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            MoveDown();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            MoveUp();
        }
    }
}
