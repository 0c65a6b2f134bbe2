/*
 * Adds no members, so all its behaviour comes from ResetObject.
 */
using UnityEngine;

public class Level7_DoorReset : ResetObject
{

}
