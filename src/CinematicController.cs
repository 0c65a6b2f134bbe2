/*
 * Holds one public flag and no behaviour of its own.
 */
using UnityEngine;

public class CinematicController : MonoBehaviour
{
    public bool B_Cinematic1;
}
