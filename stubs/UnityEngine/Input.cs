// Stand-in for UnityEngine's Input (fed by the host: Input.PressKey, Input.SetTouch), KeyCode and the orthographic Camera.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> next = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool touch;
        static Vector3 pos;

        // Host side: a key pressed now reads as GetKeyDown during the next frame only; one finger on the screen.
        public static void PressKey(KeyCode key) { lock (next) next.Add(key); }
        public static void SetTouch(bool isDown, Vector3 screenPos) { touch = isDown; pos = screenPos; }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Only button 0 can read as held in this stub, while Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && touch;
        public static Vector3 mousePosition => pos;

        internal static void BeginFrame()
        {
            lock (next) { down.UnionWith(next); next.Clear(); }
        }
        internal static void EndFrame() => down.Clear();
        internal static void Reset() { lock (next) next.Clear(); down.Clear(); touch = false; pos = Vector3.zero; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main
        {
            get
            {
                foreach (var g in Engine.Live())
                    if (g.tag == "MainCamera") { var c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
                return null;
            }
        }

        /// <summary>
        /// Ignores the camera's rotation and treats every camera as orthographic, unlike Unity.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + p.z);
        }
    }
}
