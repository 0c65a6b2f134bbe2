/*
 * Swings the object every frame by 0.3 degrees about its local z axis, switching direction when
 * its y angle reaches 320 going one way or 270 going the other.
 */
using UnityEngine;

public class Level5_Cage : MonoBehaviour {

    /// <summary>
    /// Starts false, so the first frames turn by -0.3 until the y angle is at most 270.
    /// </summary>
    bool RotateLeft;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (RotateLeft)
        {
            if (gameObject.transform.eulerAngles.y < 320)
            {
                gameObject.transform.Rotate(0, 0, 0.3f);
            }
            else RotateLeft = false;
        }
        else
        {
            if (gameObject.transform.eulerAngles.y > 270)
            {
                gameObject.transform.Rotate(0, 0, -0.3f);
            }
            else RotateLeft = true;
        }
	}
}
