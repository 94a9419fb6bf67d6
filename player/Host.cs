// Host example: reads the player's typed commands and passes them to the engine stand-in as input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    /// <summary>Runs one command line; false when it is not understood.</summary>
    public static bool Execute(string line)
    {
        // Splits into at most three words, so the text after "type" keeps its spaces, and runs of
        // spaces give no empty words. For example, "type Form/Name hello world" gives "type",
        // "Form/Name" and "hello world".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // A blank or all-space line counts as understood and does nothing.
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "wait":
                // The invariant culture makes "0.5" read the same on any locale; a missing or
                // malformed number throws.
                Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                return true;
            case "click":
                Selectable widget = Target(words[1])?.GetComponent<Selectable>();
                // Click is only tried when a Selectable was found, and the frame step still runs
                // after a failure.
                if (widget == null || !widget.Click()) Console.WriteLine("cannot click " + words[1]);
                Engine.Step();
                return true;
            case "type":
                InputField field = Target(words[1])?.GetComponent<InputField>();
                if (field == null) Console.WriteLine("no input field " + words[1]);
                else field.Type(words.Length > 2 ? words[2] : "");
                Engine.Step();
                return true;
            case "key":
                // Key names match KeyCode members ignoring case, so "space" works; an unknown name
                // throws.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                Engine.Step();
                return true;
            case "mouse":
                GameObject cell = Target(words[2]);
                // "down" presses and "up" releases button 0 before the message goes out; "over"
                // leaves the button state as it is.
                if (words[1] != "over") Input.SetMouseButton(0, words[1] == "down");
                // The word becomes the handler name, e.g. "down" gives "OnMouseDown", which
                // DragTile answers; a missing target still gets the button change.
                cell?.SendMessage("OnMouse" + char.ToUpper(words[1][0]) + words[1].Substring(1));
                Engine.Step();
                return true;
            case "pointer":
                Pointer(Target(words[2]), words[1]);
                Engine.Step();
                return true;
            case "pause":
            case "resume":
                // Both words send OnApplicationPause: true for pause, false for resume.
                Engine.SendToAll("OnApplicationPause", words[0] == "pause");
                Engine.Step();
                return true;
            case "tree":
                foreach (GameObject go in Engine.Objects.Where(g => g.transform.parent == null)) Print(go.transform);
                return true;
        }
        // Program reports a false result as an unknown command.
        return false;
    }

    static GameObject Target(string path)
    {
        GameObject go = Engine.Find(path);
        if (go == null) Console.WriteLine("not found: " + path);
        return go;
    }

    static void Pointer(GameObject go, string kind)
    {
        if (go == null) return;
        // Each call builds fresh event data; only a matching kind reaches its handler, and any
        // other kind does nothing.
        var data = new PointerEventData();
        if (kind == "down") go.GetComponent<IPointerDownHandler>()?.OnPointerDown(data);
        if (kind == "up") go.GetComponent<IPointerUpHandler>()?.OnPointerUp(data);
        if (kind == "enter") go.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(data);
        if (kind == "exit") go.GetComponent<IPointerExitHandler>()?.OnPointerExit(data);
    }

    static void Print(Transform t)
    {
        // An inactive object is skipped together with its whole subtree.
        if (!t.gameObject.activeInHierarchy) return;
        Console.WriteLine(Describe(t.gameObject));
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i));
    }

    static string Describe(GameObject go)
    {
        string line = Engine.PathOf(go);
        Text text = go.GetComponent<Text>();
        if (text != null) line += " \"" + text.text + "\"";
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.sprite != null) line += " {" + sprite.sprite.name + "}";
        // InputField and Toggle are tested before the plain Selectable case, so each object gets
        // one bracketed tag at most.
        Selectable widget = go.GetComponent<Selectable>();
        if (widget is InputField input) line += " [input \"" + input.text + "\"]";
        else if (widget is Toggle toggle) line += toggle.isOn ? " [on]" : " [off]";
        else if (widget != null) line += widget.interactable && widget.enabled ? " [button]" : " [button, off]";
        return line;
    }
}
