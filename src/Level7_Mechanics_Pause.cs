using UnityEngine;

/// <summary>
/// When its trigger fires, starts the first platform pattern on the linked mechanics and sets
/// b_PauseDoor before the base trigger logic runs.
/// </summary>
public class Level7_Mechanics_Pause : PauseObject
{
    public Level7_Mechanics Mechanics;
    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void OnTriggerFunction()
    {
        StartCoroutine(Mechanics.Pattern_1());
        b_PauseDoor = true;
        base.OnTriggerFunction();
    }
}
