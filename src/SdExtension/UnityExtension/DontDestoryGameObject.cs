/*
 * Keeps the GameObject it sits on alive across scene loads, starting from Awake.
 */
using UnityEngine;

namespace SdExtension.UnityExtension
{
    public class DontDestoryGameObject : MonoBehaviour
    {
        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
