/*
 * Click handler that, depending on inspector flags, calls a static Show or opens LevelSelector's
 * settings page.
 */
using UnityEngine;

public class LevelSelector_GoogleDrive : MonoBehaviour {
    public LevelSelectorNew LevelSelector;
    public bool B_KTPlay;

    public bool B_Setting;

    void OnMouseDown(){
        if (B_KTPlay)
        {
            KTPlay.Show();
        }
        if (B_Setting){            
            LevelSelector.SettingPage();
        }
    }

}
