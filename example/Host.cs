// The host's part of the example: it builds the scene, drives the engine's frame loop and carries
// out typed commands as a user's taps and keys would, printing what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>The scene's root; command paths start below it.</summary>
    public readonly GameObject Root;

    /// <summary>Handlers that the scene wires to toggles, run when a toggle command changes one.</summary>
    public readonly Dictionary<Toggle, Action> ToggleHandlers = new Dictionary<Toggle, Action>();

    public Host()
    {
        Root = Scene.Build(this);
        Settle();
    }

    /// <summary>Runs one command; false after quit.</summary>
    public bool Execute(string line)
    {
        var args = Split(line);
        try
        {
            switch (args[0])
            {
                case "show": Show(args.Count > 1 ? Find(args[1]) : Root); break;
                case "tap": Tap(args); break;
                case "type": Find(args[1]).GetComponent<InputField>().text = args.Count > 2 ? args[2] : string.Empty; break;
                case "toggle": SetToggle(Find(args[1]).GetComponent<Toggle>(), args[2] == "on"); break;
                case "wait": Wait(float.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                case "back": EngineLoop.PressKey(KeyCode.Escape); break;
                case "rotate": Screen.orientation = args[1] == "landscape" ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait; break;
                case "focus":
                    EngineLoop.ApplicationPause(false);
                    EngineLoop.ApplicationFocus(true);
                    break;
                case "quit":
                    EngineLoop.Quit();
                    return false;
                default: Console.WriteLine("unknown command: " + args[0]); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
        }
        Settle();
        return true;
    }

    /// <summary>Runs frames until no web request is pending and two frames have passed quietly, starting none (bounded).</summary>
    public void Settle()
    {
        var deadline = DateTime.UtcNow.AddSeconds(20);
        int quiet = 0;
        while (quiet < 2 && DateTime.UtcNow < deadline)
        {
            int started = EngineLoop.StartedRequests;
            EngineLoop.Frame();
            // A request answered within the frame that started it is read in the next frame.
            if (EngineLoop.PendingRequests == 0 && EngineLoop.StartedRequests == started) quiet++;
            else quiet = 0;
            while (EngineLoop.PendingRequests > 0 && DateTime.UtcNow < deadline) Thread.Sleep(2);
        }
    }

    private void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += EngineLoop.FrameSeconds)
        {
            EngineLoop.Frame();
            while (EngineLoop.PendingRequests > 0) Thread.Sleep(2);
        }
    }

    private void SetToggle(Toggle toggle, bool on)
    {
        if (!toggle.gameObject.activeInHierarchy || !toggle.interactable) throw new InvalidOperationException(toggle.name + " is not shown");
        toggle.isOn = on;
        if (ToggleHandlers.TryGetValue(toggle, out var handler)) handler();
    }

    /// <summary>Calls METHOD on the component at PATH that has it, with the typed arguments.</summary>
    private void Tap(List<string> args)
    {
        var target = Find(args[1]);
        if (!target.activeInHierarchy) throw new InvalidOperationException(args[1] + " is not shown");
        var selectable = target.GetComponent<Selectable>();
        if (selectable != null && !selectable.IsInteractable()) throw new InvalidOperationException(args[1] + " is not interactable");
        var values = args.Skip(3).ToList();
        // After the components, the object itself: a prompt's close button calls its SetActive(false).
        foreach (var component in target.GetComponents<MonoBehaviour>().Cast<object>().Append(target))
        {
            var method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == args[2] && m.GetParameters().Length == values.Count);
            if (method == null) continue;
            var parameters = method.GetParameters();
            var converted = new object[values.Count];
            for (int i = 0; i < values.Count; i++) converted[i] = Convert(values[i], parameters[i].ParameterType);
            method.Invoke(component, converted);
            return;
        }
        throw new InvalidOperationException("no " + args[2] + " with " + values.Count + " argument(s) at " + args[1]);
    }

    private object Convert(string value, Type type)
    {
        if (value.StartsWith("@"))
        {
            var go = Find(value.Substring(1));
            return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
        }
        if (type == typeof(string)) return value;
        if (type == typeof(bool)) return bool.Parse(value);
        return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>Object names from the root joined by "/"; "#N" is the N-th child. An active child wins over an inactive one of the same name.</summary>
    public GameObject Find(string path)
    {
        Transform current = Root.transform;
        foreach (var part in path.Trim('/').Split('/'))
        {
            Transform next = null;
            if (part.StartsWith("#") && int.TryParse(part.Substring(1), out var index)) next = index < current.childCount ? current.GetChild(index) : null;
            else
            {
                for (int i = 0; i < current.childCount && (next == null || !next.gameObject.activeSelf); i++)
                {
                    var child = current.GetChild(i);
                    if (child.name == part && (next == null || child.gameObject.activeSelf)) next = child;
                }
            }
            current = next ?? throw new InvalidOperationException("no " + part + " under " + current.name);
        }
        return current.gameObject;
    }

    /// <summary>Prints the active objects under go, each with the text, input, toggle and button state it shows.</summary>
    public void Show(GameObject go)
    {
        var output = new StringBuilder();
        Show(go, 0, 0, output);
        Console.Write(output);
    }

    private void Show(GameObject go, int index, int depth, StringBuilder output)
    {
        if (!go.activeInHierarchy) return;
        output.Append(' ', depth * 2).Append('#').Append(index).Append(' ').Append(go.name).Append(State(go)).Append('\n');
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, i, depth + 1, output);
    }

    private static string State(GameObject go)
    {
        var s = new StringBuilder();
        var text = go.GetComponent<Text>();
        if (text != null && text.text.Length > 0) s.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
        var input = go.GetComponent<InputField>();
        if (input != null) s.Append(" [input \"").Append(input.text).Append("\"]");
        var toggle = go.GetComponent<Toggle>();
        if (toggle != null) s.Append(toggle.isOn ? " [on]" : " [off]");
        var button = go.GetComponent<Button>();
        if (button != null) s.Append(button.IsInteractable() ? " [button]" : " [button, disabled]");
        var webView = go.GetComponent<UniWebView>();
        if (webView != null) s.Append(" [web view ").Append(webView.url).Append(webView.IsShown ? ", shown]" : ", hidden]");
        return s.ToString();
    }

    private static List<string> Split(string line)
    {
        var parts = new List<string>();
        var current = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char c in line.Trim())
        {
            if (c == '"') { quoted = !quoted; any = true; }
            else if (c == ' ' && !quoted)
            {
                if (any) parts.Add(current.ToString());
                current.Clear();
                any = false;
            }
            else { current.Append(c); any = true; }
        }
        if (any) parts.Add(current.ToString());
        return parts;
    }
}
