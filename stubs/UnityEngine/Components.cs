// Stand-in for the Unity engine: physics, sound, particles, rendering, input, time, saved values
// and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;

        // Unity's default force mode over one 0.02 s physics step, for a mass of 1.
        public void AddForce(Vector3 force) => velocity += force * 0.02f;

        /// <summary>
        /// Moves the object at once, while Unity's MovePosition takes effect on the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;

        internal void Move(float deltaTime)
        {
            if (useGravity)
            {
                velocity += new Vector3(0, -9.81f, 0) * deltaTime;
            }
            transform.position += velocity * deltaTime;
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public readonly GameObject gameObject;

        internal Collision(GameObject other)
        {
            gameObject = other;
        }

        public Transform transform => gameObject.transform;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public bool mute;
        internal AudioClip lastPlayed;

        /// <summary>
        /// Only records the clip, even when muted, and nothing is heard, while Unity plays it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => lastPlayed = clip;
    }

    public class ParticleSystem : Component
    {
        internal bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;

        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Sprite : Object
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches { get; internal set; } = new Touch[0];

        public static int touchCount => touches.Length;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        /// <summary>
        /// Never returns maxInclusive itself, since NextDouble stays below 1, while Unity's float
        /// Range can.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    // Saved values live in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static string GetString(string key, string defaultValue = "") =>
            values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetString(string key, string value) => values[key] = value;

        public static void SetFloat(string key, float value) => values[key] = value;

        public static void DeleteKey(string key) => values.Remove(key);

        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output rather than to Unity's console.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }

        public static void Quit() => Engine.Quit = true;
    }

    public static class GUILayout
    {
        public static bool Button(string text) => Engine.GuiButton(text);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public static bool operator ==(Scene a, Scene b) => a.name == b.name;

        public static bool operator !=(Scene a, Scene b) => a.name != b.name;

        public override bool Equals(object other) => other is Scene s && s == this;

        public override int GetHashCode() => (name ?? "").GetHashCode();
    }

    public static class SceneManager
    {
        // The load takes effect after the current frame.
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine.Scene };

        public static Scene GetSceneByName(string name) => name == Engine.Scene ? GetActiveScene() : new Scene();
    }
}
