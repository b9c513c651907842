// Stand-in for the Unity engine's value types and static services, not the engine: only the members
// that the scripts and the host example use.
using System;
using System.IO;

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
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public enum KeyCode
    {
        Return,
        KeypadEnter
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float value => (float)random.NextDouble();
    }

    public class AnimationCurve
    {
        float timeStart, valueStart, timeEnd, valueEnd;

        /// <summary>A straight line between two keys, held flat outside them.</summary>
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };

        public float Evaluate(float time)
        {
            if (timeEnd <= timeStart || time <= timeStart) return valueStart;
            if (time >= timeEnd) return valueEnd;
            return valueStart + (valueEnd - valueStart) * (time - timeStart) / (timeEnd - timeStart);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Time runs at one speed here, so real time is the engine's time.</summary>
    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float seconds) : base(seconds)
        {
        }
    }

    public static class Application
    {
        public static bool isEditor => false;
        public static string dataPath = Directory.GetCurrentDirectory();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built at the end of the frame, after the old one is destroyed.</summary>
        public static void LoadScene(string name) => Engine.nextScene = name;
    }
}
