// Stand-in for the NGUI interface library: widgets that hold their values, click listeners,
// grids and tables, tweens over the engine's simulated time, and the localization table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class UIWidget : MonoBehaviour { }

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public Font trueTypeFont;
    public Material material;
    public FontStyle fontStyle;
    public int fontSize = 30;
}

public class UISprite : UIWidget { }

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIScrollBar : MonoBehaviour
{
    public float value;
}

/// <summary>Lays out its active children in order, one per cell, top to bottom.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100;

    /// <summary>
    /// This stub stacks active children in one column at cellHeight steps; NGUI's UIGrid also lays
    /// out rows by cellWidth, arrangement and maxPerLine, which this stub lacks.
    /// </summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(0, -cellHeight * i++, 0);
    }
}

/// <summary>Lays out its active children in order, left to right.</summary>
public class UITable : MonoBehaviour
{
    public float cellWidth = 50;

    /// <summary>
    /// Spaces children by a fixed cellWidth, unlike NGUI's UITable, which sizes each cell from its
    /// widgets' bounds and wraps rows by its column count.
    /// </summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(cellWidth * i++, 0, 0);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    /// <summary>A click reaches an object only when it is visible and its button, if any, is enabled.</summary>
    public static bool Click(GameObject go)
    {
        UIEventListener listener = go ? go.GetComponent<UIEventListener>() : null;
        UIButton button = go ? go.GetComponent<UIButton>() : null;
        if (listener == null || listener.onClick == null || !Engine.IsVisible(go) || (button != null && !button.isEnabled)) return false;
        listener.onClick(go);
        return true;
    }
}

/// <summary>Runs over simulated time from its start plus delay; when done, sends callWhenFinished to eventReceiver.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

    public Style style;
    public Method method;
    public float delay;
    public float duration;
    public GameObject eventReceiver;
    public string callWhenFinished;
    private bool started;
    private bool forward = true;
    private float startTime;

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
        comp.started = false;
        comp.forward = true;
        comp.duration = duration;
        comp.delay = 0;
        comp.style = Style.Once;
        comp.method = Method.Linear;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }

    /// <summary>Begin's end for a zero duration: the end value at once.</summary>
    protected T Finish<T>() where T : UITweener
    {
        if (duration <= 0)
        {
            Sample(1);
            enabled = false;
        }
        return (T)this;
    }

    /// <summary>
    /// Only the direction changes; after a finished run Update samples the other end at once, while
    /// NGUI's Play animates back from the current value.
    /// </summary>
    public void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
    }

    private void Update()
    {
        if (!started) { started = true; startTime = Time.time + delay; }
        if (Time.time < startTime) return;
        float factor = duration <= 0 ? 1 : Mathf.Clamp01((Time.time - startTime) / duration);
        Sample(forward ? factor : 1 - factor);
        if (factor < 1) return;
        // Loop and PingPong both restart from the same end, waiting out the delay again; NGUI's
        // PingPong instead runs back the other way.
        if (style != Style.Once) { started = false; return; }
        enabled = false;
        if (eventReceiver && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this);
    }

    protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
    /// <summary>
    /// The alpha lives only in this field, so Begin starts from the last tweened value (1 at
    /// first); NGUI's TweenAlpha reads and writes the alpha of the object's widget or panel.
    /// </summary>
    public float from = 1, to = 1, alpha = 1;

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.alpha;
        comp.to = alpha;
        return comp.Finish<TweenAlpha>();
    }

    protected override void Sample(float factor) { alpha = from + (to - from) * factor; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        return comp.Finish<TweenScale>();
    }

    protected override void Sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

/// <summary>Moves, scales and turns the object from one transform (or where it was) to another.</summary>
public class TweenTransform : UITweener
{
    public Transform from, to;
    private Vector3 startPosition, startScale;
    private Quaternion startRotation;

    public static TweenTransform Begin(GameObject go, float duration, Transform to) { return Begin(go, duration, null, to); }

    public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
    {
        TweenTransform comp = Begin<TweenTransform>(go, duration);
        comp.from = from;
        comp.to = to;
        comp.startPosition = go.transform.position;
        comp.startScale = go.transform.localScale;
        comp.startRotation = go.transform.rotation;
        return comp.Finish<TweenTransform>();
    }

    protected override void Sample(float factor)
    {
        if (to == null) return;
        transform.position = Vector3.Lerp(from != null ? from.position : startPosition, to.position, factor);
        transform.localScale = Vector3.Lerp(from != null ? from.localScale : startScale, to.localScale, factor);
        transform.rotation = Quaternion.Lerp(from != null ? from.rotation : startRotation, to.rotation, factor);
    }
}

public static class NGUITools
{
    /// <summary>Instantiates the prefab under the parent.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }

    /// <summary>Detaches at once, then destroys at the end of the frame.</summary>
    public static void Destroy(UnityEngine.Object obj)
    {
        var go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        UnityEngine.Object.Destroy(obj);
    }
}

/// <summary>
/// Reads the game's localization text, Resources/Localization.csv beside the game: a header
/// "KEY,language,...", then a key and one column per language.
/// </summary>
public static class Localization
{
    private static Dictionary<string, string[]> table;
    private static string[] languages;
    private static string current;

    static Localization()
    {
        Engine.Resetting += delegate { current = null; };
    }

    private static void Load()
    {
        if (table != null) return;
        table = new Dictionary<string, string[]>();
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources/Localization.csv");
        List<string[]> rows = ParseCsv(File.ReadAllText(path, Encoding.UTF8));
        languages = rows[0].Skip(1).ToArray();
        foreach (string[] row in rows.Skip(1))
            if (row.Length > 1) table[row[0]] = row.Skip(1).ToArray();
    }

    private static List<string[]> ParseCsv(string text)
    {
        var rows = new List<string[]>();
        var row = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { row.Add(field.ToString()); field.Length = 0; }
            else if (c == '\n')
            {
                row.Add(field.ToString().TrimEnd('\r')); field.Length = 0;
                rows.Add(row.ToArray()); row.Clear();
            }
            else field.Append(c);
        }
        if (field.Length > 0 || row.Count > 0) { row.Add(field.ToString()); rows.Add(row.ToArray()); }
        return rows;
    }

    /// <summary>The current language (the first column until set); setting it sends OnLocalize to every object.</summary>
    public static string language
    {
        get { Load(); return current ?? languages[0]; }
        set
        {
            Load();
            // Kept only in memory and cleared on Engine.Resetting; NGUI's Localization also saves
            // the choice in PlayerPrefs.
            current = value;
            foreach (GameObject root in Engine.AllObjects().Where(g => g.transform.parent == null).ToList())
                root.BroadcastMessage("OnLocalize");
        }
    }

    /// <summary>The key's text in the current language, or the key itself when missing.</summary>
    public static string Get(string key)
    {
        string[] values;
        int column = Array.IndexOf(languages ?? new string[0], language);
        if (table.TryGetValue(key, out values) && column >= 0 && column < values.Length && values[column].Length > 0)
            return values[column].Replace("\\n", "\n");
        return key;
    }
}
