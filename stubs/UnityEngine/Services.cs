// Stand-in for Unity's services: Time, Input, PlayerPrefs (a file in the data folder),
// Application, Screen, QualitySettings, Debug, scenes and the yield instructions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Stubs;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale = 1f;
        internal static void Reset() { time = deltaTime = unscaledDeltaTime = 0; timeScale = 1; }
        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode { Escape, LeftShift, UpArrow, DownArrow, LeftArrow, RightArrow }

    // Keys that the host holds and releases.
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static void Press(KeyCode key) => held.Add(key);
        public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
        internal static void EndFrame() => up.Clear();
        internal static void Reset() { held.Clear(); up.Clear(); }
    }

    // Kept in PlayerPrefs.json in the data folder, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
        static string FilePath => Path.Combine(Engine.DataPath, "PlayerPrefs.json");

        internal static void Load() =>
            values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();

        public static void Save()
        {
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        /// <summary>
        /// Unity writes its prefs to disk only on Save or on quit.
        /// </summary>
        static void Set(string key, object value) { values[key] = JsonSerializer.SerializeToElement(value); Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
    }

    public static class Application
    {
        public static string identifier => Engine.Identifier;
        public static bool isEditor => false;
        /// <summary>
        /// OpenURL only prints the address, and Quit prints a line and sets the engine's flag; in
        /// Unity the first opens the address and the second closes the player.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
        public static void Quit() { Console.WriteLine("Application.Quit"); Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Does nothing here; Unity switches to the quality level at that index.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AsyncOperation { }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name => Engine.SceneName(buildIndex);
    }

    // Scenes load at the end of the frame; objects kept with DontDestroyOnLoad stay.
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
    }
}
