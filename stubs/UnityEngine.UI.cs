// Stand-in for the Unity engine's UI components (namespace UnityEngine.UI): they hold what the
// scripts set and read; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        float fill = 1;
        public Color color;

        /// <summary>Clamped to 0..1, as the engine does.</summary>
        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0, 1);
        }
    }

    public class Toggle : Component
    {
        public bool isOn;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
