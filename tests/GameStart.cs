using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, with the game's statics back at their first values.</summary>
public static class GameStart
{
    static string prefsFile;
    static StringWriter console;

    /// <summary>A new process with a PlayerPrefs file holding these lines (key=value), the menu loaded.</summary>
    public static string Fresh(string prefs = "", int width = 1920, int height = 1080)
    {
        prefsFile = Path.GetTempFileName();
        File.WriteAllText(prefsFile, prefs);
        Screen.SetResolution(width, height, true);
        return Restart();
    }

    /// <summary>A new process with the same PlayerPrefs file.</summary>
    public static string Restart()
    {
        foreach (Type type in typeof(levelManager).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            type.TypeInitializer?.Invoke(null, null);
        }
        Engine.Reset();
        PlayerPrefs.UseFile(prefsFile);
        Scenes.Register();
        console = new StringWriter();
        Console.SetOut(console);
        return Player.Start() + Printed();
    }

    static string Printed()
    {
        string s = console.ToString();
        console.GetStringBuilder().Clear();
        return s;
    }

    /// <summary>Runs the example's commands; returns what they printed and what the stand-ins reported.</summary>
    public static string Run(params string[] commands)
    {
        return string.Concat(commands.Select(c => Player.Run(c) + Printed()));
    }

    public static T Get<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }
    public static GameObject Find(string name) { return GameObject.Find(name); }
    public static pkflightdll.pkflightdata Data { get { return globalManager.pkflightData; } }
    public static string Saved() { return File.ReadAllText(prefsFile); }
    public static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }

    /// <summary>A player who has done the tutorial and seen both banners.</summary>
    public const string Returning = "isTutorial2=1\nfirstTimeInGame=1\nisQualityLow=1\nmoreGameBannerShowed=1\nflipRangeOfferShowed=1\n";

    /// <summary>A new process with these PlayerPrefs, then that menu button pressed to enter location 0.</summary>
    public static levelManager Enter(string prefs = Returning, string button = "goRateMode")
    {
        Fresh(prefs);
        Run("call menuManager." + button, "wait 0.2");
        return Get<levelManager>();
    }

    /// <summary>A jump with one flip that lands, from each of the example's start points.</summary>
    public static readonly string[][] landing =
    {
        new[] { "down jumpMainBut", "wait 0.1", "up jumpMainBut", "wait 0.05", "down firstFlipMainBut", "wait 0.5", "up firstFlipMainBut", "wait 4" },
        new[] { "down jumpMainBut", "wait 0.8", "up jumpMainBut", "wait 0.05", "down firstFlipMainBut", "wait 0.3", "up firstFlipMainBut", "wait 4" },
        new[] { "down jumpMainBut", "wait 0.1", "up jumpMainBut", "wait 0.05", "down firstFlipMainBut", "wait 0.8", "up firstFlipMainBut", "wait 4" },
    };
}
