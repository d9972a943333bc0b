// Stand-in for the Unity engine: vectors, rotations about Z, colours, Mathf and Random.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Vectors that convert into each other, rotations about Z only, colours, and thin Mathf and
    /// Random wrappers over System.Math and System.Random.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float _x, float _y)
        {
            x = _x;
            y = _y;
        }

        public static implicit operator Vector3(Vector2 _v) => new Vector3(_v.x, _v.y, 0f);
        public static implicit operator Vector2(Vector3 _v) => new Vector2(_v.x, _v.y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _x, float _y, float _z = 0f)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public static Vector3 operator +(Vector3 _a, Vector3 _b) => new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
        public static Vector3 operator -(Vector3 _a, Vector3 _b) => new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
    }

    // Rotations here are about Z only, which is all the game turns.
    public struct Quaternion
    {
        private float z;

        public static Quaternion identity => new Quaternion();
        public Vector3 eulerAngles => new Vector3(0f, 0f, (z % 360f + 360f) % 360f);

        public static Quaternion Euler(float _x, float _y, float _z) => new Quaternion { z = _z };
        public static Quaternion Inverse(Quaternion _q) => new Quaternion { z = -_q.z };
        public static Quaternion operator *(Quaternion _a, Quaternion _b) => new Quaternion { z = _a.z + _b.z };

        public static Quaternion Slerp(Quaternion _a, Quaternion _b, float _t)
        {
            float delta = ((_b.z - _a.z) % 360f + 540f) % 360f - 180f;
            return new Quaternion { z = _a.z + delta * Math.Clamp(_t, 0f, 1f) };
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float _r, float _g, float _b, float _a = 1f)
        {
            r = _r;
            g = _g;
            b = _b;
            a = _a;
        }

        public static Color white => new Color(1f, 1f, 1f);
        public static Color red => new Color(1f, 0f, 0f);
        public static Color yellow => new Color(1f, 0.92f, 0.016f);
        public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte _r, byte _g, byte _b, byte _a)
        {
            r = _r;
            g = _g;
            b = _b;
            a = _a;
        }

        public static implicit operator Color(Color32 _c) => new Color(_c.r / 255f, _c.g / 255f, _c.b / 255f, _c.a / 255f);
    }

    public static class Mathf
    {
        public static int RoundToInt(float _f) => (int)Math.Round(_f);
        public static int Min(int _a, int _b) => Math.Min(_a, _b);
        public static float MoveTowards(float _current, float _target, float _maxDelta) =>
            Math.Abs(_target - _current) <= _maxDelta ? _target : _current + Math.Sign(_target - _current) * _maxDelta;
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int _seed) => random = new System.Random(_seed);
        public static int Range(int _min, int _max) => _min < _max ? random.Next(_min, _max) : _min;
        /// <summary>
        /// The upper bound is never returned, because NextDouble stays below 1; Unity's float Range
        /// includes both ends.
        /// </summary>
        public static float Range(float _min, float _max) => _min + (float)random.NextDouble() * (_max - _min);
    }
}
