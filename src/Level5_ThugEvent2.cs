/*
 * Trigger zone that routes a thug to its scripted event. Flags 1 and 2 call Event1 and Event2 on
 * LEvel5_Thug5_7_2, and flags 3 to 6 call Event1 to Event4 on Level5_Thug5_7_1. Every call is
 * guarded by a component check, so a thug without that component is skipped.
 */
using UnityEngine;

public class Level5_ThugEvent2 : MonoBehaviour
{
    public bool Event1;
    public bool Event2;
    public bool Event3;
    public bool Event4;
    public bool Event5;
    public bool Event6;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Thug")
        {
            if (Event1  &&  other.gameObject.GetComponent<LEvel5_Thug5_7_2>()!=null)
            {
                other.gameObject.GetComponent<LEvel5_Thug5_7_2>().Event1();
            }
            if (Event2 && other.gameObject.GetComponent<LEvel5_Thug5_7_2>() != null)
            {
                other.gameObject.GetComponent<LEvel5_Thug5_7_2>().Event2();
            }
            // The numbering is offset from here: Event3 maps to that thug's Event1, and so on up
            // to Event6 mapping to Event4.
            if (Event3 && other.gameObject.GetComponent<Level5_Thug5_7_1>() != null)
            {
                other.gameObject.GetComponent<Level5_Thug5_7_1>().Event1();
            }
            if (Event4 && other.gameObject.GetComponent<Level5_Thug5_7_1>() != null)
            {
                other.gameObject.GetComponent<Level5_Thug5_7_1>().Event2();
            }
            if (Event5 && other.gameObject.GetComponent<Level5_Thug5_7_1>() != null)
            {
                other.gameObject.GetComponent<Level5_Thug5_7_1>().Event3();
            }
            if (Event6 && other.gameObject.GetComponent<Level5_Thug5_7_1>() != null)
            {
                other.gameObject.GetComponent<Level5_Thug5_7_1>().Event4();
            }
        }
    }
}
