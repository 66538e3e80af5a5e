// The host: does the engine's part and no more. It holds the scenes (built in code), runs the
// frame loop and turns typed commands into touches and key presses. Tests call the same functions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class GameHost
{
    /// <summary>Forgets everything, points the save folder at saveFolder and loads the scene (its
    /// scripts are awake; their Start runs in the first frame).</summary>
    public static void Start(string scene, string saveFolder)
    {
        Engine.Reset();
        Engine.SaveFolder = saveFolder;
        SceneRegistry.Register();
        Engine.LoadScene(scene);
    }
    /// <summary>Runs one command line; returns what it prints.</summary>
    public static string Run(string line)
    {
        string[] parts = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return string.Empty;
        string arg = parts.Length > 1 ? parts[1] : string.Empty;
        switch (parts[0])
        {
            case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); return string.Empty;
            case "show": return After(Show());
            case "where": return After(Where(arg));
            case "tap": return After(Tap(arg));
            case "press": return After(Pointer(arg, true, false, Vector2.zero));
            case "release": return After(Pointer(arg, false, false, Vector2.zero));
            case "drag":
                return After(Pointer(arg, false, true, new Vector2(float.Parse(parts[2], CultureInfo.InvariantCulture), float.Parse(parts[3], CultureInfo.InvariantCulture))));
            case "key": return After(Key(arg));
            default: return "unknown command: " + parts[0];
        }
    }

    static string After(string output) { Engine.Frame(); return output; }

    /// <summary>Runs the given seconds of game time, frame by frame; keys held by `key` go up at the end.</summary>
    public static void Wait(float seconds)
    {
        int frames = (int)Math.Round(seconds / Engine.FrameStep);
        for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
        Input.ReleaseAll();
    }

    public static string Show()
    {
        StringBuilder sb = new StringBuilder("scene: " + Engine.ActiveScene + "\n");
        foreach (GameObject go in Active())
        {
            foreach (Text t in go.GetComponents<Text>()) sb.Append(go.name).Append(": ").Append((t.text ?? string.Empty).Replace("\n", " / ")).Append('\n');
            foreach (Button b in go.GetComponents<Button>())
                sb.Append("[").Append(go.name).Append("]").Append(b.enabled ? "" : " disabled").Append(b.interactable ? "" : " not interactable").Append('\n');
            foreach (Animation a in go.GetComponents<Animation>())
                if (a.playingClip != null) sb.Append(go.name).Append(" plays ").Append(a.playingClip).Append('\n');
            foreach (Animator a in go.GetComponents<Animator>())
            {
                List<string> on = a.boolsOn.Concat(a.triggers).ToList();
                a.triggers.Clear(); // the next show lists only the triggers set after this one
                if (on.Count > 0) sb.Append(go.name).Append(" animator: ").Append(string.Join(", ", on)).Append('\n');
            }
        }
        return sb.ToString();
    }

    public static string Where(string name)
    {
        GameObject go = Find(name);
        if (go == null) return "no active object " + name;
        Transform t = go.transform;
        return name + " at " + t.position + " rotation " + t.eulerAngles;
    }

    public static string Tap(string name)
    {
        Button b = Find(name)?.GetComponent<Button>();
        if (b == null) return "no active button " + name;
        if (!b.enabled || !b.interactable) return "button " + name + " does not respond";
        b.onClick.Invoke();
        return string.Empty;
    }

    public static string Pointer(string name, bool down, bool drag, Vector2 position)
    {
        GameObject go = Find(name);
        if (go == null) return "no active object " + name;
        PointerEventData data = new PointerEventData(EventSystem.current) { position = drag ? position : (Vector2)go.transform.position };
        Input.mousePosition = data.position;
        if (drag) ExecuteEvents.Execute<IDragHandler>(go, h => h.OnDrag(data));
        else if (down) { Input.PressKey(KeyCode.Mouse0); ExecuteEvents.Execute<IPointerDownHandler>(go, h => h.OnPointerDown(data)); }
        else { Input.ReleaseKey(KeyCode.Mouse0); ExecuteEvents.Execute<IPointerUpHandler>(go, h => h.OnPointerUp(data)); }
        return string.Empty;
    }

    public static string Key(string key)
    {
        if (!Enum.TryParse(key, true, out KeyCode code)) return "unknown key " + key;
        Input.PressKey(code);
        return string.Empty;
    }

    /// <summary>The active object by name, or by a path of names from an active object; NAME#N is the
    /// N-th active object so named (rows copied into a list share their names).</summary>
    static GameObject Find(string name)
    {
        int hash = name.LastIndexOf('#');
        if (hash < 0) return GameObject.Find(name);
        string n = name.Substring(0, hash);
        return Engine.SceneObjects().Where(go => go.name == n && go.activeInHierarchy).ElementAtOrDefault(int.Parse(name.Substring(hash + 1)) - 1);
    }

    static IEnumerable<GameObject> Active()
    {
        List<GameObject> roots = new List<GameObject>();
        foreach (Transform t in AllRoots()) roots.AddRange(t.gameObject.GetComponentsInChildren<Transform>().Select(c => c.gameObject));
        return roots;
    }

    static IEnumerable<Transform> AllRoots()
    {
        foreach (GameObject go in Engine.SceneObjects())
            if (go.transform.parent == null && go.activeInHierarchy) yield return go.transform;
    }
}
