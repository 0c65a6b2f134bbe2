/*
 * A tower that collapses after a set time. StartTimer lets Update add Time.deltaTime until Timer
 * exceeds CollapeTime. Collape then turns off the collider, swaps Scene2Event2 for Scene2Event6
 * and fires the Collapse trigger. CollapeEnd plays sound 4, shakes the camera and hides
 * Scene2Event6; Reset restores all of it.
 */
using UnityEngine;

public class Level4_WatchGuardTower : MonoBehaviour {

	public GameObject Scene2Event2, Scene2Event6;
	public CameraAnimation _Camera;
	public Level4_AudioManager AM;
    public GameObject Collider;

	bool B_StartAI;

	float Timer;
	public float CollapeTime;
	public void Reset () {
        Collider.SetActive(true);

        Timer = 0;
		B_StartAI = false;
		GetComponent<Animator> ().enabled = true;
		GetComponent<Animator> ().SetTrigger ("Reset");
		Scene2Event2.SetActive (true);
		Scene2Event6.SetActive (false);

	}
	
	public void Warning()
	{
		// Clears a pending Reset trigger so it cannot fire after the new state.
		GetComponent<Animator> ().ResetTrigger ("Reset");
		GetComponent<Animator> ().SetTrigger ("Warning");
	}
	public void StartTimer()
	{
		B_StartAI = true;
	}
	public void Collape()
	{
        Collider.SetActive(false);

        Scene2Event2.SetActive (false);
		Scene2Event6.SetActive (true);

		GetComponent<Animator> ().ResetTrigger ("Reset");
		GetComponent<Animator> ().SetTrigger ("Collapse");

	}
	public void CollapeEnd()
	{
		AM.PlaySoundEffect (4);
		_Camera.Shake ();
		Scene2Event6.SetActive (false);
	}

	// Update is called once per frame
	public void Update () {
		if (B_StartAI) {
			Timer += Time.deltaTime;
			if (Timer > CollapeTime) {
				// Clearing the flag first means Collape runs only once per timer run.
				B_StartAI = false;
				Collape ();
			}
		}
	}
}
