/*
 * Base for level scripts that move the player between depth layers and advance scenes. NextScene
 * pans the camera, fades the UI and clears its pages, with overloads that skip the background
 * scroll or use a fixed x.
 */
using UnityEngine;

public class EventManager : MonoBehaviour {

    public float[] LayerPosition;
    public GameObject[] Level;
    public GameObject Player;
    public Animator PlayerAnimator;
    public UIController UICont;
    public CameraAnimation Camera;
    public ParallaxScroll PSBackGround;
    public CloundSave CS;
    protected string ScreenSize;

    public void TransferLayer(int Layer)
    {
        // Layer is 1-based: layer 2 sets z to LayerPosition[1], and the write is skipped when z
        // already matches.
        if (Player.transform.position.z != LayerPosition[Layer - 1])
        {
            Player.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y, LayerPosition[Layer - 1]);
        }
    }

    protected void SetLevel(int level)
    {
    }

    protected void NextScene(int level)
    {
        SetLevel(level);
        // Level 1 maps to camera scene 0 at x 0; level 3 maps to scene 2 at x 96.
        Camera.MoveNextScene(level-1);
        UICont.UIFadeOut();
        UICont.RemoveAllPages();
        if (PSBackGround != null)
        {
            PSBackGround.MoveNextScene(level - 1);
        }
    }
    protected void NextScene(int level, bool Background)
    {
        SetLevel(level);
        Camera.MoveNextScene(level - 1);
        UICont.UIFadeOut();
        UICont.RemoveAllPages();
    }

    protected void NextSceneHardCode(float nextscene,int level)
    {
        SetLevel(level);
        Camera.MoveNextSceneHardcode(nextscene);
        UICont.UIFadeOut();
        UICont.RemoveAllPages();
    }
    protected virtual void Start()
    {
        ScreenSize = PlayerPrefs.GetString("ScreenSize");
    }
    protected virtual void Update()
    {
    }
}
