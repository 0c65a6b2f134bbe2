// Stand-in for Unity's Standard Assets image effects (a renderer): ImageEffectBase gives an effect
// its material, RenderDistortion sets on it the distortion's angle, center and radius and copies the
// source image to the destination, and BloomOptimized is only a component to switch on and off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ImageEffectBase : MonoBehaviour
    {
        Material effectMaterial;

        protected Material material => effectMaterial ??= new Material();
    }

    public class BloomOptimized : MonoBehaviour
    {
    }

    public static class ImageEffects
    {
        /// <summary>Sets the angle, center and radius on the material and copies source to destination.</summary>
        public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
        {
            material.SetFloat("_Angle", angle);
            material.SetFloat("_CenterX", center.x);
            material.SetFloat("_CenterY", center.y);
            material.SetFloat("_RadiusX", radius.x);
            material.SetFloat("_RadiusY", radius.y);
            material.mainTexture = source;
            System.Array.Copy(source.pixels, destination.pixels, System.Math.Min(source.pixels.Length, destination.pixels.Length));
        }
    }
}
