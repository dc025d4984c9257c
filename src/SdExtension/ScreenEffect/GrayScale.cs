/*
 * Grayscale post-process for a camera. Each rendered frame is blitted through a material built on
 * demand from CustomShader, with grayScaleAmount passed to it as _GrayAmount. With no shader set,
 * the frame is copied unchanged. Start turns the component off when image effects are unsupported
 * or the shader is missing or unsupported.
 */
using UnityEngine;

namespace SdExtension.ScreenEffect
{
    public class GrayScale : MonoBehaviour
    {
        public Shader CustomShader;
        private Material CustomMaterial;

        public float grayScaleAmount = 1.0f;

        void OnDisable()
        {
            if (CustomMaterial)
            {
                // The material is made with HideAndDontSave, so it has to be freed by hand here.
                // The material getter builds a new one if the component is enabled again.
                DestroyImmediate(CustomMaterial);
            }
        }

        void OnRenderImage(RenderTexture srcTexture, RenderTexture dstTexture)
        {
            if (CustomShader != null)
            {
                material.SetFloat("_GrayAmount", grayScaleAmount);
                Graphics.Blit(srcTexture, dstTexture, material);
            }
            else
            {
                Graphics.Blit(srcTexture, dstTexture);
            }
        }
        void Start()
        {
            //check that the current device supports this effect
            if (!SystemInfo.supportsImageEffects)
            {
                enabled = false;
                return;
            }


            //disable the script if it cannot run in the current environment
            if (CustomShader == null || !CustomShader.isSupported)
            {
                enabled = false;
            }
        }

        Material material
        {
            get
            {
                if (CustomMaterial == null)
                {
                    CustomMaterial = new Material(CustomShader);
                    CustomMaterial.hideFlags = HideFlags.HideAndDontSave;
                }
                return CustomMaterial;
            }
        }

        // Update is called once per frame
        void Update()
        {
            // A value of 1.5 becomes 1 and -0.2 becomes 0 before the frame is rendered.
            grayScaleAmount = Mathf.Clamp(grayScaleAmount, 0f, 1f);
        }
    }
}
