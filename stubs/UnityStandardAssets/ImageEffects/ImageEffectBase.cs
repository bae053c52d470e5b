// Stand-in of the missing image-effect pieces (base class, distortion helper, blur). There is no
// renderer: the values set on the material are the result.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ImageEffectBase : MonoBehaviour
    {
        public Shader shader;
        Material effectMaterial;

        protected Material material
        {
            get
            {
                if (effectMaterial == null) effectMaterial = new Material(shader);
                return effectMaterial;
            }
        }
    }

    public static class ImageEffects
    {
        /// <summary>Sets the distortion's angle (in radians), center and radius on the material and draws source into destination through it.</summary>
        public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
        {
            material.SetFloat("_Angle", angle * Mathf.Deg2Rad);
            material.SetFloat("_CenterX", center.x);
            material.SetFloat("_CenterY", center.y);
            material.SetFloat("_RadiusX", radius.x);
            material.SetFloat("_RadiusY", radius.y);
            Graphics.Blit(source, destination, material);
        }
    }

    /// <summary>A camera blur; no renderer here, so being enabled is all it does.</summary>
    public class Blur : MonoBehaviour { }
}
