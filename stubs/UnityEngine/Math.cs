// Stand-in for the Unity engine's math types: only the members the game's scripts call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;

        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 up => new Vector2(0, 1);

        public float magnitude => (float)Math.Sqrt(this.x * this.x + this.y * this.y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        /// <summary>The unsigned angle between two directions in degrees, 0 to 180; 0 when either is zero.</summary>
        public static float Angle(Vector2 from, Vector2 to)
        {
            float lengths = from.magnitude * to.magnitude;
            if (lengths == 0)
            {
                return 0;
            }

            double cosine = Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1.0, 1.0);
            return (float)(Math.Acos(cosine) * 180 / Math.PI);
        }

        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
    }

    public struct Vector3
    {
        public float x;

        public float y;

        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z);
    }

    public struct Rect
    {
        public float x;

        public float y;

        public float width;

        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Vector2 center => new Vector2(this.x + this.width / 2, this.y + this.height / 2);

        public bool Contains(Vector2 point) =>
            point.x >= this.x && point.x < this.x + this.width && point.y >= this.y && point.y < this.y + this.height;

        public override string ToString() => $"({this.x:0.##},{this.y:0.##} {this.width:0.##}x{this.height:0.##})";
    }

    /// <summary>
    /// Stands for the GUI transform: with no renderer, only the rotation (degrees, about the last
    /// pivot) that later GUI calls are drawn with is kept.
    /// </summary>
    public struct Matrix4x4
    {
        public float rotation;

        public Vector2 pivot;
    }

    public static class Mathf
    {
        public static int Min(int a, int b) => Math.Min(a, b);

        public static float Max(float a, float b) => Math.Max(a, b);

        public static float Abs(float f) => Math.Abs(f);

        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);

        public static int CeilToInt(float f) => (int)Math.Ceiling(f);

        /// <summary>True when the two differ by no more than a millionth of the larger, or of 1 near zero.</summary>
        public static bool Approximately(float a, float b) =>
            Math.Abs(a - b) <= 1e-6f * Math.Max(1f, Math.Max(Math.Abs(a), Math.Abs(b)));
    }
}
