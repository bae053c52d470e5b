/*
 * Image effect that, on each camera render, passes its angle, center and radius with the inherited
 * material to ImageEffects.RenderDistortion, drawing a distorted copy of source into destination.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	[ExecuteInEditMode]
	[AddComponentMenu("Image Effects/Displacement/Twirl")]
	public class Twirl : ImageEffectBase {
		
		public Vector2 radius = new Vector2(0.3F, 0.3F);
		
		
		[Range(0, 360)]
		public float angle = 50.0f;
		
		public Vector2 center = new Vector2(0.5F, 0.5F);
		
		// Called by the camera to apply the image effect
		void OnRenderImage (RenderTexture source, RenderTexture destination) {
			ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
		}
	}	
}
