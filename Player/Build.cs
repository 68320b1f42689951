// Stand-in for the Unity editor's scene authoring: small builders for the objects that scenes and prefabs are made of.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    /// <summary>
    /// Parents with worldPositionStays false, so the child keeps its local position, rotation and
    /// scale instead of being moved to hold its world pose. A null tag leaves the tag Build.Obj
    /// would otherwise set untouched.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (tag != null) go.tag = tag;
        return go;
    }

    public static GameObject Ui(string name, Transform parent)
    {
        // Adding RectTransform at creation gives every UI object a rect transform, and the Text,
        // Image, Button and Input builders all start here.
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        var t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent)
    {
        var i = Ui(name, parent).AddComponent<Image>();
        // Each image gets its own sprite named after the object, so sprites are told apart only by
        // name.
        i.sprite = Sprite(name);
        return i;
    }

    public static Button Button(string name, Transform parent, string label = null)
    {
        var img = Image(name, parent);
        var b = img.gameObject.AddComponent<Button>();
        b.image = img;
        // The label is a child named "Text"; without a label the button has no text child at all.
        if (label != null) Text("Text", img.transform, label);
        return b;
    }

    public static InputField Input(string name, Transform parent)
    {
        var img = Image(name, parent);
        var f = img.gameObject.AddComponent<InputField>();
        // The field's display is a child Text named "Text"; Host.Show uses this link to skip that
        // child and print the field's own text instead.
        f.textComponent = Text("Text", img.transform);
        return f;
    }

    public static TextMesh TextMesh(string name, Transform parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<TextMesh>();
        t.text = text;
        return t;
    }

    public static Sprite Sprite(string name) => UnityEngine.Sprite.Create(name);

    public static Sprite[] Sprites(string prefix, int count)
    {
        var a = new Sprite[count];
        // Names run from prefix0 to prefix(count-1): Sprites("Audio", 2) gives Audio0 and Audio1,
        // and a count of zero gives an empty array.
        for (int i = 0; i < count; i++) a[i] = Sprite(prefix + i);
        return a;
    }

    public static AudioClip[] Clips(string prefix, int count)
    {
        var a = new AudioClip[count];
        for (int i = 0; i < count; i++) a[i] = AudioClip.Create(prefix + i);
        return a;
    }

    /// <summary>
    /// Hands the builder delegate itself, not a built object, to Engine.Asset and returns whatever
    /// that gives back.
    /// </summary>
    public static T Prefab<T>(Func<T> build) where T : UnityEngine.Object => Engine.Asset(build);
}
