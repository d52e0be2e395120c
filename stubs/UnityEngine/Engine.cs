// Stand-in for the rest of the Unity engine that the game scripts call: saved prefs, resources,
// the back key, quitting, the console, the clock, colours and the script attributes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

/// <summary>
/// Ints kept as key=value lines in PlayerPrefs.txt in the current folder, so progress stays
/// between runs.
/// </summary>
public static class PlayerPrefs
{
    const string FileName = "PlayerPrefs.txt";
    static readonly Dictionary<string, int> prefs = File.Exists(FileName)
        ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
        : new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue = 0)
    {
        return prefs.GetValueOrDefault(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        prefs[key] = value;
        Save();
    }

    public static void DeleteAll()
    {
        prefs.Clear();
        Save();
    }

    static void Save()
    {
        File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
    }
}

public static class Resources
{
    /// <summary>
    /// Reads Resources/path.json beside the program into a new T, filling its public and
    /// [SerializeField] fields; null when there is no such file.
    /// </summary>
    public static T Load<T>(string path) where T : Object
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
        if (!File.Exists(file))
        {
            return null;
        }
        T asset = Activator.CreateInstance<T>();
        JsonElement json = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
        JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            JsonElement value;
            if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && json.TryGetProperty(field.Name, out value))
            {
                field.SetValue(asset, value.Deserialize(field.FieldType, options));
            }
        }
        asset.name = path;
        return asset;
    }
}

public enum KeyCode
{
    None = 0,
    Escape = 27
}

public static class Input
{
    /// <summary>
    /// The key that the host pressed for this frame.
    /// </summary>
    public static KeyCode pressedKey;

    public static bool GetKeyDown(KeyCode key)
    {
        return key == pressedKey;
    }
}

public static class Application
{
    public static event Action quitting;

    public static void Quit()
    {
        quitting?.Invoke();
    }
}

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }

    public static void LogFormat(string format, params object[] args)
    {
        Console.WriteLine(format, args);
    }
}

public static class Time
{
    public static float realtimeSinceStartup
    {
        get { return (float)(DateTime.Now - Process.GetCurrentProcess().StartTime).TotalSeconds; }
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        a = 1;
    }

    public override string ToString()
    {
        return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }
}

public class SerializeField : Attribute
{
}

public class RuntimeInitializeOnLoadMethodAttribute : Attribute
{
}
