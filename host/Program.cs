// The host example: plays the engine's part at start. It creates the boot object carrying
// ApplicationScene, as Unity's boot scene would, runs frames, feeds input and shows the screen as
// text. Commands come from standard input, one a line; see README.md.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        // The invariant culture keeps the numbers printed by Print the same on every machine.
        // UTF-8 output lets non-ASCII names and texts reach the console intact.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = Encoding.UTF8;

        // One frame runs before focus is reported and one after, and only then is "ready" printed.
        // A script reading the output can start sending commands once it sees that line.
        new GameObject("ApplicationScene").AddComponent<ApplicationScene>();
        Frames(EnginePlayer.FrameTime);
        // Unity reports focus to a player that has just started.
        EnginePlayer.Focus(true);
        Frames(EnginePlayer.FrameTime);
        Console.WriteLine("ready");

        string line;
        // The loop ends on end of input, when the game itself has asked to quit, or when Run
        // returns false for the quit command. QuitRequested is checked first, so no further line
        // is read once the game has asked to quit.
        while (!EnginePlayer.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without being echoed.
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            // Each command is echoed after "$ " so the transcript shows which command produced
            // which output lines.
            Console.WriteLine("$ " + line);
            // Removing empty entries lets words be separated by runs of spaces. The line is
            // non-empty after trimming, so words[0] always exists.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A failing command, such as a missing argument, a number that cannot be parsed or an
            // unknown key name, only prints its message, and reading continues with the next line.
            try
            {
                if (!Run(words))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        // "quit" is printed only when the game asked to quit, not after the quit command or end of
        // input. The exit code is 0 in every case.
        if (EnginePlayer.QuitRequested)
        {
            Console.WriteLine("quit");
        }
        return 0;
    }

    /// <summary>
    /// This is read once, when the type is first used. Any value other than exactly "1" runs frames
    /// without waiting for the clock.
    /// </summary>
    static readonly bool realTime = Environment.GetEnvironmentVariable("GAME_REALTIME") == "1";

    // Runs frames for that much game time, as fast as the machine can, or with GAME_REALTIME=1
    // each frame waiting for the clock, as the engine's player does.
    static void Frames(float seconds)
    {
        if (!realTime)
        {
            EnginePlayer.Run(seconds);
            return;
        }
        // The clock is read from where this run starts, so a pause between commands never lets game
        // time catch up by running ahead of the clock.
        var clock = System.Diagnostics.Stopwatch.StartNew();
        // Frames of FrameTime are stepped until the running total reaches seconds, so a span
        // between whole frames is rounded up. For example, if FrameTime were 0.02, "wait 0.05"
        // would step at 0, 0.02 and 0.04, three frames in all. The loop also stops early if the
        // game asks to quit.
        for (float time = 0; time < seconds && !EnginePlayer.QuitRequested; time += EnginePlayer.FrameTime)
        {
            // A frame starts once the clock has passed its time, by a hair more each second, so a
            // span measured on the clock is never shorter than the same span of game time.
            System.Threading.Thread.Sleep(Math.Max(0, (int)((time + EnginePlayer.FrameTime) * 1001 - clock.ElapsedMilliseconds)));
            EnginePlayer.Step(EnginePlayer.FrameTime);
        }
    }

    static bool Run(string[] words)
    {
        // The first word picks the command and the rest are its arguments. A missing argument
        // throws and is reported by the catch in Main.
        switch (words[0])
        {
            case "tree":
                // With a name, only that object's subtree is printed. Without one, every root is
                // printed, followed by the pending local notifications on one line joined by " |
                // ".
                if (words.Length > 1)
                {
                    var root = EnginePlayer.Find(words[1]);
                    if (root == null)
                    {
                        Console.WriteLine("not found: " + words[1]);
                    }
                    else
                    {
                        Print(root.transform, 0);
                    }
                }
                else
                {
                    foreach (var root in EnginePlayer.Roots)
                    {
                        Print(root.transform, 0);
                    }
                    if (WJUtils.LocalNotifications.Count > 0)
                    {
                        Console.WriteLine("reminders text=\"" + string.Join(" | ", WJUtils.LocalNotifications) + "\"");
                    }
                }
                break;
            case "click":
                var target = EnginePlayer.Find(words[1]);
                // Click reports whether the target took the click. Either way one frame runs, so
                // the click's effects appear in the next tree.
                Console.WriteLine(target == null ? "not found: " + words[1] : EnginePlayer.Click(target) ? "clicked" : "inactive: " + words[1]);
                Frames(EnginePlayer.FrameTime);
                break;
            case "type":
                var field = EnginePlayer.Find(words[1]);
                var input = field == null ? null : field.GetComponent<InputField>();
                Console.WriteLine(input == null ? "not found: " + words[1] : "typed");
                if (input != null)
                {
                    // Words after the field name are rejoined with single spaces, so runs of
                    // spaces in the typed text become one. With no text the field is cleared.
                    input.text = words.Length > 2 ? string.Join(" ", words, 2, words.Length - 2) : "";
                }
                Frames(EnginePlayer.FrameTime);
                break;
            case "wait":
                Frames(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "key":
                // The key name must match a KeyCode member name exactly, including case, or
                // Enum.Parse throws.
                EnginePlayer.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Frames(EnginePlayer.FrameTime);
                break;
            case "focus":
                // Any word other than "on" counts as off.
                EnginePlayer.Focus(words[1] == "on");
                Frames(EnginePlayer.FrameTime);
                break;
            case "drag":
                // A one-finger drag starts at (400, 400) and moves by the given x and y in total.
                Gesture(new Vector2(400, 400), null, new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)), 0);
                break;
            case "pinch":
                // The fingers start 200 apart. A positive spread moves them apart by that much
                // overall, and a negative one brings them together.
                Gesture(new Vector2(300, 400), new Vector2(500, 400), Vector2.zero, float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "quit":
                // Returning false breaks the read loop in Main.
                return false;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    // One or two fingers touch down, move over five frames (the first by delta, the two apart by
    // spread) and lift.
    static void Gesture(Vector2 first, Vector2? second, Vector2 delta, float spread)
    {
        const int steps = 5;
        // The loop runs seven frames. Frame 0 is Began with no movement, frames 1 to 5 are Moved
        // with one fifth of the motion each, and frame 6 is Ended at the final position.
        for (int i = 0; i <= steps + 1; i++)
        {
            TouchPhase phase = i == 0 ? TouchPhase.Began : i > steps ? TouchPhase.Ended : TouchPhase.Moved;
            // For example, "drag 100 0" moves 20 on each Moved frame and ends at (500, 400).
            Vector2 move = i == 0 || i > steps ? Vector2.zero : delta / steps;
            // For example, "pinch 100" gives half = 10, so the first finger moves left by 10 and
            // the second right by 10 each Moved frame. The gap widens from 200 to 300.
            float half = i == 0 || i > steps ? 0 : spread / steps / 2;
            first += move - new Vector2(half, 0);
            var touches = new Touch[second.HasValue ? 2 : 1];
            touches[0] = new Touch { fingerId = 0, position = first, deltaPosition = move - new Vector2(half, 0), phase = phase };
            if (second.HasValue)
            {
                second = second.Value + new Vector2(half, 0);
                touches[1] = new Touch { fingerId = 1, position = second.Value, deltaPosition = new Vector2(half, 0), phase = phase };
            }
            EnginePlayer.SetTouches(touches);
            Frames(EnginePlayer.FrameTime);
        }
    }

    static void Print(Transform transform, int depth)
    {
        // activeSelf is enough here because the recursion never descends below an inactive object.
        // Its whole subtree is left out, even children that are active themselves.
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        var text = new StringBuilder(new string(' ', depth * 2)).Append(transform.name);
        // Only objects that are not UI print a world position. UI objects print only their
        // components.
        if (!(transform is RectTransform))
        {
            var p = transform.position;
            text.Append(string.Format(CultureInfo.InvariantCulture, " pos=({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z));
        }
        // Each component adds its fields in component order, and the first matching case wins.
        // Toggle is a Selectable, so its case must stay above the Selectable case or toggles would
        // print only interactable.
        foreach (var component in transform.GetComponents<Component>())
        {
            switch (component)
            {
                case Text t:
                    text.Append(" text=\"").Append(t.text).Append('"');
                    break;
                case TMPro.TextMeshPro t:
                    text.Append(" text=\"").Append(t.text).Append('"');
                    break;
                case Image i:
                    text.Append(" sprite=").Append(i.sprite ? i.sprite.name : "none");
                    // Fill is printed only when it is below 1, keeping full images short.
                    if (i.fillAmount < 1)
                    {
                        text.Append(string.Format(CultureInfo.InvariantCulture, " fill={0:0.##}", i.fillAmount));
                    }
                    break;
                case Toggle t:
                    // For toggles, interactable is printed only when it is false.
                    text.Append(" isOn=").Append(t.isOn).Append(t.interactable ? "" : " interactable=False");
                    break;
                case Selectable s:
                    text.Append(" interactable=").Append(s.interactable);
                    break;
                case Camera c:
                    text.Append(string.Format(CultureInfo.InvariantCulture, " size={0:0.##}", c.orthographicSize));
                    break;
                case AudioSource a:
                    text.Append(" audio=").Append(a.lastPlayed).Append(a.isPlaying ? " playing" : "");
                    break;
            }
        }
        Console.WriteLine(text.ToString());
        // Children print in sibling order, each level indented two more spaces.
        for (int i = 0; i < transform.childCount; i++)
        {
            Print(transform.GetChild(i), depth + 1);
        }
    }
}
