/*
 * On each camera render, hands angle, center and radius to ImageEffects.RenderDistortion to
 * distort source into destination. Unlike Twirl, angle has no inspector range limit.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects{
	[ExecuteInEditMode]
	[AddComponentMenu("Image Effects/Displacement/Vortex")]
	public class Vortex : ImageEffectBase {
		
		public Vector2 radius = new Vector2(.4f,.4f);
		
		public float angle = 50.0f;
		
		public Vector2 center = new Vector2(.5f, .5f);
		
		// Called by camera to apply image effect
		void OnRenderImage (RenderTexture source, RenderTexture destination) {
			ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
		}
	}
}
