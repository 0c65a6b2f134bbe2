/*
 * Records where the player stands when a new scene starts and puts the player back there whenever
 * FadeFilter raises its reset event. StartNewScene pauses the player, saves the pose, sets the
 * step count and fades the UI in. LoadLevel drops the reset subscription made in Start.
 */
using UnityEngine;

public class CheckpointManager : MonoBehaviour
{
    public UIController UICont;
    public UriMovement Player;
    private Vector3 InitialCharactorPosition;
    private Vector3 InitialCharacterRotation;
    private int InitialCharacterDirection;

    public GameObject[] Level;
    /// <summary>
    /// Indexed by level minus one, so level 1 reads Step[0]; level 0 falls outside the array.
    /// </summary>
    public int[] Step;
    private bool B_LoadLevel;

    protected virtual void Start()
    {
        FadeFilter.ResetEvent += ResetFunction;
    }
    private void ResetFunction()
    {
        ResetPlayerPosition();
    }

    protected void ResetPlayerPosition()
    {
        // Before any StartNewScene call, the saved values are still their defaults.
        Player.Reset(InitialCharactorPosition, InitialCharacterRotation, InitialCharacterDirection);
    }

    protected void SetCharacterPosition()
    {
        InitialCharacterRotation = Player.GetComponent<UriMovement>().Uri.transform.localEulerAngles;
        InitialCharactorPosition = Player.transform.localPosition;
        InitialCharacterDirection = Player.GetComponent<UriMovement>().Direction;
    }

    public void SetStep(int level)
    {
        UICont.SetStep(Step[level - 1]);
    }

    protected void StartNewScene(int level)
    {
        Player.PauseMovement();
        SetCharacterPosition();
        SetStep(level);
        UICont.UIFadeIn(true);
    }
    protected void StartNewScene(int level,int type)
    {
        Player.PauseMovement();
        SetCharacterPosition();
        SetStep(level);
        UICont.UIFadeIn(true,type);
    }

    public virtual void LoadLevel()
    {
        FadeFilter.ResetEvent -= ResetFunction;
    }
}
