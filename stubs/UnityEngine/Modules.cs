// Plain stand-in for the Unity engine's modules (UnityEngine), written from what the game calls: not Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Host.time;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount => Host.touches.Count;
        public static Touch GetTouch(int index) => Host.touches[index];
    }

    /// <summary>The host's touches are world points already.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, 0);
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Only CircleCollider2D components are tested, at their transform position and with their
        /// radius unscaled. Unity tests every 2D collider shape.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
            => Host.SceneObjects().Where(go => (layerMask & (1 << go.layer)) != 0).SelectMany(go => go.components.OfType<CircleCollider2D>())
                .FirstOrDefault(c => c.enabled && Vector2.Distance(c.transform.position, point) <= c.radius + radius);
    }

    public struct LayerMask
    {
        public static int GetMask(params string[] layerNames) => layerNames.Where(Host.layers.ContainsKey).Aggregate(0, (mask, name) => mask | 1 << Host.layers[name]);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("error: " + message);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Only stored: Frame never reads it, while Unity paces its frames by it.
        /// </summary>
        public static int targetFrameRate;
        /// <summary>Set by the host.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>The game's own folder for its files, one a user, as a phone gives an app.</summary>
        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PlayPowerNodos")).FullName;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.resources.TryGetValue(path, out Object resource) ? resource : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Strings go in without escaping, bools come out as True or False, and nested objects come
        /// out as their ToString, unlike in Unity's JSON.
        /// </summary>
        public static string ToJson(object obj) => "{" + string.Join(",", Host.SerializedFields(obj.GetType()).Select(f => "\"" + f.Name + "\":" + (f.GetValue(obj) is string s ? "\"" + s + "\"" : Convert.ToString(f.GetValue(obj), CultureInfo.InvariantCulture)))) + "}";
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    /// <summary>A named blank placeholder: there are no pixels here.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class TextAsset : Object { }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
    }

    public class Animator : Behaviour
    {
        /// <summary>The last state played.</summary>
        public string state;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => state = stateName;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class SerializeField : Attribute { }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height = 8) { }
    }

    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.Networking
{
    /// <summary>There is no network here: a request ends at once with a network error.</summary>
    public class UnityWebRequest
    {
        public bool isNetworkError { get; private set; }
        public string error { get; private set; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest();

        public AsyncOperation Send()
        {
            isNetworkError = true;
            error = "Cannot resolve destination host";
            return new AsyncOperation { isDone = true };
        }
    }
}
