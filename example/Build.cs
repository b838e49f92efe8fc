// Small helpers that build scene objects as the Unity editor would lay them out.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Build
{
    /// <summary>
    /// Passing false to SetParent keeps the default local position, rotation and scale under the
    /// parent. The tag is set only when one is given. The active state is applied last.
    /// </summary>
    public static GameObject Obj(string name, Transform parent, bool active = true, string tag = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    public static GameObject At(string name, Transform parent, float x, float y, float z, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// This makes a named child object under the parent and returns the component added to it.
    /// </summary>
    public static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new() =>
        Obj(name, parent, active).AddComponent<T>();

    public static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        var t = Add<Text>(name, parent, active);
        t.text = text;
        return t;
    }

    public static Image Img(string name, Transform parent, Sprite sprite = null, bool active = true)
    {
        var i = Add<Image>(name, parent, active);
        i.sprite = sprite;
        return i;
    }

    // A button with its image and a child label, wired as the scene wires its OnClick.
    public static Button Btn(string name, Transform parent, UnityAction onClick, string label = null, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.AddComponent<Image>();
        var b = go.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        // The label is a child named Label, and its text falls back to the button's own name.
        Label("Label", go.transform, label ?? name);
        return b;
    }

    public static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger = false)
    {
        var c = go.AddComponent<BoxCollider>();
        c.size = new Vector3(sx, sy, sz);
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>
    /// make is called in order, from index 0 to n - 1. An n of 0 gives an empty array, and a
    /// negative n throws.
    /// </summary>
    public static T[] Each<T>(int n, System.Func<int, T> make)
    {
        var a = new T[n];
        for (int i = 0; i < n; i++) a[i] = make(i);
        return a;
    }
}
