// Stand-in for Unity (UnityEngine): time, preferences, random numbers, logging, the application and small attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public enum SendMessageOptions {
        RequireReceiver = 0, DontRequireReceiver = 1
    }

    public class HideInInspector : Attribute {
    }

    public class WaitForSeconds {
        /// <summary>
        /// The seconds are ignored; in Unity a coroutine yielding this resumes after that much
        /// scaled time.
        /// </summary>
        public WaitForSeconds(float seconds) {
        }
    }

    public static class Time {
        /// <summary>
        /// Fixed at 0.02 s; in Unity, deltaTime is how long the last frame took.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    // Kept in memory; a missing key reads "", 0 or 0.
    public static class PlayerPrefs {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : string.Empty;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Random {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        // The max is excluded.
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);

        // The max is included.
        public static float Range(float min, float max) => min + (max - min) * (float)(random.Next() / (double)(int.MaxValue - 1));
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }
}
