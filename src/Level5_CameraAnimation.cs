/*
 * Runs level 5's scripted camera moves. Each public trigger sets one flag, and Update eases the
 * main camera's orthographic size and local position toward fixed targets until a closeness test
 * clears that flag. The targets are picked by the ScreenSize string ("IphoneX", "16:9", "4:3").
 * PointToGuard leads into a half-second wait and then a return-to-normal move, which ends the
 * cinematic, unpauses Uri and fades the UI back in. OpenGate and PushUri instead place the camera
 * at once.
 */
using UnityEngine;
using System.Collections;
public class Level5_CameraAnimation : CameraAnimation {
	/// <summary>
	/// There is one flag per move. Several can be set together, and Update then applies each active
	/// move in turn within the same frame.
	/// </summary>
	bool b_StratingCinematic, b_EpicSceneZoomIn, b_EpicSceneZoomOut, b_EpicSceneZoomBack, b_PointOnGuard, b_PointToGuard, b_ReturnNormal, b_ObjectCollap;
	public UriMovement Uri;
	/// <summary>
	/// SmoothDamp velocity for orthographicSize, shared by every zoom and kept between moves, so a
	/// new zoom starts with whatever speed the last one left.
	/// </summary>
	float size;
	public UIController UICont;
	/// <summary>
	/// SmoothDamp velocity for position, shared by every pan in the same way.
	/// </summary>
	protected Vector3 velocity2 = Vector3.zero;
    public Camera UICamera;
    public Level5_Brick Brick1;

    public void StartingCinematic()
	{
		b_StratingCinematic = true;
	}

	public void EpicSceneZoomIn()
	{
		b_EpicSceneZoomIn = true;
	}

	public void EpicSceneZoomOut()
	{
		b_EpicSceneZoomOut = true;
	}

	public void EpicSceneZoomBack()
	{
		b_EpicSceneZoomBack = true;
	}

	public void PointOnGuard()
	{
		// The matching EndCinematic comes from the return-to-normal step at the end of the
		// PointToGuard sequence.
		StartCinematic ();
		b_PointOnGuard = true;
	}
	public void PointToGuard()
	{
		b_PointToGuard = true;
		// This is started through this component's StartCoroutine, so the brick drop runs
		// alongside the pan rather than after it.
		StartCoroutine (Brick1.DelayDropBrick ());
	}

	public void OpenGate()
	{
		// Size and position are set directly with no easing, and any ScreenSize other than the
		// three listed leaves the camera as it is. 4:3 sits 3 units further right than the other
		// two.
		if (ScreenSize == "IphoneX") {
			MainCamera.transform.localPosition = new Vector3 (12, -4.5f, 0);
			MainCamera.orthographicSize = 7f;
		} else if (ScreenSize == "16:9") {
			MainCamera.transform.localPosition = new Vector3 (12, -4.5f, 0);
			MainCamera.orthographicSize = 7f;
		} else if (ScreenSize == "4:3") {
			MainCamera.transform.localPosition = new Vector3 (15, -4.5f, 0);
			MainCamera.orthographicSize = 7f;
		}
	}

	public void ObjectCollap()
	{
		b_ObjectCollap = true;
	}

	public void PushUri()
	{
		if (ScreenSize == "IphoneX") {
			MainCamera.transform.localPosition = new Vector3 (-8, -6, 0);
		} else {
			MainCamera.transform.localPosition = new Vector3 (-11, -6, 0);
		}
	}

	/// <summary>
	/// Runs half a second after the guard pan reaches its mark, then hands over to the
	/// return-to-normal block in Update.
	/// </summary>
	IEnumerator returntonormal()
	{
		yield return new WaitForSeconds (0.5f);
		b_ReturnNormal = true;
	}

