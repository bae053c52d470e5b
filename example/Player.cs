// The engine's part of playing: typed commands stand for the player's touches, keys and button
// presses; after each one, what changed on screen is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    public const float frame = 1f / 60;
    static HashSet<RectTransform> shown = new HashSet<RectTransform>();
    static Dictionary<Text, string> texts = new Dictionary<Text, string>();
    static int loadsSeen;

    /// <summary>Loads the menu, as the engine does at start, and returns what shows.</summary>
    public static string Start()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Engine.EndOfFrame();
        return Changes();
    }

    /// <summary>Runs one command (call, down, up, key, wait) and returns what changed on screen, after
    /// the exception it threw, if any, on one line.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string note = "";
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "call": note = Call(words[1], words.Length > 2 ? words[2] : null); break;
                case "down": if (!Engine.PointerDown(words[1])) note = "(the touch reaches nothing: " + words[1] + ")\n"; break;
                case "up": if (!Engine.PointerUp(words[1])) note = "(the touch reaches nothing: " + words[1] + ")\n"; break;
                case "key": Engine.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); Engine.Step(frame); break;
                case "wait":
                    for (float t = float.Parse(words[1], CultureInfo.InvariantCulture); t > frame / 2; t -= frame) Engine.Step(frame);
                    break;
                case "": break;
                default: note = "commands: call Type.method [argument], down NAME, up NAME, key NAME, wait SECONDS, quit\n"; break;
            }
        }
        catch (Exception e)
        {
            // As the engine does when a script throws: the exception is logged and the game goes on.
            Exception cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            note = "(" + cause.GetType().FullName + ": " + cause.Message + ")\n";
        }
        return note + Changes();
    }

    /// <summary>What a UI button does: calls that public method of the scene's component of that type.</summary>
    static string Call(string target, string argument)
    {
        string[] parts = target.Split('.');
        Type type = typeof(levelManager).Assembly.GetType(parts[0]);
        UnityEngine.Object component = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
        if (component == null) return "(no " + parts[0] + " in this scene)\n";
        MethodInfo method = type.GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public);
        if (method == null) return "(no public method " + target + ")\n";
        ParameterInfo[] parameters = method.GetParameters();
        object[] args = parameters.Length == 0 ? new object[0]
            : new[] { Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
        method.Invoke(component, args);
        Engine.EndOfFrame();
        return "";
    }

    /// <summary>A scene that loaded, UI objects shown (+) or hidden (-), and texts that appeared or changed.</summary>
    static string Changes()
    {
        var output = new System.Text.StringBuilder();
        if (Engine.sceneLoads != loadsSeen)
        {
            // The new scene's Start runs in its first frame; what shows is read after it.
            Engine.Step(frame);
            loadsSeen = Engine.sceneLoads;
            output.Append("scene " + Engine.sceneIndex + (Engine.sceneIndex == 0 ? " (menu)" : " (location " + (Engine.sceneIndex - 1) + ")") + " loaded\n");
            shown = new HashSet<RectTransform>(UnityEngine.Object.FindObjectsOfType<RectTransform>());
            texts.Clear();
        }
        else
        {
            var now = new HashSet<RectTransform>(UnityEngine.Object.FindObjectsOfType<RectTransform>());
            foreach (RectTransform t in now.Where(t => !shown.Contains(t) && !(t.parent is RectTransform p && now.Contains(p) && !shown.Contains(p))))
                output.Append("+" + t.name + "\n");
            foreach (RectTransform t in shown.Where(t => !now.Contains(t) && t != null && !(t.parent is RectTransform p && shown.Contains(p) && !now.Contains(p))))
                output.Append("-" + t.name + "\n");
            shown = now;
        }
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (texts.TryGetValue(text, out string before) && before == text.text) continue;
            texts[text] = text.text;
            if (text.text != "") output.Append(text.name + ": " + text.text + "\n");
        }
        foreach (Text gone in texts.Keys.Where(t => !shown.Contains((RectTransform)t.transform)).ToList()) texts.Remove(gone);
        return output.ToString();
    }
}
