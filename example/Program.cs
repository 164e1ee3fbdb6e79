// The start: does the engine's part for the game's scripts. It builds the levels as the scenes
// would, runs the frames from the lines typed on standard input and prints what the engine shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
    public static void Main() {
        Levels.Register();
        Host.Load(0);
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
            Step(line);
    }

    /// <summary>
    /// Runs one line: an optional frame count (default 1), then what is held in those frames: key
    /// names, click:X,Y (a click in the first frame, GUI pixels from the top left) and mouse:DX,DY.
    /// A word it does not know is reported and the line skipped. Ends with one status line: each
    /// object with its position, and its turn in degrees once it has turned.
    /// </summary>
    public static void Step(string line) {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int frames = 1;
        if (words.Count > 0 && int.TryParse(words[0], out frames))
            words.RemoveAt(0);
        else
            frames = 1;
        var keys = new List<KeyCode>();
        Vector2? click = null;
        var mouse = new Vector2();
        foreach (var word in words) {
            if (Enum.IsDefined(typeof(KeyCode), word))
                keys.Add(Enum.Parse<KeyCode>(word));
            else if (word.StartsWith("click:") && TryPoint(word.Substring(6), out var point))
                click = point;
            else if (word.StartsWith("mouse:") && TryPoint(word.Substring(6), out point))
                mouse = point;
            else {
                Console.WriteLine("unknown input: " + word + " (line skipped)");
                return;
            }
        }
        for (int i = 0; i < frames && !Host.quit; i++)
            Host.Frame(keys, i == 0 ? click : null, mouse);
        Console.WriteLine("frame " + Host.frameCount + ": " + string.Join(", ",
            Host.objects.Where(o => o.transform.parent == null).Select(o => o.name + " " + o.transform.position
                + (o.transform.localEulerAngles.magnitude > 0 ? " turned " + o.transform.localEulerAngles : ""))));
    }

    static bool TryPoint(string text, out Vector2 point) {
        var parts = text.Split(',');
        point = new Vector2();
        return parts.Length == 2
            && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out point.x)
            && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out point.y);
    }
}
