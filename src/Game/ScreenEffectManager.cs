/*
 * Turns a grey-scale effect on the main camera on and off. Gray and Normal both go through
 * SetGray, which adds the GrayScale component and loads its shader only the first time grey is
 * asked for. After that it just enables or disables the component.
 */
using SdExtension.ScreenEffect;
using Song.Unity;
using Song.Unity.GameObjects;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Turns the grey-scale screen effect of the main camera on and off.
    /// </summary>
    public static class ScreenEffectManager
    {
        public static void Gray()
        {
            SetGray(true);
        }

        public static void Normal()
        {
            SetGray(false);
        }

        static void SetGray(bool on)
        {
            var camera = Camera.main;
            // Without a main camera, both calls do nothing.
            if (camera == null)
            {
                return;
            }
            var gray = camera.GetComponent<GrayScale>();
            if (gray == null)
            {
                if (!on)
                {
                    return;
                }
                gray = camera.gameObject.AddComponent<GrayScale>();
                gray.CustomShader = SingletonScript<ResourcesMgr>.Instance.LoadRes<Shader>("Shaders/GrayScale", false);
            }
            gray.enabled = on;
        }
    }
}
