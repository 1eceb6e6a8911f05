// Stand-in for the Unity player: registers the scenes, prefabs and level data and runs typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: registers the scenes, prefabs and level data, then runs typed
/// commands (tap, turn, slide, wait, load, show, quit) against the engine stand-in.
/// </summary>
public static partial class Host
{
    /// <summary>
    /// Parsing command numbers and printing values with the invariant culture keeps "2.5" meaning
    /// two and a half, and printed the same way, whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    /// <summary>
    /// These are the only names load accepts, and each has a builder registered in Boot.
    /// </summary>
    static readonly string[] SceneNames = { "MainMenu", "GamePlay", "InAppTest" };
    // Set by the scene builders, so a command that loads a scene runs one more frame.
    static bool loaded;
    // Console.SetOut wraps the writer it is given, so Main keeps its own.
    static LogWriter log;

    public static void Main()
    {
        // From here on every Console.WriteLine goes through LogWriter, which folds a run of
        // identical lines into one line and a count.
        Console.SetOut(log = new LogWriter(Console.Out));
        Console.WriteLine("This program stands in for the Unity player: it runs the game's scripts on the engine stand-in.");
        Console.WriteLine("The scenes made in the Unity editor are built in code. Commands: tap, turn, slide, wait, load, show, quit.");
        Boot(Path.Combine(Directory.GetCurrentDirectory(), "savedata.json"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Flushing writes any pending "(n more times)" line and forgets the last line, so a
            // repeat count from the previous command lands before this command's echo, and the
            // echo never folds into earlier output.
            Console.Out.Flush();
            // The console does not show piped input, so it is echoed to keep the transcript
            // readable; typed input is already on screen.
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            // Run returns false once the engine has a quit request, and Main then leaves without
            // quitting a second time.
            if (!Run(line))
            {
                return;
            }
        }
        // End of input quits through the same call the quit command uses.
        Application.Quit();
    }

    /// <summary>
    /// Order matters here: Level looks prefabs up in P by name, so BuildPrefabs must fill P before
    /// the level assets are made, and the scenes and assets are registered before the first
    /// LoadScene.
    /// </summary>
    public static void Boot(string savePath)
    {
        PlayerPrefs.FilePath = savePath;
        Engine.Reset();
        Engine.RegisterScene("MainMenu", MainMenuScene);
        Engine.RegisterScene("GamePlay", GamePlayScene);
        Engine.RegisterScene("InAppTest", () =>
        {
            // Setting loaded tells Step that a scene was just built, so it runs a second frame.
            loaded = true;
            Go("KTInAppTest", null).AddComponent<KTInAppTestCS>();
        });
        Engine.Build(BuildPrefabs);
        // Every level world 1 lists, repeating the ten layouts in order.
        for (int i = 0; i < Common.SizeLevelInWorld; i++)
        {
            // With ten layouts, Level11 (i = 10) gets layout 10 % 10 = 0, the same as Level1, and
            // Level23 gets layout 2.
            Engine.RegisterAsset("LevelData/Level" + (i + 1), Level(Levels[i % Levels.Length]));
        }
        Engine.RegisterAsset("BackupLevel/Level1", Level(Levels[0]));
        SceneManager.LoadScene("MainMenu");
        // This frame builds the main menu, and because its builder sets loaded, Step runs a second
        // frame.
        Step();
    }

    public static bool Run(string line)
    {
        // Splitting on a null separator breaks on any whitespace and drops empty entries, so "
        // turn   Laser 90 " gives turn, Laser and 90. A blank line skips the switch and only
        // advances a frame.
        var w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length > 0)
        {
            var arg = string.Join(" ", w.Skip(1));
            float num = 0;
            // The last word counts as a number only when there are at least two words and it
            // parses as a float. For "turn Laser 90", num is 90 and name is Laser; "tap Level 7"
            // also has a number, which gives name "Level".
            bool hasNum = w.Length > 1 && float.TryParse(w[w.Length - 1], NumberStyles.Float, Inv, out num);
            // A name runs to the last word when a number follows it.
            var name = hasNum ? string.Join(" ", w.Skip(1).Take(w.Length - 2)) : arg;
            switch (w[0])
            {
                case "tap":
                    // Tap gets the whole argument rather than name, because button names such as
                    // "Level 7" or "World 2" end in a number that belongs to the name.
                    Tap(arg);
                    break;
                case "turn":
                    Turn(name, num, hasNum);
                    break;
                case "slide":
                    // Only objects carrying a Slider match. A slider that is found but has no
                    // trailing number still gets the message below.
                    var s = Find(name, g => g.GetComponent<Slider>() != null);
                    if (s != null && hasNum)
                    {
                        s.GetComponent<Slider>().value = num;
                    }
                    else
                    {
                        Console.WriteLine("No active slider named '" + name + "' (slide NAME VALUE)");
                    }
                    break;
                case "wait":
                    // This takes exactly one number: "wait 2" waits two seconds, while "wait 2 3"
                    // or "wait x" print the usage.
                    if (hasNum && w.Length == 2)
                    {
                        Engine.Wait(num);
                    }
                    else
                    {
                        Console.WriteLine("Usage: wait SECONDS");
                    }
                    break;
                case "load":
                    // The match is exact and case-sensitive, so "load gameplay" is refused.
                    if (SceneNames.Contains(arg))
                    {
                        SceneManager.LoadScene(arg);
                    }
                    else
                    {
                        Console.WriteLine("Unknown scene '" + arg + "' (" + string.Join(", ", SceneNames) + ")");
                    }
                    break;
                case "show":
                    Console.Out.Flush();
                    // Past the log writer, so repeated lines of the tree stay.
                    (log != null ? log.Inner : Console.Out).Write(Show());
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("Unknown command '" + w[0] + "' (tap, turn, slide, wait, load, show, quit)");
                    break;
            }
        }
        // Every input line, even a blank or unknown one, advances at least one frame before the
        // quit check.
        Step();
        return !Engine.QuitRequested;
    }

