/*
 * Subclass of CameraAnimation that adds nothing, so all behaviour is inherited.
 */
using UnityEngine;

public class Tutorial_CameraAnimation : CameraAnimation
{


}
