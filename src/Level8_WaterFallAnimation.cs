/*
 * Scrolls two waterfall wave images in a loop: each frame both move toward EndPosition at 3 units
 * per second and jump back to StartPosition once they reach it.
 */
using UnityEngine;

public class Level8_WaterFallAnimation : MonoBehaviour 
{
    public RectTransform Wave1;
    public RectTransform Wave2;
    public Vector3 EndPosition;
    public Vector3 StartPosition;

	void Start () 
    {

	}
	
	void Update () 
    {
        if (Wave1.transform.localPosition != EndPosition)
        {
            // MoveTowards lands exactly on EndPosition once it is within one step, so the check
            // above then fails and the wave resets; a 6-unit run takes 2 seconds.
            Wave1.transform.localPosition = Vector3.MoveTowards(Wave1.transform.localPosition, EndPosition, Time.deltaTime * 3);
        }
        else
        {
            Wave1.transform.localPosition = StartPosition;
        }

        if (Wave2.transform.localPosition != EndPosition)
        {
            Wave2.transform.localPosition = Vector3.MoveTowards(Wave2.transform.localPosition, EndPosition, Time.deltaTime * 3);
        }
        else
        {
            Wave2.transform.localPosition = StartPosition;
        }
	}
}
