/*
 * Passes the rendered camera image to ImageEffects.RenderDistortion with the inherited material
 * and this component's angle, center and radius. ExecuteInEditMode also runs it in the editor, and
 * the Inspector limits angle to 0–360.
 */
using System;
using UnityEngine;


namespace UnityStandardAssets.ImageEffects
{
	[ExecuteInEditMode]
	[AddComponentMenu("Image Effects/Displacement/Twirl")]
	public class Twirl : ImageEffectBase
	{
		public Vector2 radius = new Vector2(0.3F, 0.3F);
		[Range(0f, 360f)]
		public float angle = 50;
		public Vector2 center = new Vector2(0.5F, 0.5F);

		// Called by camera to apply image effect
		void OnRenderImage(RenderTexture source, RenderTexture destination)
		{

			ImageEffects.RenderDistortion(material, source, destination, angle, center, radius);

		}

	}
}
