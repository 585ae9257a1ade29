/*
 * Drives the game from text commands. Main prints what Host.Start returns, then passes each
 * console line to Host.Run and prints its reply, until Player.quit is set or input ends. Start
 * must come first: it installs Scenes.Build and the per-frame Frame hook on Player, then loads
 * scene 0. Run splits a line into words, and Command turns them into Player calls or reflective
 * component calls; any exception becomes a one-line error. All text collects in the shared printed
 * buffer, together with new Player.output entries (tracked by seen) and changes to the game's
 * message text (tracked by shown), and Take empties that buffer for each reply.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Console.Write(Host.Start());
        string line;
        // The loop stops either when a command's effects set Player.quit or when ReadLine returns
        // null at end of input. Replies are written without an extra newline because every
        // appended line already ends with one.
        while (!Player.quit && (line = Console.ReadLine()) != null)
            Console.Write(Host.Run(line));
    }
}

public static class Host
{
    /// <summary>
    /// Text gathered since the last Take; Take clears it, so each reply holds only what happened
    /// during that command.
    /// </summary>
    static readonly StringBuilder printed = new StringBuilder();
    /// <summary>
    /// How many Player.output entries have already been copied into printed.
    /// </summary>
    static int seen;
    /// <summary>
    /// Last message text reported by Frame; null while the message object is hidden, so the same
    /// text showing again is reported again.
    /// </summary>
    static string shown;

    public static string Start()
    {
        // The hooks are set before Load so that frames run during loading already report their
        // output. Setting seen to the current count skips output left over from earlier.
        Player.buildScene = Scenes.Build;
        Player.onFrame = Frame;
        Player.quit = false;
        seen = Player.output.Count;
        shown = null;
        Player.Load(0);
        return Take();
    }

    public static string Run(string line)
    {
        // A null separator array splits on any whitespace, and RemoveEmptyEntries drops runs of
        // spaces. A blank line runs nothing and only returns pending output.
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return Take();
        try
        {
            Command(words);
        }
        catch (Exception e)
        {
            printed.AppendLine("bad command: " + line + " (" + e.Message + ")");
        }
        return Take();
    }

    static void Command(string[] w)
    {
        switch (w[0])
        {
            case "wait":
                Player.Wait(Number(w[1]));
                break;
            case "tap":
                // Exactly two numeric words tap a screen point, as in "tap 3 4"; anything else is
                // read as an object path, as in "tap Canvas/2".
                if (w.Length == 3 && IsNumber(w[1]) && IsNumber(w[2])) Player.Tap(new Vector2(Number(w[1]), Number(w[2])));
                else Tap(Need(Join(w, 1, w.Length)));
                break;
            case "drag":
                // Numeric form "drag x0 y0 x1 y1 ...": press at the first point, move through each
                // following pair, then release. A trailing unpaired word is ignored because the
                // loop needs i + 1 < Length.
                if (IsNumber(w[1]))
                {
                    Player.Press(new Vector2(Number(w[1]), Number(w[2])));
                    for (int i = 3; i + 1 < w.Length; i += 2) Player.Move(new Vector2(Number(w[i]), Number(w[i + 1])));
                    Player.Release();
                    break;
                }
                // Named form: count the trailing numeric words, leaving at least w[0] and w[1],
                // then round down to an even count. For "drag Liem 1 2", n becomes 2, giving the
                // path "Liem" and one point (1, 2). With an odd count, the leftmost number stays
                // in the path.
                int n = 0;
                while (n < w.Length - 2 && IsNumber(w[w.Length - 1 - n])) n++;
                n -= n % 2;
                var points = new Vector2[n / 2];
                for (int i = 0; i < points.Length; i++)
                    points[i] = new Vector2(Number(w[w.Length - n + 2 * i]), Number(w[w.Length - n + 2 * i + 1]));
                Player.DragUI(Need(Join(w, 1, w.Length - n)), points);
                break;
            case "click":
                // "click path method [int]". The last word counts as an int argument only when
                // there are at least four words. For "click Map Open 2", m is 2, so the path is
                // "Map", the method is "Open" and arg is 2. In "click Map 5", the "5" is the
                // method name.
                bool withInt = w.Length > 3 && int.TryParse(w[w.Length - 1], out _);
                int m = withInt ? w.Length - 2 : w.Length - 1;
                Click(Need(Join(w, 1, m)), w[m], withInt ? int.Parse(w[w.Length - 1]) : 0);
                break;
            case "enable":
                Player.Enable(Need(Join(w, 1, w.Length)));
                break;
            case "key":
                // Only "escape" is recognised; any other key name does nothing, with no message.
                if (w[1] == "escape") Player.Key(KeyCode.Escape);
                break;
            case "restart":
                Player.quit = false;
                // The optional number accumulates in Player.offset across restarts. Scenes.Build
                // then builds the farm for index 1.
                Player.offset += w.Length > 1 ? Number(w[1]) : 0;
                Player.Load(1);
                break;
            case "lang":
                // Any word other than "vi" selects English.
                Application.systemLanguage = w[1] == "vi" ? SystemLanguage.Vietnamese : SystemLanguage.English;
                break;
            case "look":
                Look(Need(Join(w, 1, w.Length)));
                break;
            case "prefs":
                for (int i = 1; i < w.Length; i++)
                {
                    object v = PlayerPrefs.Peek(w[i]);
                    // Peek yields null for an absent key. Strings are quoted, and other values are
                    // formatted with the invariant culture, so decimals print with a dot.
                    string s = v == null ? "(none)" : v is string ? "\"" + v + "\"" : Convert.ToString(v, CultureInfo.InvariantCulture);
                    printed.AppendLine(w[i] + " = " + s);
                }
                break;
            default:
                printed.AppendLine("unknown command: " + w[0]);
                break;
        }
    }

    /// <summary>
    /// The first path segment is an object name and each later one is a child index, so
    /// "Canvas/3/0" means the first child of Canvas's fourth child. If GameObject.Find fails, the
    /// first object from Player.Objects() with exactly that name is used. An out-of-range index
    /// yields null, and a non-numeric segment throws from int.Parse.
    /// </summary>
    public static GameObject Find(string path)
    {
        var parts = path.Split('/');
        GameObject g = GameObject.Find(parts[0]);
        if (g == null)
            foreach (var o in Player.Objects())
                if (o.name == parts[0]) { g = o; break; }
        for (int i = 1; g != null && i < parts.Length; i++)
        {
            int k = int.Parse(parts[i]);
            g = k < g.transform.childCount ? g.transform.GetChild(k).gameObject : null;
        }
        return g;
    }

    static GameObject Need(string name)
    {
        var g = Find(name);
        // Throwing here makes Run report "bad command ... (no object ...)" instead of acting on
        // null.
        if (g == null) throw new Exception("no object " + name);
        return g;
    }

    static void Tap(GameObject g)
    {
        // Objects with a Collider2D are tapped at their world position. Others go through the UI
        // press, and the release is sent only when PressUI reports true.
        if (g.GetComponent<Collider2D>() != null) Player.Tap(g.transform.position);
        else if (Player.PressUI(g)) Player.ReleaseUI(g);
    }

    static void Click(GameObject g, string method, int arg)
    {
        // When Player.Shown is false, the click is dropped without any message.
        if (!Player.Shown(g)) return;
        // Searches every MonoBehaviour type in Filed's assembly for a public instance method of
        // that name declared on the type itself, with a component of that type on g. Only the
        // first match is invoked.
        foreach (var t in typeof(Filed).Assembly.GetTypes())
        {
            if (!typeof(MonoBehaviour).IsAssignableFrom(t)) continue;
            var m = t.GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            var c = m == null ? null : g.GetComponent(t);
            if (c == null) continue;
            var ps = m.GetParameters();
            object[] args = null;
            // A parameterless method gets null args. A single int parameter receives arg, and any
            // other single parameter receives a new PointerEventData. Methods with more parameters
            // also get null, and the resulting exception reaches Run's catch.
            if (ps.Length == 1) args = new object[] { ps[0].ParameterType == typeof(int) ? (object)arg : new PointerEventData() };
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                // Exceptions thrown inside the invoked method are logged to Player.output as type,
                // message and the trimmed first stack line. Player.Step still runs afterwards.
                var x = e.InnerException;
                string at = x.StackTrace == null ? "" : " (" + x.StackTrace.Split('\n')[0].Trim() + ")";
                Player.output.Add(x.GetType().Name + ": " + x.Message + at);
            }
            Player.Step();
            return;
        }
        throw new Exception("no method " + method + " on " + g.name);
    }

    static void Look(GameObject g)
    {
        var s = new StringBuilder(g.name);
        // A separate wording distinguishes an object whose own flag is on but has an inactive
        // ancestor.
        s.Append(g.activeSelf ? (g.activeInHierarchy ? ": active" : ": active (parent inactive)") : ": inactive");
        s.Append(", scale " + g.transform.localScale + ", position " + g.transform.position);
        var text = g.GetComponent<Text>();
        if (text != null) s.Append(", text \"" + text.text + "\"");
        var renderer = g.GetComponent<Renderer>();
        if (renderer != null) s.Append(", order " + renderer.sortingOrder);
        var audio = g.GetComponent<AudioSource>();
        if (audio != null) s.Append((audio.isPlaying ? ", audio playing" : ", audio stopped") + (audio.mute ? ", muted" : ""));
        var sr = g.GetComponent<SpriteRenderer>();
        if (sr != null) s.Append(", sprite " + Name(sr.sprite));
        var image = g.GetComponent<Image>();
        if (image != null) s.Append(", image " + Name(image.sprite) + " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        var slider = g.GetComponent<Slider>();
        if (slider != null) s.Append(", slider " + slider.value.ToString("0.00", CultureInfo.InvariantCulture) + " of " + slider.maxValue.ToString(CultureInfo.InvariantCulture));
        var skeleton = g.GetComponent<SkeletonAnimation>();
        if (skeleton != null) s.Append(", animation " + (skeleton.AnimationName ?? "none"));
        var animator = g.GetComponent<Animator>();
        if (animator != null)
        {
            s.Append(", animator");
            foreach (var b in animator.bools) s.Append(" " + b.Key + "=" + b.Value);
        }
        var names = new List<string>();
        // Children are listed as "index name", and the index is what a Find path segment expects.
        for (int i = 0; i < g.transform.childCount; i++) names.Add(i + " " + g.transform.GetChild(i).name);
        if (names.Count > 0) s.Append(", children: " + string.Join(", ", names));
        printed.AppendLine(s.ToString());
    }

    static string Name(Sprite sprite)
    {
        // The sprite's truth test is false for null, which prints "none".
        return sprite ? sprite.name : "none";
    }

    /// <summary>
    /// Runs on every frame through Player.onFrame. Besides flushing output, it prints the message
    /// text once each time it appears or changes while the message object is active in the
    /// hierarchy.
    /// </summary>
    static void Frame()
    {
        Flush();
        var lang = Language.instan;
        if (lang && lang.textAnim && lang.textAnim.activeInHierarchy)
        {
            string text = lang.textAnim.GetComponent<Text>().text;
            if (text != shown) printed.AppendLine("message: " + text);
            shown = text;
        }
        else shown = null;
    }

    static void Flush()
    {
        // If Player.output has shrunk, copying restarts from its first entry.
        if (seen > Player.output.Count) seen = 0;
        while (seen < Player.output.Count) printed.AppendLine(Player.output[seen++]);
    }

    static string Take()
    {
        Flush();
        string s = printed.ToString();
        printed.Clear();
        return s;
    }

    static string Join(string[] w, int from, int to)
    {
        // Joins words from index from up to but excluding to; for example,
        // Join(["tap","Canvas","x"], 1, 3) gives "Canvas x".
        return string.Join(" ", w, from, to - from);
    }

    static bool IsNumber(string s)
    {
        // The invariant culture makes "1.5" parse the same on every system; NumberStyles.Float
        // also allows a sign, an exponent and surrounding spaces.
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
    }

    static float Number(string s)
    {
        return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
    }
}
