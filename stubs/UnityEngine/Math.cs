// Plain stand-in for the Unity engine's maths types (UnityEngine), written from what the game calls: not Unity.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        /// <summary>
        /// Any index other than 0 reads or writes y here, where Unity throws for an index outside 0
        /// and 1.
        /// </summary>
        public float this[int index] { get => index == 0 ? x : y; set { if (index == 0) x = value; else y = value; } }
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        /// <summary>
        /// Any index other than 0 or 1 reads or writes z here, where Unity throws for an index
        /// outside 0 to 2.
        /// </summary>
        public float this[int index]
        {
            get => index == 0 ? x : index == 1 ? y : z;
            set { if (index == 0) x = value; else if (index == 1) y = value; else z = value; }
        }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 tempToTarget = target - current;
            float tempDistance = tempToTarget.magnitude;
            return tempDistance <= maxDistanceDelta || tempDistance == 0 ? target : current + tempToTarget / tempDistance * maxDistanceDelta;
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    }

    /// <summary>Only turns about z matter to the game: the stand-in keeps the Euler angles.</summary>
    public struct Quaternion
    {
        Vector3 angles;
        public static Quaternion identity => new Quaternion();
        public Vector3 eulerAngles => angles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { angles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
        // The turn about z that brings the local y axis onto up.
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) => Euler(0, 0, (float)(Math.Atan2(-upwards.x, upwards.y) * 180 / Math.PI));
        static float Wrap(float angle) => ((angle % 360) + 360) % 360;
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)Math.PI / 180f;
        public static float Abs(float f) => Math.Abs(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static float Round(float f) => (float)Math.Round(f);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
    }

    [Serializable]
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
    }

    public static class ColorUtility
    {
        /// <summary>
        /// Only #RRGGBB and #RRGGBBAA parse here, where Unity also accepts #RGB, #RGBA and colour
        /// names such as red.
        /// </summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(1, 1, 1);
            if (htmlString == null || !htmlString.StartsWith("#") || (htmlString.Length != 7 && htmlString.Length != 9)
                || !uint.TryParse(htmlString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint tempValue)) return false;
            if (htmlString.Length == 7) tempValue = tempValue << 8 | 0xFF;
            color = new Color((tempValue >> 24) / 255f, (tempValue >> 16 & 0xFF) / 255f, (tempValue >> 8 & 0xFF) / 255f, (tempValue & 0xFF) / 255f);
            return true;
        }

        public static string ToHtmlStringRGB(Color color)
            => string.Concat(Array.ConvertAll(new[] { color.r, color.g, color.b }, c => ((int)Math.Round(Mathf.Clamp(c, 0, 1) * 255)).ToString("X2")));
    }

    public static class Random
    {
        /// <summary>The generator's whole state: setting it back gives the same draws again.</summary>
        [Serializable]
        public struct State
        {
            [SerializeField] internal uint s0, s1, s2, s3;
        }

        static State current = Seed(Environment.TickCount);

        public static State state { get => current; set => current = value; }

        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : minInclusive + (int)(Next() % (uint)(maxExclusive - minInclusive));

        static State Seed(int seed)
        {
            uint tempValue = (uint)seed;
            State tempState = new State { s0 = tempValue = 1812433253u * (tempValue ^ (tempValue >> 30)) + 1 };
            tempState.s1 = tempValue = 1812433253u * (tempValue ^ (tempValue >> 30)) + 2;
            tempState.s2 = tempValue = 1812433253u * (tempValue ^ (tempValue >> 30)) + 3;
            tempState.s3 = 1812433253u * (tempValue ^ (tempValue >> 30)) + 4;
            return tempState;
        }

        // xorshift128
        static uint Next()
        {
            uint tempT = current.s0 ^ (current.s0 << 11);
            current.s0 = current.s1;
            current.s1 = current.s2;
            current.s2 = current.s3;
            current.s3 = current.s3 ^ (current.s3 >> 19) ^ tempT ^ (tempT >> 8);
            return current.s3;
        }
    }
}
