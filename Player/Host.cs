// Stand-in for the Unity player's host loop: registers the scenes, runs frames, passes on commands, prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Boot()
    {
        // With invariant culture, numbers parse and print with a dot whatever the machine's
        // locale, which matches the explicit InvariantCulture parses in Execute.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Registration happens after Reset and before the first LoadScene. The launch page then
        // gets one Step before any command is read.
        Engine.Reset();
        Engine.RegisterScene("TheLaunchPage", MenuScenes.LaunchPage);
        Engine.RegisterScene("SampleScene", MenuScenes.Sample);
        Engine.RegisterScene("ClassMain", GameScenes.ClassMain);
        Engine.RegisterScene("TimingMain", GameScenes.TimingMain);
        Engine.RegisterScene("GameOver", GameScenes.GameOver);
        MenuScenes.RegisterAssets();
        MenuPanels.RegisterAssets();
        GameScenes.RegisterAssets();
        SceneManager.LoadScene("TheLaunchPage");
        Engine.Step();
    }

    public static bool Execute(string line)
    {
        // Splits into at most three parts, so the third keeps its inner spaces: "type fristNameOK
        // Big Snake" gives arg fristNameOK and rest "Big Snake".
        var p = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // A blank line runs no frame and only reports whether the engine is still running.
        if (p.Length == 0) return !Engine.Quit;
        string arg = p.Length > 1 ? p[1] : null, rest = p.Length > 2 ? p[2] : null;
        var o = Engine.Out;
        switch (p[0])
        {
            // quit returns at once, without the trailing Step.
            case "quit": return false;
            case "wait":
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var s)) { o.WriteLine("bad seconds: " + arg); break; }
                // A bad number prints a message and breaks, but like every other command it is
                // still followed by one Step.
                Engine.Run(s);
                break;
            case "click":
                var b = Find<Button>(arg);
                if (b == null) o.WriteLine("no button " + arg);
                else if (!b.Press()) o.WriteLine("button " + arg + " did not fire");
                break;
            case "type":
                var f = Find<InputField>(arg);
                if (f == null) o.WriteLine("no input " + arg);
                else f.text = rest ?? "";
                break;
            case "key":
                if (Enum.TryParse<KeyCode>(arg, out var k)) Input.PressKey(k); else o.WriteLine("no key " + arg);
                break;
            case "touch":
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var x)) { o.WriteLine("bad x: " + arg); break; }
                // x is taken in screen pixels and y is fixed at half the screen height, 960 on a
                // 1920-high screen. release keeps the last mouse position.
                Input.SetTouch(true, new Vector3(x, Screen.height / 2));
                break;
            case "release": Input.SetTouch(false, Input.mousePosition); break;
            case "focus":
                if (bool.TryParse(arg, out var fo)) Engine.SetFocus(fo); else o.WriteLine("focus true|false");
                break;
            case "send":
                // Matches an object by name through GameObject.Find. The method and its single
                // optional argument come from rest, and the argument keeps its spaces: "send
                // GameController Method a b" passes "a b".
                var go = arg == null ? null : GameObject.Find(arg);
                if (go == null) o.WriteLine("no object " + arg);
                else if (rest == null) o.WriteLine("send NAME METHOD [ARG]");
                else
                {
                    var m = rest.Split(' ', 2);
                    if (m.Length > 1) go.SendMessage(m[0], m[1]); else go.SendMessage(m[0]);
                }
                break;
            case "show": Show(); break;
            default: o.WriteLine("unknown command: " + p[0]); break;
        }
        // Apart from quit and a blank line, every command ends with one Step unless it made the
        // engine quit, so its effects are visible before the next line is read.
        if (!Engine.Quit) Engine.Step();
        return !Engine.Quit;
    }

    static IEnumerable<GameObject> All()
    {
        // Goes through loaded scenes in order, then each root depth first.
        for (int i = 0; i < SceneManager.sceneCount; i++)
            foreach (var r in SceneManager.GetSceneAt(i).GetRootGameObjects())
                foreach (var g in Walk(r.transform)) yield return g;
    }

    static IEnumerable<GameObject> Walk(Transform t)
    {
        // Stopping at an inactive object means nothing under a hidden panel is found by Find or
        // printed by Show.
        if (t == null || !t.gameObject.activeInHierarchy) yield break;
        yield return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
            foreach (var g in Walk(t.GetChild(i))) yield return g;
    }

    static T Find<T>(string name) where T : Component
    {
        foreach (var g in All())
            if (g.name == name && g.GetComponent<T>() is T c) return c;
        return null;
    }

    static void Show()
    {
        var o = Engine.Out;
        var names = new List<string>();
        for (int i = 0; i < SceneManager.sceneCount; i++) names.Add(SceneManager.GetSceneAt(i).name);
        o.WriteLine("scenes: " + string.Join(", ", names));
        AudioSource music = null;
        foreach (var g in All())
        {
            var t = g.GetComponent<Text>();
            var field = g.transform.parent == null ? null : g.transform.parent.GetComponent<InputField>();
            // A Text that is its parent InputField's textComponent is skipped, since the field's
            // own line prints that value.
            if (t != null && (field == null || field.textComponent != t)) o.WriteLine(g.name + ": " + t.text);
            if (g.GetComponent<TextMesh>() is TextMesh tm) o.WriteLine(g.name + ": " + tm.text);
            if (g.GetComponent<InputField>() is InputField f) o.WriteLine(g.name + ": " + f.text);
            if (g.GetComponent<Button>() is Button b) o.WriteLine("[" + g.name + "]" + (b.interactable ? "" : " (off)"));
            // The first object carrying AudioController (menu) or AudioClass (game) supplies the
            // music source.
            if (music == null && (g.GetComponent<AudioController>() != null || g.GetComponent<AudioClass>() != null)) music = g.GetComponent<AudioSource>();
        }
        // Only 1 prints off. An unset key reads as 0 and prints on.
        o.WriteLine("sound: " + (PlayerPrefs.GetInt("AudioCon") == 1 ? "off" : "on"));
        if (music != null) o.WriteLine("music: " + (music.isPlaying ? "playing" : "stopped"));
        var sm = GameObject.FindWithTag("SnakeManager");
        var parts = sm == null ? null : sm.GetComponent<SnakeMovement>()?.BodyParts;
        if (parts != null)
        {
            // An empty list or a null first part gives (0, 0). The format prints up to two
            // decimals, e.g. 1.5 and -0.25.
            var head = parts.Count > 0 && parts[0] != null ? parts[0].position : Vector3.zero;
            o.WriteLine(string.Format(CultureInfo.InvariantCulture, "snake: {0} parts, head at ({1:0.##}, {2:0.##})", parts.Count, head.x, head.y));
        }
    }
}
