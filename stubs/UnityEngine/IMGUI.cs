// Stand-in for Unity's immediate-mode GUI (GUILayout): nothing is shown; the buttons drawn are listed, and the one that the player's `gui` names is pressed.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        public static string TextField(string text, params GUILayoutOption[] options)
        {
            return text;
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return StandIn.ImGui.Button(text);
        }

        public static GUILayoutOption MaxWidth(float maxWidth)
        {
            return new GUILayoutOption();
        }
    }
}

namespace StandIn
{
    // Stand-in machinery (not Unity's): the GUILayout buttons of the last OnGUI pass, each with the object that drew it.
    public static class ImGui
    {
        public static readonly List<KeyValuePair<UnityEngine.GameObject, string>> Drawn = new List<KeyValuePair<UnityEngine.GameObject, string>>();
        private static readonly List<KeyValuePair<UnityEngine.GameObject, string>> Drawing = new List<KeyValuePair<UnityEngine.GameObject, string>>();
        private static string _pressed;
        private static UnityEngine.GameObject _owner;

        // The button with this label answers true at the next OnGUI pass.
        public static void Press(string label)
        {
            _pressed = label;
        }

        // Sends OnGUI to each running script, then keeps what was drawn; a press not drawn is dropped.
        internal static void Pass(IEnumerable<UnityEngine.MonoBehaviour> behaviours)
        {
            Drawing.Clear();
            foreach (UnityEngine.MonoBehaviour b in behaviours)
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    _owner = b.gameObject;
                    b.Message("OnGUI");
                }
            }
            _owner = null;
            _pressed = null;
            Drawn.Clear();
            Drawn.AddRange(Drawing);
        }

        internal static bool Button(string label)
        {
            Drawing.Add(new KeyValuePair<UnityEngine.GameObject, string>(_owner, label));
            if (_pressed == null || label != _pressed)
            {
                return false;
            }
            _pressed = null;
            return true;
        }

        internal static void Reset()
        {
            Drawn.Clear();
            _pressed = null;
        }
    }
}
