using UnityEngine;

namespace SdExtension.UnityExtension
{
    public static class RendererExtensions
    {
        /// <summary>
        /// The renderer's own material instance.
        /// </summary>
        public static Material GetMaterial(this Renderer renderer)
        {
            return renderer.material;
        }
    }
}
