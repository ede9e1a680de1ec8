// Unity の代わり (スタンドイン): ベクトル、回転、時間、入力、ログ。計算は System.Numerics に任せる
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z)
        {
        }

        internal N.Vector3 n => new N.Vector3(x, y, z);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => n.Length();
        /// <summary>
        /// A zero vector gives NaN components here, while Unity returns the zero vector.
        /// </summary>
        public Vector3 normalized => new Vector3(N.Vector3.Normalize(n));

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.n + b.n);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.n - b.n);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.n * d);
    }

    // 左手系・Y が上。Euler は Unity と同じく Z, X, Y の順に回す
    public struct Quaternion
    {
        internal const float Rad2Deg = 180 / System.MathF.PI;
        internal N.Quaternion q;

        public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y / Rad2Deg, x / Rad2Deg, z / Rad2Deg) };
        }

        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return new Quaternion { q = N.Quaternion.CreateFromAxisAngle(axis.normalized.n, angle / Rad2Deg) };
        }

        internal static Quaternion Inverse(Quaternion r)
        {
            return new Quaternion { q = N.Quaternion.Inverse(r.q) };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
        public static Vector3 operator *(Quaternion r, Vector3 v) => new Vector3(N.Vector3.Transform(v.n, r.q));
    }

    public struct Color
    {
        public float r, g, b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public static Color red => new Color(1, 0, 0);
        public static Color blue => new Color(0, 0, 1);
    }

    // GameObject.layer ごとに 1 ビット
    public struct LayerMask
    {
        public int value;
    }

    public static class Time
    {
        /// <summary>
        /// Always a fixed 0.02 seconds in this stub; Unity gives the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    // マウスの値はホストがフレームごとに入れる
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool[] mouseButtons = new bool[3];
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool[] before = new bool[3];

        public static bool GetMouseButton(int button)
        {
            return mouseButtons[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseButtons[button] && !before[button];
        }

        public static float GetAxis(string axisName)
        {
            // An unknown axis name gives 0 here, while Unity throws an ArgumentException for an
            // axis that is not set up.
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }
    }

    // ログは標準エラーへ。描画はしない
    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.Error.WriteLine(message);
        }

        /// <summary>
        /// Empty in this stub, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }
}
