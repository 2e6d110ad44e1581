// Stand-in for the Unity engine: input (the host sets it each frame), time, screen, prefs and other statics.
namespace UnityEngine;

public enum KeyCode { Escape }

public static class Input
{
    public static Vector3 mousePosition;
    public static float horizontal;
    public static bool jump, escape, mouseDown, mouseUp;
    /// <summary>
    /// An axis other than Horizontal reads 0 here, unlike Unity, which throws for an axis that is
    /// not set up.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? horizontal : 0;
    public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && jump;
    public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
    public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
}

public static class Time { public static float deltaTime, timeScale = 1; }
public static class Cursor { public static bool visible = true; }
public static class Screen { public static bool fullScreen = true; }
public static class QualitySettings { public static int vSyncCount = 1; }

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static event Action quitting;
    public static void Quit() => quitting?.Invoke();
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, object> prefs = new();
    public static bool HasKey(string key) => prefs.ContainsKey(key);
    public static float GetFloat(string key) => prefs.GetValueOrDefault(key) is float value ? value : 0;
    public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int value ? value : 0;
    public static void SetFloat(string key, float value) => prefs[key] = value;
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static void DeleteAll() => prefs.Clear();
}

public struct LayerMask
{
    // from TagManager.asset, copied beside the program
    public static int NameToLayer(string layerName)
    {
        var lines = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "TagManager.asset"));
        return lines.SkipWhile(l => l.Trim() != "layers:").Skip(1).Select(l => l.Trim().TrimStart('-').Trim()).ToList().IndexOf(layerName);
    }
}
