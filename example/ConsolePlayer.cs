// The host's part: a console "Unity player" that boots the game and takes typed commands (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class ConsolePlayer
{
    public static void Main(string[] args)
    {
        // Arguments are scanned in pairs: --platform followed by a RuntimePlatform name, matched
        // case-insensitively, sets Application.platform before boot. A trailing --platform with no
        // value is skipped by the i + 1 bound, and an unknown name throws.
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--platform")
                Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1], true);
        // The game's assembly is the one that holds SingleInstance<>, and show later looks its
        // classes up in the same place.
        Player.Boot(typeof(SingleInstance<>).Assembly);
        Player.Frame();
        string line;
        // The loop ends at the end of input, at quit, or once Application.isQuitting is set.
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped with no echo and no frame.
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            if (line == "quit")
                break;
            try
            {
                // At most three words come out: the command, the argument, and the rest with its
                // spaces kept, so "type Root/Input hello world" gives the rest "hello world".
                Run(line.Split(new[] { ' ' }, 3));
            }
            catch (Exception e)
            {
                // Show is called through reflection, which wraps whatever it throws; the inner
                // exception carries the game's own message.
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Console.WriteLine("error: " + e.Message);
            }
            // A frame runs after every command, including ones that failed.
            Player.Frame();
        }
    }

    static void Run(string[] w)
    {
        string arg = w.Length > 1 ? w[1] : null;
        string rest = w.Length > 2 ? w[2] : null;
        switch (w[0])
        {
            case "show":
                Type type = typeof(SingleInstance<>).Assembly.GetType(arg);
                if (type == null)
                    throw new ArgumentException("no class " + arg);
                type.GetMethod("Show", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Invoke(null, null);
                break;
            case "click": Object(arg).SendMessage("OnClick"); break;
            case "press": Object(arg).SendMessage("OnPress", true); break;
            case "release": Object(arg).SendMessage("OnPress", false); break;
            case "hover":
                // Only a rest of exactly "on" counts as true, so "hover X" on its own sends false
                // to both.
                Object(arg).SendMessage("OnHover", rest == "on");
                Object(arg).SendMessage("OnTooltip", rest == "on");
                break;
            case "type":
                UIInput input = Object(arg).GetComponent<UIInput>();
                input.value = rest ?? "";
                break;
            case "send":
                // send looks the target up with GameObject.Find rather than Player.Find and passes
                // at most one string: "send Root Msg a b" calls Msg with "a b".
                string[] parts = (rest ?? "").Split(new[] { ' ' }, 2);
                GameObject target = GameObject.Find(arg);
                if (target == null)
                    throw new ArgumentException("no object " + arg);
                target.SendMessage(parts[0], parts.Length > 1 ? parts[1] : null);
                break;
            case "key":
                if (arg != "escape")
                    throw new ArgumentException("the only key is escape");
                // Escape is held for exactly one frame and then released.
                Player.HoldKey(KeyCode.Escape, true);
                Player.Frame();
                Player.HoldKey(KeyCode.Escape, false);
                break;
            case "pause": Player.Pause(true); break;
            case "resume": Player.Pause(false); break;
            case "wait":
                // Real time passes too, so that the server's replies come in meanwhile.
                for (float t = float.Parse(arg, CultureInfo.InvariantCulture); t > 0f; t -= 1f / 30f)
                {
                    // Each step lasts 1/30 s with a 33 ms sleep, and the last frame takes the
                    // remainder, so "wait 0.05" runs a frame of 1/30 s and then one of about 1/60
                    // s.
                    System.Threading.Thread.Sleep(33);
                    Player.Frame(Math.Min(t, 1f / 30f));
                }
                break;
            case "tree":
                // With no argument, every active root is printed; with an argument, only that
                // object's subtree is printed.
                foreach (GameObject root in arg == null ? Player.Roots.Where(r => r.activeSelf) : new[] { Object(arg) })
                    Print(root.transform, "");
                break;
            default:
                throw new ArgumentException("unknown command " + w[0]);
        }
    }

    static GameObject Object(string path)
    {
        GameObject go = path == null ? null : Player.Find(path);
        if (go == null)
            throw new ArgumentException("no active object " + path);
        return go;
    }

    static void Print(Transform t, string indent)
    {
        string line = indent + t.gameObject.name;
        UILabel label = t.GetComponent<UILabel>();
        if (label != null)
            line += " \"" + label.text + "\"";
        UISprite sprite = t.GetComponent<UISprite>();
        if (sprite != null)
            line += " [" + sprite.spriteName + "]";
        Console.WriteLine(line);
        // Inactive children are skipped along with their whole subtree, and each level indents two
        // more spaces.
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf)
                Print(t.GetChild(i), indent + "  ");
    }
}
