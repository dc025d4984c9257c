/*
 * A component that exposes one public ColorState field and has no behaviour of its own.
 */
using UnityEngine;
using brinenor.unity.extension;

namespace UI
{
    public class UITailColor : BaseMonoBehaviour
    {
        public ColorState color;
    }
}
