// Stand-in for the Unity engine: Input, for the keys that the host presses during one frame;
// there is no touch screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public struct Touch
    {
        public int fingerId { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Next = new HashSet<KeyCode>();

        /// <summary>A key pressed by the host is down, held and released within the next frame.</summary>
        internal static void Press(KeyCode key) { s_Next.Add(key); }

        internal static void BeginFrame()
        {
            s_Pressed.Clear();
            s_Pressed.UnionWith(s_Next);
            s_Next.Clear();
        }

        internal static void EndFrame() { s_Pressed.Clear(); }

        public static bool GetKeyUp(KeyCode key) { return s_Pressed.Contains(key); }

        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
    }
}
