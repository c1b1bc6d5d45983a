// Stand-in for the Unity engine: the pads, keys and mouse, as the host holds them for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5,
        Joystick2Button0, Joystick2Button1, Joystick2Button2, Joystick2Button3, Joystick2Button4, Joystick2Button5
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<int> mouseButtons = new HashSet<int>();

        public static Vector3 mousePosition { get; private set; }
        public static bool anyKey => held.Count > 0 || mouseButtons.Count > 0;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && heldBefore.Contains(key);
        /// <summary>
        /// An axis that was never held gives 0 here, where Unity throws ArgumentException for an
        /// axis name not set up in its Input Manager.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetMouseButton(int button) => mouseButtons.Contains(button);

        // The host's part: what is held from the next frame on.
        public static void Hold(IEnumerable<KeyCode> keys, Dictionary<string, float> axisValues, IEnumerable<int> buttons, Vector3 position)
        {
            held = new HashSet<KeyCode>(keys);
            axes = axisValues;
            mouseButtons = new HashSet<int>(buttons);
            mousePosition = position;
        }

        internal static void EndFrame()
        {
            heldBefore = new HashSet<KeyCode>(held);
        }
    }
}
