/*
 * Each mouse press on this object runs every action whose flag is set, in this order: quit,
 * LSN.RemoveMenu, then mainscreen next, previous or play.
 */
using UnityEngine;

public class Button : MonoBehaviour {

    public MainScreen mainscreen;
    public bool Next;
    public bool Prev;
    public bool Play;
    public bool Yes;
    public bool NO;
    public LevelSelectorNew LSN;

    void OnMouseDown()
    {
        if (Yes)
            Application.Quit();
        if (NO)
            LSN.RemoveMenu();
        if (Next)
            mainscreen.NextPress();
        if (Prev)
            mainscreen.PrevPress();
        if (Play)
            mainscreen.Play();
    }
}
