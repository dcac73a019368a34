// Stand-in for UnityEngine.Input: mouse, buttons and keys as the player's typed actions set them, for one frame; no touches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        LeftShift = 304, LeftControl = 306, Mouse0 = 323, Mouse1, Mouse2,
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        static Input()
        {
            StandIn.Engine.FrameEnded += EndFrame;
            StandIn.Engine.Resetting += Reset;
        }

        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        /// <summary>Stand-in: a key or mouse button (KeyCode.Mouse0 + n) goes down.</summary>
        public static void Press(KeyCode key)
        {
            down.Add(key);
        }

        /// <summary>Stand-in: a key or mouse button comes up.</summary>
        public static void Release(KeyCode key)
        {
            up.Add(key);
        }

        /// <summary>Stand-in: after the frame that saw them, the down and up events are gone.</summary>
        static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        static void Reset()
        {
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }
}
