// The console host: plays the Unity player's part (the start scene, the frame loop, taps, keys, the screen).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Assets.Main.src.app;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Wait turns seconds into a count of steps of this length.
    /// </summary>
    const float FrameTime = 1f / 30f;
    /// <summary>
    /// Set by the quit command or through Engine.Quit. It ends both the read loop in Main and any
    /// Wait still stepping frames.
    /// </summary>
    static bool s_Quit;

    public static int Main(string[] args)
    {
        string data = Path.Combine(Directory.GetCurrentDirectory(), "data"), script = null;
        // A later bare argument replaces an earlier script path.
        for (int i = 0; i < args.Length; i++)
        {
            // --seed seeds UnityEngine.Random before the scene is built, so its draws start from
            // that seed.
            if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[++i]));
            else if (args[i] == "--editor") Engine.IsEditor = true; // the editor's play mode
            else script = args[i];
        }
        // The folder is created first, so a data path that does not exist yet still works.
        Directory.CreateDirectory(data);
        Engine.DataPath = Path.GetFullPath(data);
        // Any call to Engine.Quit only sets s_Quit, which the read loop below checks before each
        // line.
        Engine.Quit = () => s_Quit = true;
        // The start scene is built before any command is read, so the first command can already
        // find its objects.
        Engine.Run(BuildStartScene);
        TextReader input = script == null ? Console.In : new StreamReader(script);
        string line;
        // Reading stops at end of input, or as soon as s_Quit is set; any lines left are never
        // read.
        while (!s_Quit && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without being echoed.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            // An exception from a command is printed after "! " and the loop goes on, so one
            // failing line does not end the script.
            try { Engine.Run(() => Run(Split(line))); }
            catch (Exception e) { Console.WriteLine("! " + e.Message); }
        }
        // Runs only when s_Quit is still false. After the quit command, OnApplicationQuit was
        // already broadcast and is not sent twice.
        if (!s_Quit) Engine.Broadcast("OnApplicationQuit");
        return 0;
    }

    // What the start scene file holds: the main canvas with its scaler and camera, and the bootstrap wired to it.
    static void BuildStartScene()
    {
        var camera = new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>();
        camera.tag = "MainCamera";
        camera.orthographic = true;
        var canvasMain = new GameObject("CanvasMain", typeof(RectTransform), typeof(Canvas));
        var canvas = canvasMain.GetComponent<Canvas>();
        var scaler = canvasMain.AddComponent<CanvasScalerCustom>();
        scaler._Canvas = canvas;
        scaler._Camera = camera;
        new GameObject("EventSystem", typeof(EventSystem));
        new GameObject("LevelEngineBoss", typeof(Assets.Main.src.game.components.simulator.LevelEngineBoss));
        // Instantiate appends "(Clone)" to the name, so the name is reset so that paths can use
        // AdsController.
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/AdsController")).name = "AdsController"; // the ads scene object, with its ad canvas
        var bootstrap = new GameObject("MainContextBootstrap").AddComponent<MainContextBootstrap>();
        bootstrap.CanvasMain = canvasMain;
    }

    /// <summary>
    /// Splits on spaces, with double quotes grouping words and then dropped; runs of spaces give no
    /// empty parts. Example: click "A B/C" gives [click, A B/C]. A quoted empty string "" adds no
    /// part at all, and an unclosed quote keeps the rest of the line in one part.
    /// </summary>
    static List<string> Split(string line)
    {
        var parts = new List<string>();
        var sb = new StringBuilder();
        bool quoted = false;
        foreach (char c in line)
        {
            if (c == '"') quoted = !quoted;
            else if (c == ' ' && !quoted) { if (sb.Length > 0) parts.Add(sb.ToString()); sb.Clear(); }
            else sb.Append(c);
        }
        if (sb.Length > 0) parts.Add(sb.ToString());
        return parts;
    }

    static void Wait(float seconds)
    {
        // Steps are rounded and never fewer than one. 0.5 s gives 15 steps; 0.01 s rounds to 0,
        // which is raised to 1.
        for (int i = 0, n = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime)); i < n && !s_Quit; i++)
            Engine.Step(FrameTime);
    }

    static GameObject Find(string path)
    {
        // A missing object throws "no object", so a bad path fails the command at once.
        var go = path.Contains('#') ? FindNth(path) : Engine.Find(path);
        if (go == null) throw new Exception("no object " + path);
        return go;
    }

    // "A/Name#N/C": the N-th child named Name under A (siblings may share a name, as list items do).
    static GameObject FindNth(string path)
    {
        // For "Canvas/List/Item#2/Label": cut is the slash before Item, and end is the slash after
        // 2. The parent is Canvas/List, the name Item, N is 2, and Label is looked up under that
        // child. Only the first # is read as an index; a # after it reaches Transform.Find as part
        // of a plain path.
        int mark = path.IndexOf('#'), cut = path.LastIndexOf('/', mark), end = path.IndexOf('/', mark);
        var parent = Find(path.Substring(0, cut));
        string name = path.Substring(cut + 1, mark - cut - 1);
        int n = int.Parse(end < 0 ? path.Substring(mark + 1) : path.Substring(mark + 1, end - mark - 1));
        // N counts from 1. ElementAtOrDefault gives null when there are fewer than N such
        // children, or when N is 0 or less.
        var child = parent.transform.Cast<Transform>().Where(t => t.name == name).ElementAtOrDefault(n - 1);
        // Without a part after #N the child itself is returned. A null result becomes an exception
        // in Find.
        if (child == null || end < 0) return child == null ? null : child.gameObject;
        var rest = child.Find(path.Substring(end + 1));
        return rest == null ? null : rest.gameObject;
    }

    static void Run(List<string> cmd)
    {
        // Most commands end with at least one Engine.Step so their effects show before the next
        // line. show, quit, and reading or setting a member with inspect do not step.
        switch (cmd[0])
        {
            // The invariant culture makes "0.5" parse the same under any machine locale.
            case "wait": Wait(float.Parse(cmd[1], CultureInfo.InvariantCulture)); break;
            // This guarded case comes before the plain click case. gui: names a button drawn by
            // OnGUI by its text, not an object path.
            case "click" when cmd[1].StartsWith("gui:"): PressGui(cmd[1].Substring(4)); break;
            case "click": Press(Find(cmd[1]), 0); break;
            case "hold": Press(Find(cmd[1]), float.Parse(cmd[2], CultureInfo.InvariantCulture)); break;
            case "type":
                var field = Find(cmd[1]).GetComponent<InputField>();
                // The text is set directly and onEndEdit is invoked with it. With no third part,
                // including a quoted "", the field is cleared.
                field.text = cmd.Count > 2 ? cmd[2] : "";
                field.onEndEdit.Invoke(field.text);
                Engine.Step(FrameTime);
                break;
            case "key":
                // The name must match a KeyCode member exactly, since this Enum.Parse overload is
                // case-sensitive.
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), cmd[1]));
                Engine.Step(FrameTime);
                break;
            case "show":
                var roots = cmd.Count > 1 ? new List<GameObject> { Find(cmd[1]) } : Engine.Roots.ToList();
                foreach (var root in roots) Show(root, 0);
                // Only the full listing, with no path, adds the OnGUI controls after the object
                // tree.
                if (cmd.Count == 1) foreach (var control in Engine.GuiControls) Console.WriteLine("gui \"" + control.Text + "\"" + (control.Button ? " (button)" : ""));
                break;
            case "open": // a caller outside this tree opening a screen, whole-number arguments as numbers
                // Whole numbers go as boxed ints and anything else stays a string, so open Shop 3
                // x passes (3, "x").
                ScreenHolder.Instance.ShowScreen(cmd[1], cmd.Skip(2).Select(a => int.TryParse(a, out int n) ? (object)n : a).ToArray());
                Engine.Step(FrameTime);
                break;
            case "inspect": Inspect(Find(cmd[1]), cmd[2], cmd[3], cmd.Count > 4 ? cmd[4] : null); break;
            case "focus":
                // focus on sends focus true and pause false; any other word sends focus false and
                // pause true.
                Engine.Broadcast("OnApplicationFocus", cmd[1] == "on");
                Engine.Broadcast("OnApplicationPause", cmd[1] != "on");
                Engine.Step(FrameTime);
                break;
            case "net":
                // Any word other than on turns reachability off.
                Engine.InternetReachable = cmd[1] == "on";
                Engine.Step(FrameTime);
                break;
            case "quit":
                // Broadcast before s_Quit is set, so Main does not send it again.
                Engine.Broadcast("OnApplicationQuit");
                s_Quit = true;
                break;
            default: throw new Exception("unknown command " + cmd[0]);
        }
    }

    // A tap as Unity delivers it: pointer handlers, the Button's click, and the OnMouse messages on its scripts.
    static void Press(GameObject target, float seconds)
    {
        // An inactive target throws. A Button that is not interactable only prints a warning, and
        // the tap is still delivered.
        if (!target.activeInHierarchy) throw new Exception(target.name + " is not active");
        var button = target.GetComponent<Button>();
        if (button != null && !button.IsInteractable()) Console.WriteLine("! " + target.name + " is not interactable");
        var data = new PointerEventData(EventSystem.current);
        // The mouse button stays down from the pointer-down handlers until after the wait.
        Engine.SetMouseButton(0, true);
        foreach (var h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
        target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
        // click holds for one frame; hold holds for its seconds, rounded to frames by Wait.
        Wait(seconds > 0 ? seconds : FrameTime);
        Engine.SetMouseButton(0, false);
        foreach (var h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
        target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
        // The click handlers and OnMouseUpAsButton come after the up events, in the order down,
        // up, click.
        foreach (var h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
        target.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
        Engine.Step(FrameTime);
    }

    // A tap on a button the last OnGUI pass drew: the next pass reports it pressed, the one after draws what it changed.
    static void PressGui(string text)
    {
        // GuiControls holds (text, button) pairs. Only an entry with this text that is marked as a
        // button is accepted.
        if (!Engine.GuiControls.Contains((text, true))) throw new Exception("no gui button " + text);
        Engine.PressGuiButton(text);
        Wait(2 * FrameTime);
    }

    static void Show(GameObject go, int depth)
    {
        // An inactive object and its whole subtree are left out.
        if (!go.activeInHierarchy) return;
        // Each line is indented two spaces per depth. Text and TMP_Text strings go in quotes,
        // sprite names in brackets, then a button mark such as (button, locked).
        var line = new StringBuilder(new string(' ', depth * 2) + go.name);
        var text = go.GetComponent<Text>();
        if (text != null) line.Append(" \"" + text.text + "\"");
        var tmp = go.GetComponent<TMPro.TMP_Text>();
        if (tmp != null) line.Append(" \"" + tmp.text + "\"");
        var image = go.GetComponent<Image>();
        if (image != null && image.sprite != null) line.Append(" [" + image.sprite.name + "]");
        var sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.sprite != null) line.Append(" [" + sprite.sprite.name + "]");
        var button = go.GetComponent<Button>();
        if (button != null) line.Append(button.IsInteractable() ? " (button)" : " (button, locked)");
        Console.WriteLine(line);
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
    }

    // The inspector: press a method's button, or set or show a serialized field or property.
    static void Inspect(GameObject go, string component, string member, string value)
    {
        // Matches the short or full type name of the component's own type or its direct base type;
        // only one base level is checked.
        Func<Type, bool> named = t => t.Name == component || t.FullName == component;
        var target = go.GetComponents<Component>().FirstOrDefault(c => named(c.GetType()) || named(c.GetType().BaseType));
        if (target == null) // the inspector's Add Component
        {
            // With no match, the type is searched in UnityEngine.Component's assembly and then the
            // game's. It is added to the object, so the next inspect finds it.
            var added = typeof(Component).Assembly.GetTypes().Concat(typeof(MainContextBootstrap).Assembly.GetTypes())
                .FirstOrDefault(t => named(t) && typeof(Component).IsAssignableFrom(t));
            target = added != null ? (Component)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(added).Invoke(go, null)
                : throw new Exception("no component " + component);
        }
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        // Each class from the component's type up to object is searched with DeclaredOnly, so
        // private members of base classes are found. The first class declaring the name wins.
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            // Only a parameterless method matches, and it is tried before a field or property of
            // the same class. DoNotWrapExceptions lets its own exception message reach the "! "
            // line.
            var method = type.GetMethod(member, all | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (method != null) { method.Invoke(method.IsStatic ? null : target, BindingFlags.DoNotWrapExceptions, null, null, null); Engine.Step(FrameTime); return; }
            var field = type.GetField(member, all | BindingFlags.DeclaredOnly);
            var property = field == null ? type.GetProperty(member, all | BindingFlags.DeclaredOnly) : null;
            if (field != null || property != null)
            {
                var memberType = field != null ? field.FieldType : property.PropertyType;
                // Static members are read and written with a null owner.
                var owner = (field != null ? field.IsStatic : property.GetGetMethod(true).IsStatic) ? null : target;
                if (value == null) // the inspector shows the value
                {
                    var shown = field != null ? field.GetValue(owner) : property.GetValue(owner);
                    // A destroyed Unity object compares equal to null through Unity's == even
                    // though the reference is not null, so both print "null".
                    Console.WriteLine(member + " = " + (shown == null || shown is UnityEngine.Object o && o == null ? "null" : shown));
                    return;
                }
                // @path takes the object at that path or its component of the member's type.
                // Vectors are read with Vector, enums by member name, and anything else with
                // Convert.ChangeType, so "1.5" sets a float.
                object parsed = value.StartsWith("@") ? Reference(Find(value.Substring(1)), memberType) // an object dragged onto the field
                    : memberType == typeof(Vector2) || memberType == typeof(Vector3) ? Vector(value, memberType)
                    : memberType.IsEnum ? Enum.Parse(memberType, value) : Convert.ChangeType(value, memberType, CultureInfo.InvariantCulture);
                if (field != null) field.SetValue(owner, parsed); else property.SetValue(owner, parsed);
                return;
            }
        }
        // Reached when no class in the chain declares the name.
        throw new Exception("no member " + member);
    }

    // A vector as the inspector shows it: "(x,y)" or "(x,y,z)".
    static object Vector(string value, Type type)
    {
        // "(1,2)" for a Vector3 gives z = 0, and "(1,2,3)" for a Vector2 drops the z.
        var f = value.Trim('(', ')').Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
        var v = new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f);
        return type == typeof(Vector2) ? (Vector2)v : v;
    }

    // What a reference field of this type takes from the object: the GameObject itself, or its component of that type.
    static object Reference(GameObject go, Type type) =>
        type == typeof(GameObject) ? go : go.GetComponent(type) ?? throw new Exception(go.name + " has no " + type.Name);
}
