/*
 * When its trigger fires, starts the second platform pattern on the linked mechanics and sets
 * b_MuteDoor before the base trigger logic runs.
 */
using UnityEngine;

public class Level7_Mechanics_Mute : MuteObject
{
    public Level7_Mechanics Mechanics;
    protected override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    protected override void OnTriggerFunction()
    {
        StartCoroutine(Mechanics.Pattern_2());
        b_MuteDoor = true;
        base.OnTriggerFunction();
    }
}
