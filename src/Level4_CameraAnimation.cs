/*
 * Adds level 4 camera moves on top of CameraAnimation: a timed hint pan and a staged ending
 * cinematic. The public methods only set flags. Update reads those flags every frame and eases the
 * camera's orthographic size and local position toward targets chosen by ScreenSize, then runs the
 * base Update last. Level4_Cinematic2 through 2d must be called in order, because each stage
 * clears the flag of the stage before it. Level4_Hint runs a zoom coroutine and a separate
 * six-second timer that ends the cinematic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level4_CameraAnimation : CameraAnimation {

	bool b_StartCinematic_2;
	bool b_Cinematic2_b, b_Cinematic2_c, b_Cinematic2_d, b_treesceen;
	public Animator LastCinematic;
	/// <summary>
	/// size is the SmoothDamp velocity for every zoom here, so speed carries over from one stage to
	/// the next; velocity2 serves the tree pan and the hint.
	/// </summary>
	float size;
	Vector3 velocity2 = Vector3.zero;

	protected override void Update()
	{
		if (b_StartCinematic_2) {

			if (ScreenSize == "IphoneX") {
				// Clearing the tree-scene flag every frame stops that pan from fighting this move.
				b_treesceen = false;
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 8, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (3, 2.5f, 0), ref velocity, 1.5f);
				// SmoothDamp only approaches its target, so the trigger fires within 0.1 of it,
				// for example at a size of 8.08. It is set again every frame until
				// Level4_Cinematic2b clears the flag.
				if (MainCamera.orthographicSize <= 8.1f) {
					LastCinematic.SetTrigger ("Start");
				}
			} else {
				b_treesceen = false;
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 9, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (3, 2.5f, 0), ref velocity, 1.5f);
				if (MainCamera.orthographicSize <= 9.1f) {
					LastCinematic.SetTrigger ("Start");
				}
			}

		}
		if (b_Cinematic2_b) {
			MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3(-14f,0,0), ref velocity, 1f);
			MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 5, ref size, 1.5f);
		}
		if (b_Cinematic2_c) {
			MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (3, 2.5f, 0), ref velocity, 1f);
			MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 5, ref size, 1.5f);
		}
		if (b_Cinematic2_d) {
			// A ScreenSize value other than these three leaves the camera where it is for this
			// stage.
			if (ScreenSize == "4:3") {
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (-18.5f, -1f, 0), ref velocity, 2.5f);
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 4, ref size, 1.5f);
			} else if (ScreenSize == "16:9") {
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (-18.5f, -1.6f, 0), ref velocity, 2.5f);
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 3, ref size, 1.5f);

			} else if (ScreenSize == "IphoneX") {
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (-18.5f, -1.6f, 0), ref velocity, 2.5f);
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 2.5f, ref size, 1.5f);

			}
		}
		if (b_treesceen) {
			MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (0, 1.5f, 0), ref velocity2, 1.5f);

		}
		base.Update ();
	}
	/// <summary>
	/// Ends cinematic mode and starts the inherited ReturnGamePlay coroutine at once, with no
	/// camera move.
	/// </summary>
	public void Level4_Starting()
	{
		EndCinematic ();
		StartCoroutine(ReturnGamePlay());
	}
	public void Level4_Hint()
	{
		StartCoroutine (I_Hint1_Start ());
	}
	IEnumerator I_Hint1_Start()
	{
		StartCinematic ();
		// The end timer starts alongside the zoom, so the six seconds count from the zoom's start,
		// not its finish.
		StartCoroutine (I_Hint1_End());
		if (ScreenSize == "IphoneX") {
			// The zoom stops once the size reaches 5.1 or less. If ScreenSize matches none of the
			// three branches, the coroutine exits without moving the camera.
			while (MainCamera.orthographicSize > 5.1f) {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 5, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (-7.6f, -6f, 0), ref velocity2, 1.5f);
				yield return null;
			}

		} else if (ScreenSize == "16:9") {
			while (MainCamera.orthographicSize > 5.1f) {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 5, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (-7.6f, -6f, 0), ref velocity2, 1.5f);
				yield return null;
			}

		} else if (ScreenSize == "4:3") {
			while (MainCamera.orthographicSize > 5.1f) {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 5, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (-7.6f, -6f, 0), ref velocity2, 1.5f);
				yield return null;
			}

		}
	}
	IEnumerator I_Hint1_End()
	{
		yield return new WaitForSeconds (6f);
		EndCinematic ();
		StartCoroutine(ReturnGamePlay());
	}
	public void TreeScene()
	{
		b_treesceen = true;
	}
	public void Level4_Cinematic2()
	{
		StartCinematic ();
		b_StartCinematic_2 = true;
	}
	public void Level4_Cinematic2b()
	{
		b_Cinematic2_b = true;
		b_StartCinematic_2 = false;
	}
	public void Level4_Cinematic2c()
	{
		b_Cinematic2_c = true;
		b_Cinematic2_b = false;
	}
	public void Level4_Cinematic2d()
	{
		b_Cinematic2_d = true;
		b_Cinematic2_c = false;
	}
}
