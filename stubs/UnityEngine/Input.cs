// Stand-in for Unity's Input: the host sets the state (mouse, touches, axes, keys) that the game reads.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        W = 119
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        /// <summary>Set by the host.</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>Set by the host: the touches of this frame.</summary>
        public static readonly List<Touch> touches = new List<Touch>();

        /// <summary>Set by the host: axis values such as "Mouse X".</summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Set by the host: which mouse buttons are down, went down and went up this frame.</summary>
        public static readonly HashSet<int> buttonsHeld = new HashSet<int>();
        public static readonly HashSet<int> buttonsDown = new HashSet<int>();
        public static readonly HashSet<int> buttonsUp = new HashSet<int>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        public static bool GetMouseButton(int button) => buttonsHeld.Contains(button);

        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);

        public static bool GetMouseButtonUp(int button) => buttonsUp.Contains(button);

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>Stand-in only: clears every input.</summary>
        public static void Clear()
        {
            touches.Clear();
            axes.Clear();
            buttonsHeld.Clear();
            buttonsDown.Clear();
            buttonsUp.Clear();
            keysDown.Clear();
        }
    }
}