    static void Step()
    {
        // loaded is cleared before the frame so that only a scene built during this frame triggers
        // the extra one.
        loaded = false;
        Engine.Frame();
        if (loaded)
        {
            // The new scene starts, and copies of kept objects destroy themselves.
            loaded = false;
            Engine.Frame();
        }
    }

    /// <summary>
    /// Tap tries three targets in order: an active button, whose onClick is invoked directly; then
    /// a GUI label; then any active object, pressed and released at its position.
    /// </summary>
    static void Tap(string name)
    {
        // The popup shade covers the screen: while it is up only the popups' buttons take a tap.
        var pm = PopupManager.Instance;
        // Without a PopupManager, or with its shade hidden, nothing counts as shaded.
        bool shaded = pm != null && pm.BgPopup.gameObject.activeInHierarchy;
        // GetComponentInParent also checks the object itself, so a button counts as a popup button
        // when it or any ancestor holds the PopupManager.
        var b = Find(name, g => g.GetComponent<Button>() != null && (!shaded || g.GetComponentInParent<PopupManager>() != null));
        if (b != null)
        {
            // In the editor the zoom is hooked to the button's press and release.
            var zoom = b.GetComponent<AnimationZoomInOut>();
            if (zoom != null)
            {
                zoom.ZoomIn();
                zoom.ZoomOut();
            }
            // The click goes straight to the listeners; no pointer events are raised for a button.
            b.GetComponent<Button>().onClick.Invoke();
            return;
        }
        if (!shaded && Engine.GuiLabels.Contains(name))
        {
            Engine.ClickGui(name);
            return;
        }
        // While shaded, any name that is not a popup button ends at the message below.
        var o = shaded ? null : Find(name);
        if (o == null)
        {
            Console.WriteLine("No active button or object named '" + name + "'");
            return;
        }
        // The press and the release each get their own frame, so scripts that read the pointer see
        // the press before the release.
        Engine.PointerDown(o.transform.position);
        Engine.Frame();
        Engine.PointerUp();
        Engine.Frame();
    }

    /// <summary>
    /// Turn drags the pointer round the object on a circle of radius 0.5, in steps of at most 1.5
    /// degrees; positive degrees go counter-clockwise.
    /// </summary>
    static void Turn(string name, float degrees, bool hasNum)
    {
        var o = Find(name);
        if (o == null || !hasNum)
        {
            Console.WriteLine(hasNum ? "No active object named '" + name + "'" : "Usage: turn NAME DEGREES");
            return;
        }
        Vector2 c = o.transform.position;
        // For 90 degrees, 90 / 1.5 = 60, less 0.001, gives a ceiling of 60 steps of 1.5. For 91 it
        // gives 61 steps of about 1.49. For 0 the ceiling of -0.001 is 0, which is raised to one
        // step. The 0.001 keeps an exact multiple from rounding up to an extra step through float
        // error.
        int n = Math.Max(1, (int)Math.Ceiling(Math.Abs(degrees) / 1.5f - 0.001f));
        // The drag starts due right of the centre, at angle 0.
        Engine.PointerDown(c + new Vector2(0.5f, 0));
        Engine.Frame();
        for (int i = 1; i <= n; i++)
        {
            // At i = n the angle is the full request, so the pointer always ends exactly on it.
            float a = degrees * i / n * MathF.PI / 180;
            Engine.PointerMove(c + new Vector2(MathF.Cos(a), MathF.Sin(a)) * 0.5f);
            Engine.Frame();
        }
        Engine.PointerUp();
        Engine.Frame();
    }

    // Active objects in tree order, without hidden ones.
    static IEnumerable<GameObject> Active(Transform t)
    {
        var g = t.gameObject;
        // An inactive or flagged object hides its whole subtree, because its children are never
        // visited.
        if (!g.activeSelf || g.hideFlags != HideFlags.None)
        {
            yield break;
        }
        yield return g;
        for (int i = 0; i < t.childCount; i++)
        {
            foreach (var c in Active(t.GetChild(i)))
            {
                yield return c;
            }
        }
    }

