using UnityEngine;

/// <summary>
/// Slides a background layer to its place for a scene, as CameraAnimation.MoveNextScene moves the
/// camera; a far layer slides less per scene than the camera's 48 units.
/// </summary>
public class ParallaxScroll : MonoBehaviour
{
    /// <summary>
    /// How far along x this layer slides per scene.
    /// </summary>
    public float SceneDistance;

    private Vector3 InitialPosition;
    private Vector3 velocity = Vector3.zero;
    private float TargetXPosition;
    private bool B_nextscene;

    void Awake()
    {
        // Taken when the layer first becomes active, so a move asked for right after activation
        // starts from the scene-authored place.
        InitialPosition = transform.localPosition;
    }

    public void MoveNextScene(int SceneNumber)
    {
        TargetXPosition = InitialPosition.x + SceneNumber * SceneDistance;
        B_nextscene = true;
    }

    void Update()
    {
        if (B_nextscene)
        {
            transform.localPosition = Vector3.SmoothDamp(transform.localPosition, new Vector3(TargetXPosition, transform.localPosition.y, transform.localPosition.z), ref velocity, 1f);
            if (Mathf.Abs(transform.localPosition.x - TargetXPosition) <= 0.1f)
            {
                B_nextscene = false;
            }
        }
    }
}
