// Stand-in for the game engine (UnityEngine): values, time, dice, logging and the animator.
using System;
using System.Collections.Generic;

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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        /// <summary>
        /// Any index other than 0 or 1 gives z, while the engine throws IndexOutOfRangeException.
        /// </summary>
        public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        // Lands exactly on target once it is within maxDistanceDelta.
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta ? target : current + d / m * maxDistanceDelta;
        }
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color yellow { get { return new Color(1, 1, 0); } }
        public static Color cyan { get { return new Color(0, 1, 1); } }
        public static Color magenta { get { return new Color(1, 0, 1); } }
    }

    public static class Random
    {
        private static System.Random dados = new System.Random();

        /// <summary>
        /// The seed drives System.Random, so a seed yields other numbers than the engine's
        /// generator gives for the same seed.
        /// </summary>
        public static void InitState(int seed) { dados = new System.Random(seed); }

        public static int Range(int minInclusive, int maxExclusive) { return dados.Next(minInclusive, maxExclusive); }
    }

    public static class Mathf
    {
        public static int Min(int a, int b) { return a < b ? a : b; }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame counts as 0.02 seconds; the engine measures deltaTime per frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        /// <summary>
        /// Nothing is drawn here, while the engine shows the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class Application
    {
        public static void Quit() { Host.quit = true; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class Sprite : Object
    {
    }

    // Keeps its parameters so they can be read; a trigger stays set, as before a transition takes it.
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> valores = new Dictionary<string, bool>();

        public void SetTrigger(string name) { valores[name] = true; }

        public void SetBool(string name, bool value) { valores[name] = value; }

        public bool GetBool(string name) { return valores.TryGetValue(name, out bool valor) && valor; }
    }
}
