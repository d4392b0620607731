// Plain stand-in of the Unity engine that lets the scripts of src/ run here; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

        /// <summary>
        /// Moves current toward target by at most maxDistanceDelta, never past it.
        /// </summary>
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            var distancia = Distance(current, target);
            if (distancia <= maxDistanceDelta || distancia == 0)
                return target;
            return new Vector2(current.x + (target.x - current.x) / distancia * maxDistanceDelta, current.y + (target.y - current.y) / distancia * maxDistanceDelta);
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// This Quaternion has no components, so identity is an empty value; in Unity it is the
        /// rotation with w equal to 1.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => MathF.Abs(f);

        /// <summary>
        /// Eases from one value to the other; t is clamped to 0..1.
        /// </summary>
        public static float SmoothStep(float from, float to, float t)
        {
            t = Math.Clamp(t, 0, 1);
            t = -2 * t * t * t + 3 * t * t;
            return to * t + from * (1 - t);
        }
    }

    public static class Random
    {
        static readonly System.Random gerador = new System.Random();

        /// <summary>
        /// The maximum is excluded.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => gerador.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>
        /// LogError writes to the console just as Log does, unlike Unity, which records it in its
        /// log as an error.
        /// </summary>
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float time => (float)Host.Tempo;

        public static float deltaTime => Host.Passo;
    }

    public enum KeyCode
    {
        A, B, D, J, K, P, S, W, Space, UpArrow, DownArrow, RightArrow, LeftArrow
    }

    /// <summary>
    /// Reads the keys that Host.Frame holds for the frame.
    /// </summary>
    public static class Input
    {
        internal static HashSet<KeyCode> teclas = new HashSet<KeyCode>(), anteriores = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => teclas.Contains(key);

        public static bool GetKeyDown(KeyCode key) => teclas.Contains(key) && !anteriores.Contains(key);
    }

    public class WaitForSeconds
    {
        internal readonly float segundos;

        public WaitForSeconds(float seconds)
        {
            segundos = seconds;
        }
    }
}
