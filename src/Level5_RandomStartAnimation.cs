using UnityEngine;

public class Level5_RandomStartAnimation : MonoBehaviour {

    public Animator animator;
    public float RandomNumber; 
	// Use this for initialization
	void Start () {
        // The integer overload gives 0, 1 or 2, never 3.
        RandomNumber = Random.Range(0, 3);
	}
	
	// Update is called once per frame
	void Update () {
		if(RandomNumber > 0)
        {
            // Counts down 0.01 per frame, so a value of 2 waits 200 frames before opening.
            RandomNumber -= 0.01f;
        }
        else animator.SetBool("Open", true);
	}
}