	/// <summary>
	/// The flag picks the move and ScreenSize picks the target. SmoothDamp with a 1.5 s smooth time
	/// only nears its target, so each stop test allows a small margin on the side the camera
	/// arrives from.
	/// </summary>
	protected override void Update()
	{
		// Zoom-out to the normal view. The >= test expects the size to start below the target: on
		// 16:9 the flag clears once the size passes 13.449 on its way to 13.45, while a size
		// already above that clears it after one frame. An unlisted ScreenSize keeps the flag set
		// with no movement.
		if (b_StratingCinematic) {
			if (ScreenSize == "IphoneX") {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 11, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (0, 0, 0), ref velocity2, 1.5f);
				if (MainCamera.orthographicSize >= 10.99f) {
					b_StratingCinematic = false;
				}
			} else if (ScreenSize == "16:9") {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 13.45f, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (0, 0, 0), ref velocity2, 1.5f);
				if (MainCamera.orthographicSize >= 13.449f) {
					b_StratingCinematic = false;
				}
			} else if (ScreenSize == "4:3") {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 16, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (0, 0, 0), ref velocity2, 1.5f);
				if (MainCamera.orthographicSize >= 15.99f) {
					b_StratingCinematic = false;
				}
			}
		}
		// Zoom in to size 5, sitting lower for non-IphoneX screens (y -8.4 against -6.4). The flag
		// clears within 0.01 of the target.
		if (b_EpicSceneZoomIn) {
			if (ScreenSize == "IphoneX") {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 5, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (0, -6.4f, 0), ref velocity2, 1.5f);
				if (MainCamera.orthographicSize <= 5.01f) {
					b_EpicSceneZoomIn = false;
				}
			} else {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 5, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (0, -8.4f, 0), ref velocity2, 1.5f);
				if (MainCamera.orthographicSize <= 5.01f) {
					b_EpicSceneZoomIn = false;
				}
			}
		}

		// Wide shot raised to y 6, at size 17 on IphoneX and 20 otherwise, each stopped 0.02
		// short.
		if (b_EpicSceneZoomOut) {
			if (ScreenSize == "IphoneX") {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 17, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (0, 6, 0), ref velocity2, 1.5f);
				if (MainCamera.orthographicSize >= 16.98f) {
					b_EpicSceneZoomOut = false;
				}
			} else {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 20, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (0, 6, 0), ref velocity2, 1.5f);
				if (MainCamera.orthographicSize >= 19.98f) {
					b_EpicSceneZoomOut = false;
				}
			}
		}

		// Same framing as the opening move, but approached from a larger size, hence the <= tests.
		// The 16:9 and 4:3 cases compare against the target itself.
		if (b_EpicSceneZoomBack) {
			if (ScreenSize == "IphoneX") {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 11, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (0, 0, 0), ref velocity2, 1.5f);
				if (MainCamera.orthographicSize <= 11.01f) {
					b_EpicSceneZoomBack = false;
				}
			} else if (ScreenSize == "16:9") {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 13.45f, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (0, 0, 0), ref velocity2, 1.5f);
				if (MainCamera.orthographicSize <= 13.45f) {
					b_EpicSceneZoomBack = false;
				}
			} else if (ScreenSize == "4:3") {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 16, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (0, 0, 0), ref velocity2, 1.5f);
				if (MainCamera.orthographicSize <= 16f) {
					b_EpicSceneZoomBack = false;
				}
			}
		}

		// Close-up toward size 3. The flag clears at 3.2, so the camera stays just above 3,
		// wherever the pan had got to.
		if (b_PointOnGuard) {
			if (ScreenSize == "IphoneX") {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 3, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (-2.5f, -7, 0), ref velocity2, 1.5f);
				if (MainCamera.orthographicSize <= 3.2f) {
					b_PointOnGuard = false;
				}
			} else {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 3, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (-2.5f, -9, 0), ref velocity2, 1.5f);
				if (MainCamera.orthographicSize <= 3.2f) {
					b_PointOnGuard = false;
				}
			}
		}

		// Pans only and keeps the current size. Finishing is judged on x alone (16.9 of 17), which
		// then starts the half-second wait.
		if (b_PointToGuard) {
			if (ScreenSize == "IphoneX") {
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (17, -6.5f, 0), ref velocity2, 1.5f);
				if (MainCamera.transform.localPosition.x >= 16.9f) {
					b_PointToGuard = false;
					StartCoroutine (returntonormal ());
				}
			} else {
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (17, -8.5f, 0), ref velocity2, 1.5f);
				if (MainCamera.transform.localPosition.x >= 16.9f) {
					b_PointToGuard = false;
					StartCoroutine (returntonormal ());
				}
			}
		}

		// Set only by returntonormal. On an unlisted ScreenSize this never completes, so
		// EndCinematic, the unpause and the UI fade never run.
		if (b_ReturnNormal) {
			if (ScreenSize == "16:9") {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 13.45f, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (0, 0, 0), ref velocity2, 1.5f);
				if (MainCamera.orthographicSize >= 13.445f) {
					EndCinematic ();
					b_ReturnNormal = false;
					Uri.UnPauseMovement (3f);
					UICont.UIFadeIn (true);
				}
			} else if (ScreenSize == "IphoneX") {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 11f, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (0, 0, 0), ref velocity2, 1.5f);
				if (MainCamera.orthographicSize >= 10.99f) {
					EndCinematic ();
					b_ReturnNormal = false;
					Uri.UnPauseMovement (3f);
					UICont.UIFadeIn (true);
				}
			} else if (ScreenSize == "4:3") {
				MainCamera.orthographicSize = Mathf.SmoothDamp (MainCamera.orthographicSize, 16f, ref size, 1.5f);
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (0, 0, 0), ref velocity2, 1.5f);
				if (MainCamera.orthographicSize >= 15.99f) {
					EndCinematic ();
					b_ReturnNormal = false;
					Uri.UnPauseMovement (3f);
					UICont.UIFadeIn (true);
				}
			}
		}

		// A faster pan (0.3 s) up to y -1.6 at OpenGate's x for each ratio. The >= test expects
		// the camera to come from below.
		if (b_ObjectCollap) {
			if (ScreenSize == "IphoneX") {
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (12, -1.6f, 0), ref velocity2, .3f);
				if (MainCamera.transform.localPosition.y >= -1.61f) {
					b_ObjectCollap = false;
				}
			} else if (ScreenSize == "16:9") {
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (12, -1.6f, 0), ref velocity2, .3f);
				if (MainCamera.transform.localPosition.y >= -1.61f) {
					b_ObjectCollap = false;
				}
			} else if (ScreenSize == "4:3") {
				MainCamera.transform.localPosition = Vector3.SmoothDamp (MainCamera.transform.localPosition, new Vector3 (15, -1.6f, 0), ref velocity2, .3f);
				if (MainCamera.transform.localPosition.y >= -1.61f) {
					b_ObjectCollap = false;
				}
			}
		}

		base.Update();
	}
}
