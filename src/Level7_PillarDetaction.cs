/*
 * A trigger on a pillar that reports player and golem contacts to a Level7_8_Pillar, with
 * behaviour chosen by Type. With Type 1 the entering body is parented to the pillar so that it
 * rides along; other types sink this trigger 0.3 units instead. Only a golem entry sets
 * b_Activated, and after that only Type 1 player entries still register. Reset unparents any
 * stored player or golem, clears the flag, re-enables the collider and restores the saved
 * position.
 */
using UnityEngine;

public class Level7_PillarDetaction : MonoBehaviour
{
    public Level7_8_Pillar Pillar;
    public int Type;
    bool b_Activated = false;
    Vector3 InitialPosition;

    GameObject Temp_Uri;
    GameObject Temp_Golem;

    public void Start()
    {
        InitialPosition = transform.localPosition;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (!b_Activated)
        {
            if (other.tag == "Player" && !b_Activated)
            {
                if (Type == 1)
                {
                    // Parenting makes the player follow the pillar; Reset undoes it through
                    // Temp_Uri.
                    other.transform.parent = Pillar.transform;
                    Pillar.Activate();
                    Temp_Uri = other.gameObject;
                }
                else
                {
                    // Player entries never set b_Activated, so with a Type other than 1 each new
                    // player entry sinks the trigger another 0.3 and calls Activate again.
                    LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y - 0.3f, 0.5f);
                    Pillar.Activate();
                    Temp_Uri = other.gameObject;
                }
            }

            if (other.tag == "Golem")
            {
                b_Activated = true;
                if (Type == 1)
                {
                    other.transform.parent = Pillar.transform;
                    Pillar.Activate2(other.gameObject);
                    // Temp_Uri may already hold the player, so the golem goes in Temp_Golem.
                    Temp_Golem = other.gameObject;
                }
                else
                {
                    // Nothing is parented here, so Reset only restores this trigger's height for
                    // this case.
                    LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y - 0.3f, 0.5f);
                    Pillar.Activate3();
                }
            }
        }
        else
        {
            // After a golem has activated a Type 1 trigger, a returning player is parented again
            // and added with Activate2Add.
            if (other.tag == "Player" && Type == 1)
            {
                Temp_Uri = other.gameObject;
                other.transform.parent = Pillar.transform;
                Pillar.Activate2Add(Temp_Uri);
            }
        }
    }

    public void Pause()
    {
        GetComponent<BoxCollider>().enabled = false;
    }

    public void Unpause()
    {
        // Only triggers of a Type other than 1 are rearmed; a Type 1 trigger stays activated until
        // Reset.
        if(Type != 1 && b_Activated)
        {
            b_Activated = false;
        }
        GetComponent<BoxCollider>().enabled = true;
    }

    public void Reset()
    {
        if (Temp_Uri != null)
        {
            Temp_Uri.transform.parent = null;
            Temp_Uri = null;
        }
        if (Temp_Golem != null)
        {
            Temp_Golem.transform.parent = null;
            Temp_Golem = null;
        }
        b_Activated = false;
        GetComponent<BoxCollider>().enabled = true;
        transform.localPosition = InitialPosition;
    }

}
