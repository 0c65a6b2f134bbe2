/*
 * Moves an object forward at Speed once Run is called, and hides it when its world x reaches
 * XpositionLimit. Reset shows it again at its starting position.
 */
using UnityEngine;

public class Level4_Theif : MonoBehaviour {

	public float Speed;
	public bool B_Start;
	public int XpositionLimit;
	public Vector3 InitialPosition;


	// Use this for initialization
	void Start () {
		InitialPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x >= XpositionLimit) {
			gameObject.SetActive (false);
		}
		else if (B_Start) {
			// Moves along its local forward axis, scaled by frame time, so Speed is in units per
			// second.
			transform.Translate (Vector3.forward * Time.deltaTime * Speed);
		}
	}

	public void Run()
	{
		B_Start = true;

	}
	public void Reset()
	{
		gameObject.SetActive (true);
		transform.position = InitialPosition;

	}
}
