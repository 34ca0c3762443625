// Stand-in for the Unity engine's runtime services (the engine cannot run here): time, input fed
// by the host, the application, scene loading, contacts delivered by the host (no physics is
// simulated), Resources.Load of a ScriptableObject from JSON, and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static int frameCount { get; internal set; }
        public static float time { get { return frameCount * 0.02f; } }
        public static float deltaTime { get { return 0.02f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float unscaledDeltaTime { get { return 0.02f; } }
    }

    public enum KeyCode { Space, F, O, R }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool multiTouchEnabled;
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static int touchCount { get { return touches.Length; } }

        /// <summary>Host: GetKeyDown answers true for this key during the next frame.</summary>
        public static void Press(KeyCode key) { pressed.Add(key); }

        /// <summary>Host: the value GetAxis answers for this axis.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            pressed.Clear();
            down.Clear();
            axes.Clear();
            touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width = 1920;
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
        public static bool isMobilePlatform, isEditor;
        public static int loadedLevel { get { return Engine.loadedScene; } }
        public static string loadedLevelName { get { return Engine.SceneName; } }
        public static void LoadLevel(int index) { Engine.LoadScene(index); }

        /// <summary>Sends OnApplicationQuit to every live script.</summary>
        public static void Quit() { Engine.SendAll("OnApplicationQuit"); }

        /// <summary>There is no renderer: writes a blank 1x1 PNG as a placeholder.</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Resources
    {
        /// <summary>Reads a ScriptableObject's public fields from Resources/path.json beside the program.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            return JsonSerializer.Deserialize<T>(File.ReadAllText(file), new JsonSerializerOptions { IncludeFields = true });
        }
    }

    /// <summary>No simulation: the host delivers the contacts that physics would find.</summary>
    public static class Physics
    {
        public static void Collide(GameObject a, GameObject b, Vector3 point)
        {
            Collider colliderA = a.GetComponent<Collider>(), colliderB = b.GetComponent<Collider>();
            a.SendMessage("OnCollisionEnter", new Collision(colliderB, colliderA, point));
            b.SendMessage("OnCollisionEnter", new Collision(colliderA, colliderB, point));
        }

        public static void Trigger(GameObject a, GameObject b)
        {
            a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
            b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class CreateAssetMenu : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class HelpURLAttribute : Attribute
    {
        public HelpURLAttribute(string url) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
