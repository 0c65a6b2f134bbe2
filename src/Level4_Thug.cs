using UnityEngine;

public class Level4_Thug : MonoBehaviour {

	bool B_startAI;
	public float Speed;
	public int XpositionLimit;
	public UriMovement Uri;

	// Use this for initialization
	void Start () {
		
	}
	public void StartAI()
	{
		B_startAI = true;
	}
	// Update is called once per frame
	void Update () {
		// Past the limit the Stand trigger is set every frame; movement stops but the trigger is
		// never cleared here.
		if (transform.position.x >= XpositionLimit) {

			GetComponent<Animator> ().SetTrigger ("Stand");
		}
		else if (B_startAI) {
			transform.Translate (Vector3.forward * Time.deltaTime * Speed);

		}
	}
}
