// Stands in for Unity UI's Image: not Unity, only its fill, kept within 0..1 as Unity keeps it.
using System;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1f;

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0f, 1f);
        }
    }
}
