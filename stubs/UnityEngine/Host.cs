// Stands in for Unity's time, input and application: not Unity; the host sets what a player would do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<int> buttonsDown = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// An axis never set reads 0 in this stub; Unity throws an ArgumentException for an axis
        /// that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void PressKey(KeyCode key) => keysDown.Add(key);

        public static void PressMouseButton(int button) => buttonsDown.Add(button);

        internal static void EndFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }
}
