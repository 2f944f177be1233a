// Stands in for the Unity player: it creates Boot with its two AudioSources, calls Start()
// once and OnGUI() once per frame, feeds mouse, keys and time from the commands typed on
// standard input, and prints what a frame drew (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    private const float FrameSeconds = 1f / 30f;

    private static Boot _boot;

    public static int Main(string[] args)
    {
        if (args.Length == 2 && args[0] == "--screen")
        {
            var size = args[1].Split('x');
            Screen.width = int.Parse(size[0]);
            Screen.height = int.Parse(size[1]);
        }

        _boot = new Boot { BGSound = new AudioSource(), SFXSound = new AudioSource() };
        Call("Start");

        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length > 0 && !Run(line))
                Console.WriteLine("unknown command: " + line);
        }
        return 0;
    }

    private static bool Run(string line)
    {
        var words = line.Split(' ', 2);
        var rest = words.Length > 1 ? words[1].Trim() : "";
        var numbers = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x, y, seconds;
        KeyCode key;
        switch (words[0])
        {
            case "click":
                if (numbers.Length != 2 || !TryNumber(numbers[0], out x) || !TryNumber(numbers[1], out y))
                    return false;
                Input.mousePosition = new Vector3(x, Screen.height - y, 0);
                Input.mouseButton0 = true;
                Frame();
                Input.mouseButton0 = false;
                Input.mouseButton0Released = true;
                Frame();
                Input.mouseButton0Released = false;
                Frame();
                return true;
            case "wait":
                if (numbers.Length != 1 || !TryNumber(numbers[0], out seconds))
                    return false;
                for (var i = 0; i < (int)System.Math.Round(seconds / FrameSeconds); i++)
                    Frame();
                return true;
            case "key":
                if (!Enum.TryParse(rest, out key))
                    return false;
                Input.heldKeys.Add(key);
                Frame();
                Input.heldKeys.Clear();
                return true;
            case "screen":
                Frame();
                foreach (var draw in GUI.drawn.Where(d => d.Contains(rest)))
                    Console.WriteLine(draw);
                return true;
            default:
                return false;
        }
    }

    private static bool TryNumber(string text, out float number)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    }

    // One frame: the engine calls OnGUI, then the clock moves on.
    private static void Frame()
    {
        if (Application.isQuitting)
            return;
        GUI.drawn.Clear();
        // Unity calls OnGUI several times in a frame, once for each GUI event such as layout and
        // repaint, but this player calls it just once.
        Call("OnGUI");
        // The clock moves a fixed 1/30 second per frame, so Time.time counts frames played,
        // whereas in Unity it follows real elapsed time.
        Time.time += FrameSeconds;
    }

    private static void Call(string method)
    {
        typeof(Boot).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(_boot, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
