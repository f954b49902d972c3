/*
 * The host: starts in StartScene and reads commands, one a line, from standard input:
 *   touch X Y          a finger at that screen point for a frame
 *   up                 the mouse button released
 *   click PATH         tap the Button at that path
 *   call PATH Component.Method [ARG]   what a scene's UnityEvent does (int, float, text or an object path)
 *   wait SECONDS       run game time
 *   show [PATH]        print the active hierarchy
 *   quit
 * After each command one more frame runs, so what it made has started before the next.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text lines. Start registers the builders and loads the start scene. Main
/// then sends each line to Run, runs one frame more and saves PlayerPrefs when input ends or a
/// "quit" line comes. Run hands each command to a helper: Click and Call find objects by slash path
/// through Scenes.Find, and Call invokes component methods by reflection. Any exception comes back
/// as an "error:" line, so the loop keeps going. Show walks active objects depth first, and
/// Describe adds one note for each component.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Start();
        string line;
        // The loop stops at the end of input, where ReadLine gives null, or at a line that trims
        // to "quit". That line is not echoed.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line);
            Console.Write(Run(line));
            Engine.Frame();
        }
        // PlayerPrefs are saved only when the loop ends.
        PlayerPrefs.Save();
    }

    public static void Start()
    {
        // The scene builders must be registered before LoadScene names one of them.
        Scenes.Register();
        SceneManager.LoadScene("Scenes/StartScene");
        Engine.Frame();
    }

    /// <summary>Carries out one command; returns what it prints besides the scripts' logs.</summary>
    public static string Run(string line)
    {
        // Runs of spaces are dropped. A missing argument, as in a bare "wait", throws
        // IndexOutOfRangeException, and the catch below prints it as an error.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        try
        {
            switch (words[0])
            {
                // Engine.Frame clears Input at its end, so the touch is seen by exactly this
                // frame. Main's extra frame then runs with no touch.
                case "touch": Input.SetTouch(new Vector2(float.Parse(words[1]), float.Parse(words[2]))); Engine.Frame(); return "";
                case "up": Input.SetMouseUp(); Engine.Frame(); return "";
                // Engine.Run has a small tolerance: "wait 1" runs 20 frames of 0.05 s, with t
                // going from 0 to 0.95.
                case "wait": Engine.Run(float.Parse(words[1])); return "";
                case "click": return Click(words[1]);
                // With no fourth word the argument is null, and Call then looks for an overload
                // with no parameters. Words after the fourth are ignored.
                case "call": return Call(words[1], words[2], words.Skip(3).FirstOrDefault());
                case "show": return Show(words.Length > 1 ? Scenes.Find(words[1]) : null);
            }
            return "unknown command: " + words[0] + "\n";
        }
        catch (Exception e)
        {
            // Reflection wraps an exception thrown by the invoked method in
            // TargetInvocationException. The inner exception is printed so that the script's own
            // error shows.
            return "error: " + (e is TargetInvocationException ? e.InnerException : e) + "\n";
        }
    }

    static string Click(string path)
    {
        GameObject go = Scenes.Find(path);
        // GetComponentInParent lets a path to a child, such as a button's Text, reach the Button
        // above it.
        Button button = go == null ? null : go.GetComponentInParent<Button>();
        if (button == null || !button.Tap()) return "can't be tapped: " + path + "\n";
        Engine.Frame();
        return "";
    }

    static string Call(string path, string componentMethod, string arg)
    {
        string[] parts = componentMethod.Split('.');
        // The type is matched by its name without namespace. An unknown path gives a
        // NullReferenceException, and an absent component gives InvalidOperationException from
        // First. Both are reported as errors.
        Component component = Scenes.Find(path).GetComponents().First(c => c.GetType().Name == parts[0]);
        // This takes the first public method with that name whose parameter count is 0 or 1,
        // depending on whether an argument was given.
        MethodInfo method = component.GetType().GetMethods().First(m => m.Name == parts[1] && m.GetParameters().Length == (arg == null ? 0 : 1));
        object[] args = arg == null ? new object[0] : new[] { Argument(method.GetParameters()[0].ParameterType, arg) };
        method.Invoke(component, args);
        Engine.Frame();
        return "";
    }

    static object Argument(Type type, string arg)
    {
        if (type == typeof(int)) return int.Parse(arg);
        if (type == typeof(float)) return float.Parse(arg);
        if (type == typeof(string)) return arg;
        GameObject go = Scenes.Find(arg);
        // Any other parameter type reads the argument as an object path and passes either that
        // GameObject or its component of the parameter's type.
        return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
    }

    static string Show(GameObject from)
    {
        var text = new StringBuilder();
        // A path that finds nothing gives null, so every root is printed, the same as a bare
        // "show".
        foreach (GameObject root in from == null ? Engine.Roots : new[] { from })
            Show(root, 0, text);
        return text.ToString();
    }

    static void Show(GameObject go, int depth, StringBuilder text)
    {
        // An inactive object is skipped together with all its children.
        if (!go.activeSelf) return;
        text.Append(new string(' ', depth * 2)).Append(go.name);
        // The cast requires every transform to be a RectTransform. A zero size is left out of the
        // output.
        var rect = (RectTransform)go.transform;
        if (rect.sizeDelta.x != 0 || rect.sizeDelta.y != 0) text.Append(" size=" + rect.sizeDelta);
        // Only objects with an Animator, such as Char, print their position.
        if (go.GetComponent<Animator>() != null) text.Append(" at=" + go.transform.position);
        foreach (Component c in go.GetComponents())
            text.Append(Describe(c));
        text.AppendLine();
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1, text);
    }

    static string Describe(Component c)
    {
        switch (c)
        {
            case Text t: return " text=\"" + t.text + "\"";
            // Only values that differ from the defaults are printed. For example, an alpha of 0.5
            // prints " alpha=0.50", and a colour prints when any of r, g or b is below 1.
            case Image i: return (i.sprite == null ? "" : " sprite=" + i.sprite.name) + (i.color.a < 1 ? " alpha=" + i.color.a.ToString("0.00") : "")
                    + (i.fillAmount < 1 ? " fill=" + i.fillAmount.ToString("0.00") : "") + (i.color.r < 1 || i.color.g < 1 || i.color.b < 1 ? " color=" + i.color : "");
            case CanvasGroup g: return " alpha=" + g.alpha.ToString("0.00");
            case Button b: return b.enabled ? " [button]" : " [button disabled]";
            case SpriteRenderer r: return r.enabled ? " shown" + (r.sprite == null ? "" : "=" + r.sprite.name) : "";
            // An outline is printed only when it is enabled and its colour index is above 0.
            case cakeslice.Outline o: return o.enabled && o.color > 0 ? " outline=" + o.color : "";
            case AudioSource a: return (a.isPlaying ? " music=" + a.clip.name : "") + (a.lastOneShot == null ? "" : " sound=" + a.lastOneShot.name);
            // Animator parameters print as name:value pairs joined by commas.
            case Animator a: return a.parameters.Count == 0 ? "" : " anim=" + string.Join(",", a.parameters.Select(p => p.Key + ":" + p.Value));
            case Anima2D.SpriteMeshAnimation f: return " frame=" + f.frame;
        }
        return "";
    }
}
