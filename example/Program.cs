/*
 * Runs the game from standard input. Main hooks the quit event, registers the scene builders,
 * loads MainMenu, and then hands each input line to Step. Step sets every key and mouse axis for
 * the line, runs at most one command, and then advances the frames. Command uses Scenes to reach
 * the current scene's objects by name or by component type.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: registers the scenes, loads MainMenu and runs one frame (0.02 s) a line of
/// standard input, until its end or until the game quits.
/// </summary>
public static class Program
{
    static bool quit;

    public static void Main()
    {
        // The quit flag is checked between lines and between the frames of one line, so a quit in
        // the middle of "50 W" skips the remaining frames.
        Application.quitting += () => quit = true;
        // Registration must come first, because loading a scene looks up its builder by name.
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
            Step(line);
    }

    /// <summary>
    /// A line: an optional repeat count, then held keys (KeyCode names), scroll=N and mouse=X,Y, or
    /// one of click Type.Method, show NAME, hide NAME, set NAME VALUE, inspect NAME.
    /// </summary>
    public static void Step(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        // A leading number sets the repeat count and is removed. "10 W" holds W for ten frames,
        // and a line of just "5" runs five frames with nothing held.
        if (words.Length > 0 && int.TryParse(words[0], out int count))
        {
            frames = count;
            words = words.Skip(1).ToArray();
        }
        // The scroll wheel and mouse fall back to zero when not given, so "mouse=3,-2" moves the
        // mouse only for that line's frames.
        string scroll = Value(words, "scroll=") ?? "0";
        string[] mouse = (Value(words, "mouse=") ?? "0,0").Split(',');
        // Every key is set again on each line, so any key not named on the line is released. A
        // held key must be repeated on each line, spelled exactly as its KeyCode name.
        foreach (KeyCode key in Enum.GetValues<KeyCode>())
            Input.SetKey(key, words.Contains(key.ToString()));
        Input.SetAxis("Mouse ScrollWheel", float.Parse(scroll));
        Input.SetAxis("Mouse X", float.Parse(mouse[0]));
        Input.SetAxis("Mouse Y", float.Parse(mouse[1]));
        // Any line with two or more words (after the count) is also passed to Command. For "W D",
        // the command word "W" matches no case, so nothing happens and only the keys apply.
        if (words.Length > 1)
            Command(words[0], words[1], words.Skip(2).FirstOrDefault());
        for (int i = 0; i < frames && !quit; i++)
            Engine.Frame(0.02f);
    }

    /// <summary>
    /// Returns the rest of the first word that starts with the prefix, or null when no word does.
    /// </summary>
    static string Value(string[] words, string prefix) =>
        words.FirstOrDefault(word => word.StartsWith(prefix))?.Substring(prefix.Length);

    // The buttons and the inspector of the scenes.
    static void Command(string command, string name, string value)
    {
        switch (command)
        {
            case "click":
                string[] parts = name.Split('.');
                // false sorts before true, so behaviours on active objects are searched first. The
                // first behaviour whose type name matches wins. The named public method is called
                // with no arguments.
                MonoBehaviour target = Scenes.All.OrderBy(go => !go.activeInHierarchy)
                    .SelectMany(go => go.GetComponents<MonoBehaviour>()).First(behaviour => behaviour.GetType().Name == parts[0]);
                target.GetType().GetMethod(parts[1]).Invoke(target, null);
                break;
            case "show":
            case "hide":
                // Find throws when no object in the current scene has that name.
                Scenes.Find(name).SetActive(command == "show");
                break;
            case "set":
                GameObject control = Scenes.Find(name);
                // A slider takes a float value; otherwise the object must have a dropdown, which
                // takes an int index.
                if (control.GetComponent<Slider>() is Slider slider)
                    slider.value = float.Parse(value);
                else
                    control.GetComponent<TMP_Dropdown>().value = int.Parse(value);
                break;
            case "inspect":
                foreach (Component component in Scenes.Find(name).GetComponents<Component>())
                {
                    Console.WriteLine($"{name} {component.GetType().Name}");
                    // Only public fields and non-indexed properties declared by a Component
                    // subclass are printed. Members declared by Component or its base types are
                    // skipped, and so are methods.
                    foreach (MemberInfo member in component.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
                        if (!member.DeclaringType.IsSubclassOf(typeof(Component)))
                            continue;
                        else if (member is FieldInfo field)
                            Console.WriteLine($"  {field.Name} = {field.GetValue(component)}");
                        else if (member is PropertyInfo property && property.GetIndexParameters().Length == 0)
                            Console.WriteLine($"  {property.Name} = {property.GetValue(component)}");
                }
                break;
        }
    }
}
