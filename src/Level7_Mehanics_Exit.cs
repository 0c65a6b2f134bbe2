/*
 * When triggered, starts the third platform pattern, sets b_ExitDoor and stops the hint before the
 * base trigger logic runs.
 */
using UnityEngine;

public class Level7_Mehanics_Exit : ExitObject
{
    public Level7_Mechanics Mechanics;
    public override void Update()
    {
        base.Update();
    }

    protected override void OnTriggerFunction()
    {
        StartCoroutine(Mechanics.Pattern_3());
        b_ExitDoor = true;
        StopHint();
        base.OnTriggerFunction();
    }
}
