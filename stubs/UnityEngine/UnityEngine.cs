// Stand-in for the Unity engine, a host that can't be had here: only the members that the game
// scripts call. It runs their message methods frame by frame and records what they draw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine;

public class Object
{
    public string name;
    bool destroyed;

    public static implicit operator bool(Object o) => o != null && !o.destroyed;
    public override string ToString() => name;

    public static void Destroy(Object o)
    {
        o.destroyed = true;
        GameObject.live.Remove(o as GameObject);
    }
}

public enum HideFlags { HideAndDontSave }

public class GameObject : Object
{
    internal static readonly List<GameObject> live = new();
    internal readonly List<Component> components = new();
    public HideFlags hideFlags;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        live.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new() { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;
}

public class Component : Object
{
    public GameObject gameObject;

    // Calls a message method such as Start by name, as the engine does.
    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class MonoBehaviour : Component
{
    readonly List<IEnumerator> coroutines = new();
    bool started;

    // Runs to the first yield now, and on in later frames.
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
            coroutines.Add(routine);
    }

    // One frame of the active GameObjects: Start once, Update, coroutines (one waiting on a WWW
    // resumes once its reply is in), OnGUI.
    public static void RunFrame()
    {
        List<MonoBehaviour> behaviours = GameObject.live.Where(g => g.activeSelf)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
        {
            b.started = true;
            b.Send("Start");
        }
        behaviours.ForEach(b => b.Send("Update"));
        foreach (MonoBehaviour b in behaviours)
            foreach (IEnumerator routine in b.coroutines.ToList())
                if (!(routine.Current is WWW www && !www.isDone) && !routine.MoveNext())
                    b.coroutines.Remove(routine);
        GUILayout.text = "";
        behaviours.ForEach(b => b.Send("OnGUI"));
    }
}

public class RequireComponent : Attribute
{
    public RequireComponent(Type type) { }
}

public class Camera : Component
{
    public bool enabled = true;
    public RenderTexture targetTexture;

    // Hands the camera's frame (nothing is drawn in it) and its target to OnRenderImage.
    public void Render()
    {
        RenderTexture frame = new() { name = gameObject.name + " frame" };
        foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>())
            b.Send("OnRenderImage", frame, targetTexture);
    }
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, object> values = new();

    public static bool HasKey(string key) => values.ContainsKey(key);
    public static int GetInt(string key) => (int)values.GetValueOrDefault(key, 0);
    public static void SetInt(string key, int value) => values[key] = value;
    public static string GetString(string key) => (string)values.GetValueOrDefault(key, "");
    public static void SetString(string key, string value) => values[key] = value;
    public static void DeleteAll() => values.Clear();
}

public class WWW
{
    static readonly HttpClient client = new HttpClient();
    readonly Task<string> reply;

    public WWW(string url) { reply = client.GetStringAsync(url); }

    public bool isDone => reply.IsCompleted;
    public string text => reply.IsCompletedSuccessfully ? reply.Result : "";
    public string error => reply.Exception?.InnerException.Message;

    public static string EscapeURL(string s) => Uri.EscapeDataString(s);
}

public struct Color
{
    public float r, g, b, a;
    public static Color yellow => new() { r = 1, g = 1, a = 1 };
}

public class GUIStyleState
{
    public Color textColor;
}

public class GUIStyle
{
    public int fontSize;
    public GUIStyleState normal = new();
}

public struct Rect
{
    public Rect(float x, float y, float width, float height) { }
}

public static class Screen
{
    public static int width = 1120, height = 630;
}

// Draws nothing: text holds the last OnGUI pass's labels, a line each, a horizontal group on one.
public static class GUILayout
{
    public static string text = "";
    static string separator = "\n";

    public static void BeginArea(Rect area) { }
    public static void EndArea() { }
    public static void BeginVertical() { }
    public static void EndVertical() { }
    public static void BeginHorizontal() => separator = " ";
    public static void EndHorizontal() { text = text.TrimEnd(' ') + "\n"; separator = "\n"; }
    public static void Label(string label, GUIStyle style) => text += label + separator;
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => default;
}

public class Texture : Object { }

// What reached it: a Texture copied into it, or a Quad drawn on it.
public class RenderTexture : Texture
{
    public static RenderTexture active;
    public readonly List<object> received = new();
}

public class Material : Object
{
    internal readonly Dictionary<string, Texture> textures = new();

    public void SetTexture(string name, Texture texture) => textures[name] = texture;
    public void SetPass(int pass) => GL.material = this;
}

public static class Graphics
{
    public static void Blit(Texture source, RenderTexture dest) => dest.received.Add(source);
}

public record Quad(Texture texture, string corners);

// Records each quad drawn on RenderTexture.active, with the material's _MainTex.
public static class GL
{
    public const int QUADS = 4;
    internal static Material material;
    static List<string> corners;
    static string texCoord;

    public static void PushMatrix() { }
    public static void PopMatrix() { }
    public static void LoadOrtho() { }
    public static void Begin(int mode) => corners = new();
    public static void TexCoord2(float x, float y) => texCoord = FormattableString.Invariant($"({x:0.##}, {y:0.##})");
    public static void Vertex3(float x, float y, float z) => corners.Add(FormattableString.Invariant($"{texCoord} at ({x:0.##}, {y:0.##}, {z:0.##})"));

    public static void End()
    {
        material.textures.TryGetValue("_MainTex", out Texture mainTex);
        for (int i = 0; i + 4 <= corners.Count; i += 4)
            RenderTexture.active?.received.Add(new Quad(mainTex, string.Join(", ", corners.GetRange(i, 4))));
    }
}
