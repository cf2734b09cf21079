// Stand-in for the Unity engine: value types, maths, time, screen, input and the application.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => new Vector2(0, 0);

        public static float Distance(Vector2 a, Vector2 b) => ((Vector3)a - (Vector3)b).magnitude;

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);

        internal float magnitude => (float)Math.Sqrt((double)x * x + (double)y * y + (double)z * z);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        /// <summary>t is clamped to 0..1, so t &gt;= 1 gives exactly b.</summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            if (t >= 1) return b;
            if (t <= 0) return a;
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        /// <summary>Moves at most maxDistanceDelta towards target, landing exactly on it.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float length = d.magnitude;
            if (length <= maxDistanceDelta || length == 0) return target;
            return current + d * (maxDistanceDelta / length);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);

        /// <summary>Approximate, as in the engine: equal when the squared distance is below 1e-10.</summary>
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            double dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return dx * dx + dy * dy + dz * dz < 1e-10;
        }

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object other) => other is Vector3 v && x == v.x && y == v.y && z == v.z;

        public override int GetHashCode() => HashCode.Combine(x, y, z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) : this(r, g, b, 1) { }

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1, 1);
        public static Color clear => new Color(0, 0, 0, 0);
        public static Color black => new Color(0, 0, 0, 1);

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t,
                             from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public struct LayerMask
    {
        int value;

        public static implicit operator LayerMask(int mask) => new LayerMask { value = mask };
        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        /// <summary>Equal within a small tolerance relative to the larger of the two.</summary>
        public static bool Approximately(float a, float b)
            => Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
    }

    /// <summary>One seeded generator for the whole game.</summary>
    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        /// <summary>min included, max excluded.</summary>
        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;

        /// <summary>Both ends included.</summary>
        public static float Range(float min, float max)
            => min + (float)(generator.Next() / (double)(int.MaxValue - 1)) * (max - min);
    }

    /// <summary>Game time, advanced by the frame loop only.</summary>
    public static class Time
    {
        internal static double now;

        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is a fixed 1080 by 1920 here, unlike Unity, where width and height follow the
        /// real window or display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    /// <summary>A click or key fed by the host counts for the one frame after it is fed.</summary>
    public static class Input
    {
        internal static Vector3? pendingClick, click;
        internal static string pendingKey, key;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && click.HasValue;

        public static bool GetKeyUp(string name) => key == name;
    }

    public enum SystemLanguage { English, Portuguese, Japanese, Spanish, German, Unknown }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only five languages are told apart here, and any other culture gives Unknown,
                // unlike Unity, which names many more, such as French.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "pt": return SystemLanguage.Portuguese;
                    case "ja": return SystemLanguage.Japanese;
                    case "es": return SystemLanguage.Spanish;
                    case "de": return SystemLanguage.German;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static void Quit() => Engine.Quit();
    }
}
