using UnityEngine;

/// <summary>
/// Gives outside callers simple entry points that start the leaf animator, pan the level camera up
/// to y 27.4 and show the big title.
/// </summary>
public class Level1_Leaf : MonoBehaviour {
    public Animator animator;
    public CameraAnimation_Level1 Camera;
    public Level1_Title Title;

    public void startanimator()
    {
        animator.SetTrigger("Unpause");
    }

    public void CameraPaneUp()
    {
        Camera.Level1_Cinematic2(new Vector3(0f,27.4f,0f));
    }
    
    public void BigTitleActive()
    {
        Title.ShowTitle();
    }
}
