using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part of running the game on the stand-in engine: starts the first scene's bootstrap,
/// runs frames, and delivers a device's input (taps, drags on the shot area, the back key) the way
/// Unity's input module does, through ExecuteEvents.
/// </summary>
public static class Device
{
    public static readonly List<UIBase> OpenPanels = new List<UIBase>();
    public static Action<UIBase> PanelOpened = panel => { };
    public static Action<string> PanelClosed = name => { };

    /// <summary>A new world with the bootstrap on a new object, as the first scene holds it.</summary>
    public static void Start()
    {
        Engine.Reset();
        OpenPanels.Clear();
        new GameObject("MusicStart").AddComponent<MusicStart>();
        Frames(1);
    }

    /// <summary>Runs frames, noting every panel that opens or closes.</summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.QuitRequested; i++)
        {
            Engine.Step();
            var now = new List<UIBase>();
            foreach (Transform tf in AllActive())
            {
                UIBase panel = tf.GetComponent<UIBase>();
                if (panel != null) now.Add(panel);
            }
            foreach (UIBase panel in OpenPanels.ToArray())
            {
                if (now.Contains(panel)) continue;
                OpenPanels.Remove(panel);
                PanelClosed(Name(panel.transform));
            }
            foreach (UIBase panel in now)
            {
                if (OpenPanels.Contains(panel)) continue;
                OpenPanels.Add(panel);
                PanelOpened(panel);
            }
        }
    }

    public static void Seconds(float seconds)
    {
        Frames((int)Math.Round(seconds * 60));
    }

    public static bool IsOpen(string panelName)
    {
        return OpenPanels.Exists(panel => Name(panel.transform) == panelName);
    }

    /// <summary>Taps the active object whose path ends with the given names (the first, or the nth of them).</summary>
    public static bool Tap(string path, int nth = 1)
    {
        Transform target = Find(path, nth);
        if (target == null) return false;
        var data = new PointerEventData(EventSystem.current);
        ExecuteEvents.ExecuteHierarchy(target.gameObject, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.ExecuteHierarchy(target.gameObject, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.ExecuteHierarchy(target.gameObject, data, ExecuteEvents.pointerClickHandler);
        Frames(1);
        return true;
    }

    /// <summary>Drags on the shot area from the bottom middle of the screen to (x, y) and releases.</summary>
    public static bool Drag(float x, float y)
    {
        Transform area = Find("ShotBallArea");
        if (area == null) return false;
        var data = new PointerEventData(EventSystem.current) { position = new Vector2(540, 400) };
        ExecuteEvents.ExecuteHierarchy(area.gameObject, data, ExecuteEvents.beginDragHandler);
        data.position = new Vector2(x, y);
        ExecuteEvents.ExecuteHierarchy(area.gameObject, data, ExecuteEvents.dragHandler);
        Frames(1);
        ExecuteEvents.ExecuteHierarchy(area.gameObject, data, ExecuteEvents.endDragHandler);
        Frames(1);
        return true;
    }

    public static void Back()
    {
        Engine.PressKey(KeyCode.Escape);
        Frames(1);
    }

    /// <summary>The texts a panel shows, and its buttons in brackets, one line each.</summary>
    public static List<string> Screen(UIBase panel)
    {
        var lines = new List<string>();
        foreach (Transform tf in Descendants(panel.transform))
        {
            Text text = tf.GetComponent<Text>();
            if (text != null && !string.IsNullOrEmpty(text.text)) lines.Add(Path(tf) + ": " + text.text);
            else if (tf.GetComponent<UIButton>() != null) lines.Add("[" + Path(tf) + "]");
        }
        return lines;
    }

    public static Transform Find(string path, int nth = 1)
    {
        foreach (Transform tf in AllActive())
        {
            if (("/" + Path(tf)).EndsWith("/" + path.Trim('/')) && --nth == 0) return tf;
        }
        return null;
    }

    static IEnumerable<Transform> AllActive()
    {
        foreach (GameObject root in new List<GameObject>(Engine.RootObjects))
        {
            if (!root.activeSelf) continue;
            yield return root.transform;
            foreach (Transform tf in Descendants(root.transform)) yield return tf;
        }
    }

    static IEnumerable<Transform> Descendants(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            yield return child;
            foreach (Transform tf in Descendants(child)) yield return tf;
        }
    }

    static string Name(Transform tf)
    {
        return tf.name.Replace("(Clone)", "");
    }

    static string Path(Transform tf)
    {
        return tf.parent == null ? Name(tf) : Path(tf.parent) + "/" + Name(tf);
    }
}