    /// <summary>
    /// This returns the first match in depth-first order over the roots, or null when nothing
    /// matches. The "(Clone)" form lets "tap Coin" find an instantiated "Coin(Clone)".
    /// </summary>
    static GameObject Find(string name, Func<GameObject, bool> ok = null)
    {
        return Engine.Roots.ToList().SelectMany(r => Active(r.transform))
            .FirstOrDefault(g => (g.name == name || g.name == name + "(Clone)") && (ok == null || ok(g)));
    }

    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (var r in Engine.Roots.ToList())
        {
            Tree(sb, r.transform, 0);
        }
        return sb.ToString();
    }

    static void Tree(StringBuilder sb, Transform t, int depth)
    {
        var g = t.gameObject;
        if (!g.activeSelf || g.hideFlags != HideFlags.None)
        {
            return;
        }
        // Each level of depth indents by two spaces.
        sb.Append(' ', depth * 2).Append(g.name);
        var text = g.GetComponent<Text>();
        if (text != null)
        {
            sb.Append(" \"").Append(text.text).Append('"');
        }
        var sr = g.GetComponent<SpriteRenderer>();
        if (sr != null && sr.enabled && sr.sprite != null)
        {
            sb.Append(" [").Append(sr.sprite.name).Append(']');
        }
        var img = g.GetComponent<Image>();
        // An image's sprite is printed only while its alpha is above zero, but a fill below 1 is
        // printed even when the image is invisible.
        if (img != null && img.sprite != null && img.color.a > 0)
        {
            sb.Append(" [").Append(img.sprite.name).Append(']');
        }
        if (img != null && img.fillAmount < 1)
        {
            sb.Append(" fill ").Append(F(img.fillAmount));
        }
        var slider = g.GetComponent<Slider>();
        if (slider != null)
        {
            sb.Append(" value ").Append(F(slider.value));
        }
        var lr = g.GetComponent<LineRenderer>();
        if (lr != null)
        {
            sb.Append(" line");
            for (int i = 0; i < lr.positionCount; i++)
            {
                var p = lr.GetPosition(i);
                sb.Append(" (").Append(F(p.x)).Append(", ").Append(F(p.y)).Append(')');
            }
        }
        // UI objects, whose transform is a RectTransform, print no position or angle.
        if (!(t is RectTransform))
        {
            var p = t.position;
            sb.Append(" at (").Append(F(p.x)).Append(", ").Append(F(p.y)).Append(") angle ").Append(F(Angle(t.eulerAngles.z)));
        }
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++)
        {
            Tree(sb, t.GetChild(i), depth + 1);
        }
    }

    // An angle in -180..180, as turns count it.
    static float Angle(float z)
    {
        // Rounding comes first, so 359.996 becomes 360 and then 0. C# % keeps the sign: 270 gives
        // -90, -270 stays -270 and then becomes 90, and -180 becomes 180.
        z = (float)Math.Round(z, 2) % 360;
        return z > 180 ? z - 360 : z <= -180 ? z + 360 : z;
    }

    /// <summary>
    /// At most two decimals are printed and trailing zeros are dropped: 1.5 prints "1.5" and 2.004
    /// prints "2".
    /// </summary>
    static string F(float v)
    {
        // Adding 0 turns -0 into 0.
        return ((float)Math.Round(v, 2) + 0f).ToString("0.##", Inv);
    }

    // Prints a line the first time it comes in a row, then how many more times it came.
    sealed class LogWriter : TextWriter
    {
        /// <summary>
        /// The wrapped writer; show writes through Inner so the tree bypasses the folding.
        /// </summary>
        readonly TextWriter o;
        public TextWriter Inner => o;
        /// <summary>
        /// Characters of the current line that has not yet ended.
        /// </summary>
        readonly StringBuilder line = new StringBuilder();
        /// <summary>
        /// The last line printed; it is null after Flush, so the next line always prints.
        /// </summary>
        string last;
        /// <summary>
        /// How many more times last has come since it was printed.
        /// </summary>
        int repeats;

        public LogWriter(TextWriter o)
        {
            this.o = o;
        }

        public override Encoding Encoding => o.Encoding;

        /// <summary>
        /// Only Write(char) is overridden, so TextWriter's other Write methods end here one
        /// character at a time and all output is folded. Text with no newline yet stays buffered.
        /// </summary>
        public override void Write(char c)
        {
            if (c != '\n')
            {
                line.Append(c);
                return;
            }
            // Trimming '\r' makes a CRLF line equal to the same line ended by LF. For "A", "A",
            // "A", "B", A prints, the count reaches 2, and B first prints "  (2 more times)" and
            // then B.
            var s = line.ToString().TrimEnd('\r');
            line.Clear();
            if (s == last)
            {
                repeats++;
                return;
            }
            // Flush writes the count for the previous run before the new line appears.
            Flush();
            o.WriteLine(s);
            last = s;
        }

        public override void Flush()
        {
            if (repeats > 0)
            {
                o.WriteLine("  (" + repeats + " more times)");
            }
            repeats = 0;
            last = null;
            o.Flush();
        }
    }
}
