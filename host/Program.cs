/*
 * Runs the game from the console. Main takes its three options, each from a command-line flag or
 * else an environment variable, and hands them to HostProgram.Setup, which resets the engine and
 * gestures, points PlayerPrefs, GameServer and IAP at their folders, registers the scenes, builds
 * the prefabs and loads Intro. Main then passes each input line to Execute, which maps the first
 * word to a gesture, a control press, typed text, a dialog answer, a key or a pause, and then
 * steps a few frames of fixed length. Find resolves slash paths over the engine's root objects,
 * and Show prints the active hierarchy as indented text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start: options, then the player's input lines until quit, the end of input or the game quitting.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // With no options, the server folder falls back to the prefs folder, which falls back
            // to the program's base directory, so everything ends up in one folder.
            string prefs = Option(args, "--prefs", "MD5_PREFS") ?? AppContext.BaseDirectory;
            string server = Option(args, "--server", "MD5_SERVER") ?? prefs;
            string lang = Option(args, "--lang", "MD5_LANG") ?? "English";
            // Enum.Parse matches the language name without regard to case, so "german" works; an
            // unknown name throws before any setup is done.
            HostProgram.Setup(prefs, server, (SystemLanguage)Enum.Parse(typeof(SystemLanguage), lang, true));
            string line;
            // The loop ends when input runs out (ReadLine returns null) or when Execute returns
            // false; Execute does all the work, so the body is empty.
            while ((line = Console.ReadLine()) != null && HostProgram.Execute(line))
            {
            }
            // the engine writes the prefs when the application ends
            PlayerPrefs.Save();
        }

        private static string Option(string[] args, string name, string variable)
        {
            int i = Array.IndexOf(args, name);
            // The flag wins over the variable. For args { "--lang", "German" }, i is 0 and 1 < 2,
            // so the result is "German". A flag given as the last argument has no value after it,
            // so the variable is used instead, and that may be null, which is why Main falls back
            // with ??.
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable(variable);
        }
    }

    /// <summary>
    /// The engine's part: registers the scenes, steps frames at a fixed step and delivers the player's input
    /// (one line a command) through the stand-ins' driver entries. Tests drive it the same way.
    /// </summary>
    public static class HostProgram
    {
        /// <summary>
        /// Each frame is 1/30 s, so "wait 1" runs round(1 / 0.0333) = 30 frames.
        /// </summary>
        public const float Step = 1f / 30f;

        /// <summary>Frames run after each command, so handlers called by name (Invoke) run.</summary>
        private const int FramesPerCommand = 2;

        /// <summary>
        /// Starts afresh at the Intro scene, with the PlayerPrefs (and store records) and server folders and the system language;
        /// counts the start in the prefs' OpenCount.
        /// </summary>
        public static void Setup(string prefsFolder, string serverFolder, SystemLanguage language)
        {
            Engine.Reset();
            // Both resets come first, so a repeated Setup starts with no objects or gesture
            // handlers left over.
            Gesture.Reset();
            Directory.CreateDirectory(prefsFolder);
            Directory.CreateDirectory(serverFolder);
            PlayerPrefs.Folder = prefsFolder;
            GameServer.Folder = serverFolder;
            // CreateDirectory does nothing when the folder already exists. IAP shares the prefs
            // folder, so the store's records sit beside the prefs.
            IAP.Folder = prefsFolder;
            // OpenCount goes up before any scene loads, so Intro's scripts already see this start
            // counted.
            PlayerPrefs.SetInt(PlayerPrefsKeys.OpenCount.ToString(), PlayerPrefs.GetInt(PlayerPrefsKeys.OpenCount.ToString()) + 1);
            Application.systemLanguage = language;
            Engine.RegisterScene("Intro", Scenes.Intro);
            Engine.RegisterScene("GamePlay", Scenes.GamePlay);
            // The prefabs are built before Intro loads, because scene tables may refer to them as
            // $Name.
            Prefabs.Build();
            Engine.LoadScene("Intro");
            // One frame runs before the first command is read, so Intro has started up by then.
            Frames(1);
        }

        /// <summary>
        /// Runs one input line, then a few frames (none after pause: a paused app runs no frames); false when the
        /// program ends (quit, or the game quit).
        /// </summary>
        public static bool Execute(string line)
        {
            // Empty entries are dropped, so extra spaces don't shift the word positions; a blank
            // line does nothing and keeps the program running.
            var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            // rest keeps its inner spaces. For "type Root/Field hello world", rest is "Root/Field
            // hello world", and the type case below cuts off the path to leave "hello world".
            string rest = line.Trim().Substring(words[0].Length).Trim();
            try
            {
                switch (words[0])
                {
                    case "tap":
                        Gesture.RaiseShortTap(Point(words, 1));
                        break;
                    case "longtap":
                        Gesture.RaiseLongTap(Point(words, 1));
                        break;
                    case "drag":
                        // A drag reads its start from words 1 and 2 and its end from words 3 and
                        // 4.
                        Gesture.RaiseDrag(Point(words, 1), Point(words, 3));
                        break;
                    case "press":
                        // The whole rest is the path, so names with spaces work; an object with no
                        // AutoSpriteControlBase gives a NullReferenceException, which is caught
                        // below.
                        Find(rest).GetComponent<AutoSpriteControlBase>().Press();
                        break;
                    case "type":
                        Find(words[1]).GetComponent<UITextField>().Text = rest.Substring(words[1].Length).Trim();
                        break;
                    case "answer":
                        EtceteraAndroid.Answer(rest);
                        break;
                    case "cancel":
                        EtceteraAndroid.Cancel();
                        break;
                    case "key":
                        // A key name such as "escape" is matched without regard to case.
                        Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                        break;
                    case "pause":
                        Engine.SendApplicationPause(true);
                        // No frames run here; the next "resume" runs them.
                        return true;
                    case "resume":
                        Engine.SendApplicationPause(false);
                        break;
                    case "wait":
                        // For "wait 0.5", 0.5 / (1/30) = 15 frames. This returns false as soon as
                        // the game asks to quit during those frames.
                        Frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step));
                        return !Engine.QuitRequested;
                    case "show":
                        // No frames run, so the output shows the state after the last command.
                        Console.Write(Show(rest.Length == 0 ? null : rest));
                        return true;
                    case "quit":
                        return false;
                    default:
                        Console.WriteLine("? commands: tap X Y, longtap X Y, drag X1 Y1 X2 Y2, press PATH, type PATH TEXT, answer TEXT, cancel, key NAME, pause, resume, wait SECONDS, show [PATH], quit");
                        return true;
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is IndexOutOfRangeException || ex is NullReferenceException)
            {
                // Bad numbers, missing words, unknown paths and missing components are reported
                // and the program goes on; any other exception ends it.
                Console.WriteLine("? " + line + ": " + ex.Message);
                return true;
            }
            // Two frames run after every command, so a handler the control invokes by name has run
            // before the next line is read.
            Frames(FramesPerCommand);
            return !Engine.QuitRequested;
        }

        public static void Frames(int count)
        {
            // The loop stops at a quit request, so no frame runs after the game asks to quit.
            for (int i = 0; i < count && !Engine.QuitRequested; i++)
            {
                Engine.Step(Step);
            }
        }

        /// <summary>
        /// The object at a scene path: root/child/... (a root seen first among the active ones); name[i] is the
        /// i-th child of that name.
        /// </summary>
        public static GameObject Find(string path)
        {
            var names = path.Trim().Split('/');
            // OrderBy is stable and puts active roots first, so an active root wins over an
            // inactive one of the same name, and among equals the earlier root wins.
            var go = Engine.Roots.OrderBy(r => r.activeSelf ? 0 : 1).FirstOrDefault(r => r.name == names[0]);
            for (int i = 1; i < names.Length && go != null; i++)
            {
                var name = names[i];
                int index = 0;
                if (name.EndsWith("]"))
                {
                    // For "Item[2]", index is 2 and name is "Item", which picks the third child
                    // named Item; a name with no brackets picks the first.
                    index = int.Parse(name.Substring(name.IndexOf('[') + 1).TrimEnd(']'));
                    name = name.Substring(0, name.IndexOf('['));
                }
                // With fewer matching children, FirstOrDefault returns null; the loop then stops
                // and the exception below names the whole path.
                go = Enumerable.Range(0, go.transform.childCount).Select(c => go.transform.GetChild(c).gameObject).Where(c => c.name == name).Skip(index).FirstOrDefault();
            }
            if (go == null)
            {
                throw new ArgumentException("no object at " + path);
            }
            return go;
        }

        /// <summary>A text stand-in for the screen: the active objects under the path (all roots when null) with what they show.</summary>
        public static string Show(string path)
        {
            var text = new StringBuilder();
            // A null path prints every root; ToArray takes a copy of the root list before the loop
            // starts.
            foreach (var go in path == null ? Engine.Roots.ToArray() : new[] { Find(path) })
            {
                Show(go, 0, text);
            }
            return text.ToString();
        }

        private static void Show(GameObject go, int depth, StringBuilder text)
        {
            // An inactive object is skipped along with its whole subtree.
            if (!go.activeInHierarchy)
            {
                return;
            }
            var p = go.transform.position;
            // Each level indents by two spaces, and the world position is rounded to whole units,
            // as in "Button (120,-40)".
            text.Append(' ', depth * 2).Append(go.name).AppendFormat(CultureInfo.InvariantCulture, " ({0:0},{1:0})", p.x, p.y);
            var label = go.GetComponent<SpriteText>();
            if (label != null)
            {
                text.Append(" \"").Append(label.Text).Append('"');
            }
            var sprite = go.GetComponent<PackedSprite>();
            if (sprite != null && sprite.GetCurAnim() != null)
            {
                text.Append(" anim=").Append(sprite.GetCurAnim().name);
            }
            if (sprite != null && sprite.IsHidden())
            {
                text.Append(" hidden");
            }
            var bar = go.GetComponent<UIProgressBar>();
            if (bar != null)
            {
                // The value is printed with up to two decimals: 0.5 prints as "0.5", 0.333 as
                // "0.33".
                text.AppendFormat(CultureInfo.InvariantCulture, " value={0:0.##}", bar.Value);
            }
            var toggle = go.GetComponent<UIStateToggleBtn>();
            if (toggle != null)
            {
                text.Append(" state=").Append(toggle.StateName);
            }
            var field = go.GetComponent<UITextField>();
            if (field != null)
            {
                text.Append(" text=\"").Append(field.Text).Append('"');
            }
            var sound = go.GetComponent<AudioSource>();
            if (sound != null && sound.isPlaying)
            {
                text.Append(" playing");
            }
            var control = go.GetComponent<AutoSpriteControlBase>();
            if (control != null && !control.controlIsEnabled)
            {
                text.Append(" disabled");
            }
            text.AppendLine();
            for (int i = 0; i < go.transform.childCount; i++)
            {
                // Children follow their parent in child order, one level deeper.
                Show(go.transform.GetChild(i).gameObject, depth + 1, text);
            }
        }

        private static Vector2 Point(string[] words, int index)
        {
            // A missing word throws IndexOutOfRangeException and a bad number throws
            // FormatException; Execute catches both. The invariant culture means the decimal
            // separator is always a dot.
            return new Vector2(float.Parse(words[index], CultureInfo.InvariantCulture), float.Parse(words[index + 1], CultureInfo.InvariantCulture));
        }
    }
}
