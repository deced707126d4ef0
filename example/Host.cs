// The start: a console host that does the Unity player's part for this game. It registers the scene
// builders, loads a scene and runs 0.02 s frames from commands typed on standard input, one a line,
// until the input ends or Application.Quit is called. Log lines go to standard error, answers to
// standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public static class Host
{
    const float FrameLength = 0.02f;

    /// <summary>dotnet run --project example [SCENE] [--use NAME]...</summary>
    public static void Main(string[] args)
    {
        var use = new List<string>();
        var scene = "MainMenu";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--use" && i + 1 < args.Length) use.Add(args[++i]);
            else scene = args[i];
        }
        try { Start(scene, use.ToArray()); }
        catch (ArgumentException e)
        {
            Console.Error.WriteLine(e.Message);
            Environment.Exit(2);
        }
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Console.Write(Do(line));
    }

    /// <summary>Registers the builders and loads the first scene, as the player does at launch.</summary>
    public static void Start(string scene, params string[] use)
    {
        Scenes.Register(use);
        if (!Engine.scenes.ContainsKey(scene))
            throw new ArgumentException($"no scene named {scene}; one of {string.Join(", ", Engine.scenes.Keys)}");
        Engine.quit = false;
        Time.timeScale = 1;
        Engine.Load(scene);
        Engine.Frame(FrameLength);
    }

    /// <summary>Carries out one typed command and returns its answer.</summary>
    public static string Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return "";
                case "press" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key) && key != KeyCode.None:
                    Input.down = key;
                    Frames(FrameLength);
                    Input.down = KeyCode.None;
                    return "";
                case "move" when words.Length == 4:
                    Input.horizontal = Number(1);
                    Input.vertical = Number(2);
                    Frames(Number(3));
                    Input.horizontal = Input.vertical = 0;
                    return "";
                case "wait" when words.Length == 2:
                    Frames(Number(1));
                    return "";
                case "click" when words.Length == 2:
                    return Use<Button>(words[1], button => button.onClick.Invoke());
                case "type" when words.Length >= 2:
                    return Use<TMP_InputField>(words[1], field => { if (!field.readOnly) field.text = string.Join(" ", words.Skip(2)); });
                case "pick" when words.Length == 3:
                    return Use<TMP_Dropdown>(words[1], dropdown => dropdown.value = int.Parse(words[2]));
                case "show" when words.Length == 1:
                    Frames(FrameLength);
                    return Show();
            }
        }
        catch (FormatException) { }
        return $"not understood: {line} (press KEY, move X Y SECONDS, wait SECONDS, click NAME, type NAME TEXT, pick NAME INDEX, show)\n";
    }

    static void Frames(float seconds)
    {
        // A scene loaded at the end of a frame gets its first frame at once, as the player shows it.
        for (int i = Math.Max(1, (int)Math.Round(seconds / FrameLength)); i > 0 && !Engine.quit; i--)
            if (Engine.Frame(FrameLength)) Engine.Frame(FrameLength);
    }

    /// <summary>Acts on the active object of that name, then runs a frame. A listener's exception is logged, as Unity does.</summary>
    static string Use<T>(string name, Action<T> act) where T : Component
    {
        var target = GameObject.Find(name)?.GetComponent<T>();
        if (target == null) return $"no active {typeof(T).Name} named {name}\n";
        try { act(target); }
        catch (Exception e) { Debug.LogError(e.InnerException ?? e); }
        Frames(FrameLength);
        return "";
    }

    /// <summary>Each active object with its position or what it shows, then the time scale.</summary>
    static string Show()
    {
        var screen = new StringBuilder();
        foreach (var o in Engine.Active())
        {
            var parts = new List<string> { o.name };
            if (o.GetComponent<TextMeshProUGUI>() is { } label) parts.Add(Quote(label.text));
            if (o.GetComponent<Text>() is { } text) parts.Add(Quote(text.text));
            if (o.GetComponent<TMP_InputField>() is { } field) parts.Add("input " + Quote(field.text) + (field.readOnly ? " read-only" : ""));
            if (o.GetComponent<TMP_Dropdown>() is { } dropdown) parts.Add("option " + dropdown.value);
            if (o.GetComponent<Button>() != null) parts.Add("button");
            if (o.GetComponent<Image>() is { } image) parts.Add(image.sprite != null ? "sprite " + image.sprite.name : "panel");
            if (parts.Count == 1) parts.Add(((Vector2)o.transform.position).ToString());
            if (o.GetComponent<Animator>() is { } animator)
                parts.Add((o.transform.localScale.x > 0 ? "facing left" : "facing right") + string.Concat(animator.flagNames.Where(animator.GetBool).Select(f => " " + f)));
            if (o.GetComponent<Volume>() is { } volume && volume.profile.TryGet(out ColorAdjustments colors)) parts.Add("filter " + colors.colorFilter.value);
            screen.AppendLine(string.Join(" ", parts));
        }
        return screen.AppendLine($"timeScale {Time.timeScale}").ToString();
    }

    static string Quote(string s) => "\"" + s.Replace("\n", "\\n") + "\"";
}
