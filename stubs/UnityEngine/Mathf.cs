// Stand-in for UnityEngine.Mathf and UnityEngine.Random (Unity engine): float helpers and random numbers.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Rad2Deg = 180f / PI;

        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int value) { return Math.Abs(value); }

        /// <summary>1 for zero and positive numbers, -1 for negative ones.</summary>
        public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

        /// <summary>The largest value, or 0 when there is none.</summary>
        public static int Max(params int[] values)
        {
            if (values.Length == 0)
            {
                return 0;
            }
            int m = values[0];
            foreach (int v in values)
            {
                if (v > m)
                {
                    m = v;
                }
            }
            return m;
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

        /// <summary>The angle in radians whose tangent is y/x.</summary>
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }

        public static int FloorToInt(float f) { return (int)Math.Floor(f); }

        /// <summary>Rounds half to even, as Unity does.</summary>
        public static int RoundToInt(float f) { return (int)Math.Round(f); }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        public static float InverseLerp(float a, float b, float value)
        {
            return a != b ? Clamp01((value - a) / (b - a)) : 0f;
        }

        /// <summary>Shortest difference from current to target in degrees, in -180..180.</summary>
        public static float DeltaAngle(float current, float target)
        {
            float d = target - current;
            d -= (float)Math.Floor(d / 360f) * 360f;
            return d > 180f ? d - 360f : d;
        }
    }

    public static class Random
    {
        private static readonly System.Random rng = new System.Random();

        /// <summary>A float in min..max, both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)rng.NextDouble();
        }

        /// <summary>An int in min..max-1 (max excluded); min when max is not above min.</summary>
        public static int Range(int min, int max)
        {
            return max > min ? rng.Next(min, max) : min;
        }

        /// <summary>A uniformly random point inside the circle of radius 1.</summary>
        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = rng.NextDouble() * 2 * Math.PI;
                double r = Math.Sqrt(rng.NextDouble());
                return new Vector2((float)(r * Math.Cos(angle)), (float)(r * Math.Sin(angle)));
            }
        }
    }
}
