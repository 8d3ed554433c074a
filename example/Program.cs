// The start: reads the commands of ../shared/PLAN.md from standard input, one a line, and plays
// the host's part for each (input, time, the editor's switches).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Reads until standard input ends; every line goes to the same Shell, so scene state and
    /// unsaved PlayerPrefs carry from one command to the next.
    /// </summary>
    public static void Main()
    {
        var shell = new Shell(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
            shell.Execute(line);
    }
}

/// <summary>
/// Runs one command a line: first word the command, second its argument, and toggle and active read
/// a third.
/// </summary>
public class Shell
{
    readonly TextWriter output;
    public readonly GameObject root;

    public Shell(TextWriter output)
    {
        this.output = output;
        root = Scene.Load();
    }

    public void Execute(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // A missing argument becomes the empty string, so chapter or wait without one fails to
        // parse and throws.
        var argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "chapter":
                // As the chapter list would.
                root.transform.FindChild("Ui002").GetComponent<ManagerMonologue>().selectedChapter = int.Parse(argument);
                break;
            case "toggle":
                var icons = Icons(argument);
                // The number counts from 1 among visible icons, so "toggle Hair 2" takes icons[1];
                // a missing number is 0 and matches no icon.
                int number = words.Length > 2 ? int.Parse(words[2]) : 0;
                var toggle = number >= 1 && number <= icons.Length ? icons[number - 1].GetComponent<Toggle>() : null;
                if (toggle == null)
                    output.WriteLine("no icon " + number + " in " + argument);
                else if (Taken(toggle, line))
                    toggle.isOn = !toggle.isOn;
                break;
            case "click":
                var button = Find(argument)?.GetComponent<Button>();
                if (button == null)
                    output.WriteLine("no button at " + argument);
                else if (Taken(button, line))
                    button.onClick.Invoke();
                break;
            case "active":
                var target = Find(argument);
                if (target == null)
                    output.WriteLine("no object at " + argument);
                else
                    target.SetActive(words.Length > 2 && words[2] == "1");
                break;
            case "wait":
                // Parsed with the invariant culture so "0.5" reads the same under any locale;
                // Engine.Run makes that 25 frames of 0.02 seconds.
                Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "show":
                Show(root.transform, "");
                break;
            case "prefs":
                output.WriteLine(PlayerPrefs.GetInt(argument));
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>The icons of a panel, in panel order; the inactive template is not one.</summary>
    public Transform[] Icons(string kind)
    {
        var container = Find("Ui003/" + kind + "/ScrollRect/IconContainer");
        // Only children active in themselves count, which leaves out the hidden template; an
        // unknown panel gives an empty array rather than null.
        return container == null ? new Transform[0]
            : Enumerable.Range(0, container.transform.childCount).Select(container.transform.GetChild).Where(c => c.gameObject.activeSelf).ToArray();
    }

    GameObject Find(string path) => root.transform.FindChild(path)?.gameObject;

    /// <summary>A hidden or disabled control takes no tap.</summary>
    bool Taken(Behaviour control, string line)
    {
        // A control inside a hidden panel counts as inactive too, so it takes no tap; the line is
        // reported instead.
        if (!control.isActiveAndEnabled)
            output.WriteLine("no tap taken: " + line);
        return control.isActiveAndEnabled;
    }

    /// <summary>
    /// Prints each active object depth first as a slash path, with its text and sprite name if any;
    /// an inactive object is skipped along with all its children.
    /// </summary>
    void Show(Transform parent, string prefix)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            var child = parent.GetChild(i);
            if (!child.gameObject.activeSelf)
                continue;
            var path = prefix + child.gameObject.name;
            var text = child.GetComponent<Text>();
            var image = child.GetComponent<Image>();
            output.WriteLine(path + (text != null ? " text \"" + text.text + "\"" : "") + (image?.sprite != null ? " sprite " + image.sprite.name : ""));
            Show(child, path + "/");
        }
    }
}
