// Stand-in for the Unity engine (UnityEngine): plain state holders and the player loop; no rendering, sound or physics.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;
        public const float NegativeInfinity = float.NegativeInfinity;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public static readonly float Epsilon = float.Epsilon;
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static int Max(int a, int b) => a > b ? a : b;

        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int value) => Math.Abs(value);
        public static float Sign(float f) => f >= 0f ? 1f : -1f;
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Tan(float f) => (float)Math.Tan(f);
        public static float Asin(float f) => (float)Math.Asin(f);
        public static float Acos(float f) => (float)Math.Acos(f);
        public static float Atan(float f) => (float)Math.Atan(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Exp(float power) => (float)Math.Exp(power);
        public static float Log(float f) => (float)Math.Log(f);
        public static float Log(float f, float p) => (float)Math.Log(f, p);
        public static float Round(float f) => (float)Math.Round(f);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float LerpUnclamped(float a, float b, float t) => a + (b - a) * t;

        public static float MoveTowards(float current, float target, float maxDelta) => Math.Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
    }

    /// <summary>Seedable random numbers (System.Random with a fixed default seed, so runs repeat).</summary>
    public static class Random
    {
        internal const int DefaultSeed = 12345;
        /// <summary>
        /// The fixed seed makes every run draw the same sequence, whereas Unity seeds its generator
        /// differently on each run. value and the float Range come from NextDouble, which is always
        /// below 1, so they reach 1 or max only when the float conversion rounds up, whereas Unity
        /// documents both ends as inclusive.
        /// </summary>
        static System.Random s_random = new System.Random(DefaultSeed);
        public static void InitState(int seed) => s_random = new System.Random(seed);

        /// <summary>Between 0 and 1.</summary>
        public static float value => (float)s_random.NextDouble();

        /// <summary>Between min and max, both inclusive.</summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * (float)s_random.NextDouble();

        /// <summary>Between min (inclusive) and max (exclusive); min when they are equal.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            return minInclusive < maxExclusive ? s_random.Next(minInclusive, maxExclusive) : s_random.Next(maxExclusive + 1, minInclusive + 1);
        }
    }

    public struct Color : IEquatable<Color>
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color black => new Color(0f, 0f, 0f, 1f);
        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color green => new Color(0f, 1f, 0f, 1f);
        public static Color blue => new Color(0f, 0f, 1f, 1f);
        public static Color cyan => new Color(0f, 1f, 1f, 1f);
        public static Color clear => new Color(0f, 0f, 0f, 0f);

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public static Color operator +(Color a, Color b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
        public static Color operator -(Color a, Color b) => new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a);
        public static Color operator *(Color a, Color b) => new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a);
        public static Color operator *(Color a, float f) => new Color(a.r * f, a.g * f, a.b * f, a.a * f);
        public static Color operator *(float f, Color a) => a * f;
        public static Color operator /(Color a, float f) => new Color(a.r / f, a.g / f, a.b / f, a.a / f);

        public static bool operator ==(Color a, Color b)
        {
            float dr = a.r - b.r, dg = a.g - b.g, db = a.b - b.b, da = a.a - b.a;
            return dr * dr + dg * dg + db * db + da * da < 1e-10f;
        }

        public static bool operator !=(Color a, Color b) => !(a == b);
        public bool Equals(Color other) => r == other.r && g == other.g && b == other.b && a == other.a;
        public override bool Equals(object other) => other is Color c && Equals(c);
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
        public override string ToString()
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            return "RGBA(" + r.ToString("F3", inv) + ", " + g.ToString("F3", inv) + ", " + b.ToString("F3", inv) + ", " + a.ToString("F3", inv) + ")";
        }
    }

    public struct Rect
    {
        float m_x;
        float m_y;
        float m_width;
        float m_height;

        public Rect(float x, float y, float width, float height)
        {
            m_x = x;
            m_y = y;
            m_width = width;
            m_height = height;
        }

        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }
        public static Rect zero => new Rect(0f, 0f, 0f, 0f);
        public float x { get => m_x; set => m_x = value; }
        public float y { get => m_y; set => m_y = value; }
        public float width { get => m_width; set => m_width = value; }
        public float height { get => m_height; set => m_height = value; }

        public Vector2 position
        {
            get => new Vector2(m_x, m_y);
            set
            {
                m_x = value.x;
                m_y = value.y;
            }
        }

        public Vector2 size
        {
            get => new Vector2(m_width, m_height);
            set
            {
                m_width = value.x;
                m_height = value.y;
            }
        }

        public Vector2 center
        {
            get => new Vector2(m_x + m_width / 2f, m_y + m_height / 2f);
            set
            {
                m_x = value.x - m_width / 2f;
                m_y = value.y - m_height / 2f;
            }
        }

        public Vector2 min => new Vector2(xMin, yMin);
        public Vector2 max => new Vector2(xMax, yMax);

        public float xMin
        {
            get => Math.Min(m_x, m_x + m_width);
            set
            {
                float oldMax = xMax;
                m_x = value;
                m_width = oldMax - m_x;
            }
        }

        public float yMin
        {
            get => Math.Min(m_y, m_y + m_height);
            set
            {
                float oldMax = yMax;
                m_y = value;
                m_height = oldMax - m_y;
            }
        }

        public float xMax { get => Math.Max(m_x, m_x + m_width); set => m_width = value - m_x; }
        public float yMax { get => Math.Max(m_y, m_y + m_height); set => m_height = value - m_y; }
        public bool Contains(Vector2 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        public bool Contains(Vector3 point) => Contains(new Vector2(point.x, point.y));

        public override string ToString()
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            return "(x:" + m_x.ToString("F2", inv) + ", y:" + m_y.ToString("F2", inv) + ", width:" + m_width.ToString("F2", inv) + ", height:" + m_height.ToString("F2", inv) + ")";
        }
    }

    /// <summary>An axis-aligned box.</summary>
    public struct Bounds
    {
        Vector3 m_center;
        Vector3 m_extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_center = center;
            m_extents = size * 0.5f;
        }

        public Vector3 center { get => m_center; set => m_center = value; }
        public Vector3 size { get => m_extents * 2f; set => m_extents = value * 0.5f; }
        public Vector3 min { get => m_center - m_extents; set => SetMinMax(value, max); }
        public Vector3 max { get => m_center + m_extents; set => SetMinMax(min, value); }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            m_extents = (max - min) * 0.5f;
            m_center = min + m_extents;
        }

        public void Encapsulate(Vector3 point) => SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));

        public void Encapsulate(Bounds bounds)
        {
            Encapsulate(bounds.min);
            Encapsulate(bounds.max);
        }

        public bool Contains(Vector3 point)
        {
            Vector3 lo = min, hi = max;
            return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
        }

        public bool Intersects(Bounds bounds)
        {
            Vector3 lo = min, hi = max, olo = bounds.min, ohi = bounds.max;
            return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
        }

        public override string ToString() => "Center: " + m_center + ", Extents: " + m_extents;
    }

    /// <summary>A layer bit mask; layer names come from a fixed table, new names get the next free layer from 8.</summary>
    public struct LayerMask
    {
        static readonly Dictionary<int, string> s_names = new Dictionary<int, string>
        {
            { 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" }, { 5, "UI" }
        };

        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
        public static string LayerToName(int layer) => s_names.TryGetValue(layer, out string name) ? name : "";

        public static int NameToLayer(string layerName)
        {
            foreach (KeyValuePair<int, string> pair in s_names)
            {
                if (pair.Value == layerName) return pair.Key;
            }
            // A name missing from the table is registered at the lowest free layer from 8, and
            // that layer is returned; once layer 31 is passed, the result is -1. Unity's
            // NameToLayer never adds a name and returns -1 for any name not set up in the project,
            // so two different unknown names get different layers here and -1 in Unity.
            int layer = 8;
            while (s_names.ContainsKey(layer))
            {
                layer++;
            }
            if (layer > 31) return -1;
            s_names[layer] = layerName;
            return layer;
        }
    }
}
