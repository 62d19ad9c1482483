// The start's console: one command per line, doing what a player's touch, a key, a button wired to
// a script's public method, or the operating system would do to the running game.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    // Runs one command; answers the number of frames to run before the next one is read.
    public static int run(string line)
    {
        // Empty entries are dropped, so runs of spaces collapse; words[0] is the command and rest
        // rejoins the others with single spaces.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return 0;
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "tap":
                Host.tap();
                return 0;
            case "escape":
                Host.escape();
                return 0;
            case "wait":
                // Seconds become frames, rounded to the nearest; e.g. with a frame time of 0.02,
                // "wait 1.5" gives 75 frames before the next line is read.
                return (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Host.frameTime);
            case "screen":
                screen();
                return 0;
            case "pause":
            case "resume":
                // One case serves both words; the flag is true only for "pause".
                Host.pause(words[0] == "pause");
                return 0;
            case "push":
                // The second word is the first argument, or null when missing; every word after it
                // is joined into the second.
                bool delivered = Firebase.Messaging.FirebaseMessaging.send(words.ElementAtOrDefault(1), string.Join(" ", words.Skip(2)));
                Host.show(delivered ? "push: delivered" : "push: not delivered");
                return 0;
            case "quit":
                Host.show("quit");
                Host.shutdown();
                return 0;
            // The guard needs a target and a value; "set x" alone falls through to the dot test
            // and ends as an unknown command.
            case "set" when words.Length >= 3:
                set(words[1], string.Join(" ", words.Skip(2)));
                return 0;
        }
        // Only a first word with a dot is tried as Type.method; when click finds no match, the
        // line is reported as unknown.
        if (words[0].Contains('.') && click(words[0], words.Skip(1).ToArray()))
            return 0;
        Host.show("unknown command: " + line.Trim());
        return 0;
    }

    /// <summary>
    /// A path lookup comes first; if it finds nothing, the first object anywhere with exactly that
    /// name is used.
    /// </summary>
    static GameObject named(string nameOrPath) =>
        Host.find(nameOrPath) ?? Host.allObjects().FirstOrDefault(o => o.name == nameOrPath);

    // Types into an InputField, or moves a Slider, which calls the handler wired to it.
    static void set(string target, string value)
    {
        var obj = named(target);
        // An object with both components gets only its text set; a missing object makes both tests
        // fail, so it is reported as unknown.
        if (obj?.GetComponent<InputField>() is InputField field)
            field.text = value;
        else if (obj?.GetComponent<Slider>() is Slider slider)
            slider.value = float.Parse(value, CultureInfo.InvariantCulture);
        else
            Host.show("unknown command: set " + target);
    }

    // What a button wired to Type.method does: the method called on the scene's component.
    static bool click(string command, string[] args)
    {
        // The last dot splits, so a namespaced type keeps its dots: "A.B.m" looks up type "A.B"
        // and method "m".
        int dot = command.LastIndexOf('.');
        // Types are looked up only in the assembly that holds GameScene.
        var type = typeof(GameScene).Assembly.GetType(command.Substring(0, dot));
        if (type == null || !typeof(Component).IsAssignableFrom(type))
            return false;
        // The first public instance method with that name and exactly as many parameters as given
        // words is used.
        var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == command.Substring(dot + 1) && m.GetParameters().Length == args.Length);
        // Active objects sort first, so an active component wins over an inactive one; OrderBy is
        // stable, so ties keep the scene's order.
        var target = Host.allObjects().OrderBy(o => o.activeInHierarchy ? 0 : 1)
            .Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
        if (method == null || target == null)
            return false;
        // Each word is converted to its parameter's type; a conversion that throws here is outside
        // the try below.
        var values = method.GetParameters().Select((p, i) => parse(args[i], p.ParameterType)).ToArray();
        try
        {
            method.Invoke(target, values);
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown by the called method is logged, and the command still counts as
            // handled.
            Debug.LogException(e.InnerException);
        }
        return true;
    }

    /// <summary>
    /// Components are found by object name or path, enums by member name, anything else by Convert
    /// with the invariant culture, so "1.5" gives 1.5 for a float.
    /// </summary>
    static object parse(string text, Type type)
    {
        if (typeof(Component).IsAssignableFrom(type))
            return named(text)?.GetComponent(type);
        if (type.IsEnum)
            return Enum.Parse(type, text);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    // Each active object that shows something: its text, sprite, slider value or GUI label.
    public static void screen()
    {
        // One object can print several lines, one per component it shows.
        foreach (var obj in Host.allObjects().Where(o => o.activeInHierarchy))
        {
            string path = Host.pathOf(obj);
            if (obj.GetComponent<Text>() is Text text)
                Host.show($"{path}: text \"{text.text}\"");
            if (obj.GetComponent<InputField>() is InputField field)
                Host.show($"{path}: input \"{field.text}\"");
            if (obj.GetComponent<Image>() is Image image)
                Host.show($"{path}: sprite {spriteName(image.sprite)}");
            if (obj.GetComponent<Slider>() is Slider slider)
                Host.show($"{path}: slider {slider.value.ToString(CultureInfo.InvariantCulture)}");
            // A disabled camera is not listed.
            if (obj.GetComponent<Camera>() is Camera camera && camera.enabled)
                Host.show($"{path}: camera");
            foreach (var label in Host.labels.Where(l => l.owner.gameObject == obj))
                Host.show($"{path}: label \"{label.text}\"");
        }
    }

    /// <summary>
    /// A named sprite prints its name; an unnamed one prints its texture size, e.g. "picture
    /// 128x64".
    /// </summary>
    static string spriteName(Sprite sprite) =>
        sprite == null ? "none" : sprite.name != "" ? sprite.name : $"picture {sprite.texture.width}x{sprite.texture.height}";
}
