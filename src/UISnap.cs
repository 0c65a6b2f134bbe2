/*
 * Snaps UI pieces into place on contact: each physics step, an overlapping FaithPlatform or
 * ExitTransfer collider's parent is moved to a set height or position, with SnapY2 used on the
 * IphoneX screen size and SnapY otherwise. For the faith bar, ResetButton is kept 1.5 below the
 * platform.
 */
using UnityEngine;

public class UISnap : MonoBehaviour
{
    public bool FaithBar;
    public bool ExitButton;
    public float SnapX;
    public float SnapY;
    public float SnapY2;
    public GameObject ResetButton;
    string Screensize;
    public void Start()
    {
        // Zero means unset and falls back to SnapY, so 0 can't be a distinct IphoneX height.
        if (SnapY2 == 0)
        {
            SnapY2 = SnapY;
        }
        // Read once; changing the preference later has no effect on this instance.
        Screensize = PlayerPrefs.GetString("ScreenSize");
    }


    void OnTriggerStay(Collider other)
    {
        if (FaithBar == true)
        {
            if(other.tag == "FaithPlatform")
            {
                if (Screensize == "IphoneX")
                {
                    // The collider is a child, so its parent is moved; SnapY2 of 4 puts the
                    // platform at y 4 and ResetButton at 2.5.
                    GameObject Temp = other.transform.parent.gameObject;
                    Temp.transform.localPosition = new Vector3(Temp.transform.localPosition.x, SnapY2, Temp.transform.localPosition.z);
                    ResetButton.transform.localPosition = new Vector3(ResetButton.transform.localPosition.x, SnapY2 - 1.5f, ResetButton.transform.localPosition.z);
                }
                else
                {
                    GameObject Temp = other.transform.parent.gameObject;
                    Temp.transform.localPosition = new Vector3(Temp.transform.localPosition.x, SnapY, Temp.transform.localPosition.z);
                    ResetButton.transform.localPosition = new Vector3(ResetButton.transform.localPosition.x, SnapY - 1.5f, ResetButton.transform.localPosition.z);
                }
                
            }
        }

        if(ExitButton == true)
        {
            if(other.tag == "ExitTransfer")
            {
                if (Screensize == "IphoneX")
                {
                    GameObject Temp = other.transform.parent.gameObject;
                    Temp.transform.localPosition = new Vector3(SnapX, SnapY2, Temp.transform.localPosition.z);
                }
                else
                {
                    GameObject Temp = other.transform.parent.gameObject;
                    Temp.transform.localPosition = new Vector3(SnapX, SnapY, Temp.transform.localPosition.z);
                }
                
            }
        }
    }
}
