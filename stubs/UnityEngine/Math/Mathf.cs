// Stand-in for UnityEngine's Mathf and Random: float maths, and Unity's Random.Range rules (int: max excluded; float: max included).
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => Clamp(v, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        /// <summary>
        /// The same seed gives a different sequence from Unity's, since System.Random draws the
        /// numbers.
        /// </summary>
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);
        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : max < min ? max + 1 + rng.Next(0, min - max) : min;
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
