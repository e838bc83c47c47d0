// Stand-in for Unity's player services (UnityEngine.PlayerPrefs, SceneManagement, Application,
// Screen, Input and Debug). PlayerPrefs live in memory and Save writes them to PlayerPrefs.txt in
// the working folder; a scene load only clears the objects, since the host builds each scene itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, int>();
                    if (File.Exists(FileName))
                        foreach (var line in File.ReadAllLines(FileName).Select(l => l.Split('=')))
                            prefs[line[0]] = int.Parse(line[1]);
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void Save() => File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));
        internal static void Clear() => prefs = new Dictionary<string, int>();
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.LoadScene(name);
        /// <summary>
        /// Only writes the address to the log, where Unity's OpenURL opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        public static void Quit()
        {
            foreach (var b in Engine.Behaviours())
                Engine.Send(b, "OnApplicationQuit");
            Debug.Log("Application quit");
        }
    }

    // In Unity, Landscape is the old name of LandscapeLeft.
    public enum ScreenOrientation { LandscapeLeft = 3, Landscape = 3 }

    public static class Screen
    {
        /// <summary>
        /// A plain field in this stub, so setting it only stores the value, where in Unity setting
        /// Screen.orientation asks the device to rotate the screen.
        /// </summary>
        public static ScreenOrientation orientation;
    }

    public enum KeyCode { Escape = 27, C = 99 }

    public static class Input
    {
        // The host's side: what the player does. Axes and held keys and buttons stay until the host
        // changes them; keysUp and buttonsDown last one frame.
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        public static HashSet<string> buttonsDown = new HashSet<string>();
        public static HashSet<int> mouseButtons = new HashSet<int>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static bool GetMouseButton(int button) => mouseButtons.Contains(button);

        internal static void EndFrame()
        {
            keysUp.Clear();
            buttonsDown.Clear();
        }

        internal static void Clear()
        {
            axes.Clear();
            keys.Clear();
            mouseButtons.Clear();
            EndFrame();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// The context object is ignored here, where Unity uses it to link the warning to that
        /// object in the editor.
        /// </summary>
        public static void LogWarning(object message, Object context) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
    }
}
