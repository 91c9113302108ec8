// The typed commands: each runs against the live world and returns what it has to say. The
// program (and the tests) call Execute; the program then runs one simulated second.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Commands
    {
        public const string HelpText =
            "commands (NAME is an object name, as `show` prints it; put it in quotes when it has spaces;\n" +
            "          N picks the N-th active object of that name, from 1, in `show` order):\n" +
            "  show [NAME]            every active text and picture (and button, switch, slider...) with its path;\n" +
            "                         with NAME, only that object and what is under it\n" +
            "  click NAME [N]         press a button\n" +
            "  toggle NAME on|off     set a switch\n" +
            "  slide NAME VALUE       move a slider\n" +
            "  choose NAME INDEX      pick a dropdown entry (from 0)\n" +
            "  type NAME TEXT         fill a text box (the rest of the line)\n" +
            "  swipe NAME DX DY       press the mouse on the object and release it DX,DY away\n" +
            "  wait SECONDS           let the game run (every command is also followed by one second)\n" +
            "  quit                   end the program\n" +
            "  help                   this list";

        /// <summary>True for the command that ends the program.</summary>
        public static bool IsQuit(string line)
        {
            var words = Split(line);
            return words.Count > 0 && (words[0].Text.Equals("quit", StringComparison.OrdinalIgnoreCase) ||
                                       words[0].Text.Equals("exit", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Runs one command line and returns its output (may be empty).</summary>
        public static string Execute(string line)
        {
            var words = Split(line ?? "");
            if (words.Count == 0)
                return "";
            var args = words.Select(w => w.Text).ToList();
            try
            {
                switch (args[0].ToLowerInvariant())
                {
                    case "show":
                        return args.Count > 2 ? Usage("show [NAME]") : Show(args.Count == 2 ? args[1] : null);
                    case "click":
                        return Click(args);
                    case "toggle":
                        return Toggle(args);
                    case "slide":
                        return Slide(args);
                    case "choose":
                        return Choose(args);
                    case "type":
                        return TypeText(line, words);
                    case "swipe":
                        return Swipe(args);
                    case "wait":
                        return Wait(args);
                    case "quit":
                    case "exit":
                        return "";
                    case "help":
                    case "?":
                        return HelpText;
                    default:
                        return "unknown command: " + args[0] + "\n" + HelpText;
                }
            }
            catch (Exception e)
            {
                // A game script that throws must not end the session.
                return "error: " + e.GetType().Name + ": " + e.Message;
            }
        }

        /// <summary>Execute, then one simulated second, as the program does after each line.</summary>
        public static string ExecuteAndRun(string line)
        {
            var output = Execute(line);
            if (!IsQuit(line))
                Host.Run(1f);
            return output;
        }

        // ---- the commands ----

        private static string Click(List<string> args)
        {
            if (args.Count < 2 || args.Count > 3)
                return Usage("click NAME [N]");
            if (!TryGet(args[1], args.Count == 3 ? args[2] : null, out var go, out var error))
                return error;
            var which = PathOf(go);
            var count = ActiveObjects().Count(o => Matches(o, args[1]));
            if (count > 1)
                which += " (" + (args.Count == 3 ? args[2] : "1") + " of " + count + ")";
            var button = go.GetComponent<Button>();
            if (button == null)
                return which + " is not a button";
            if (!button.enabled)
                return which + " cannot be pressed now";
            button.onClick.Invoke();
            return "clicked " + which;
        }

        private static string Toggle(List<string> args)
        {
            if (args.Count != 3 || (args[2] != "on" && args[2] != "off"))
                return Usage("toggle NAME on|off");
            if (!TryGet(args[1], null, out var go, out var error))
                return error;
            var toggle = go.GetComponent<UnityEngine.UI.Toggle>();
            if (toggle == null)
                return PathOf(go) + " is not a switch";
            toggle.isOn = args[2] == "on";
            return PathOf(go) + " is " + (toggle.isOn ? "on" : "off");
        }

        private static string Slide(List<string> args)
        {
            if (args.Count != 3 || !float.TryParse(args[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                return Usage("slide NAME VALUE");
            if (!TryGet(args[1], null, out var go, out var error))
                return error;
            var slider = go.GetComponent<Slider>();
            if (slider == null)
                return PathOf(go) + " is not a slider";
            slider.value = value;
            return PathOf(go) + " = " + Num(slider.value);
        }

        private static string Choose(List<string> args)
        {
            if (args.Count != 3 || !int.TryParse(args[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out var index))
                return Usage("choose NAME INDEX");
            if (!TryGet(args[1], null, out var go, out var error))
                return error;
            var dropdown = go.GetComponent<Dropdown>();
            if (dropdown == null)
                return PathOf(go) + " is not a dropdown";
            dropdown.value = index;
            return PathOf(go) + " = " + Option(dropdown);
        }

        private static string TypeText(string line, List<Word> words)
        {
            if (words.Count < 2)
                return Usage("type NAME TEXT");
            if (!TryGet(words[1].Text, null, out var go, out var error))
                return error;
            var field = go.GetComponent<InputField>();
            if (field == null)
                return PathOf(go) + " is not a text box";
            var text = line.Substring(words[1].End).Trim();
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
                text = text.Substring(1, text.Length - 2);
            field.text = text;
            return PathOf(go) + " = \"" + field.text + "\"";
        }

        private static string Swipe(List<string> args)
        {
            if (args.Count != 4 ||
                !float.TryParse(args[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var dx) ||
                !float.TryParse(args[3], NumberStyles.Float, CultureInfo.InvariantCulture, out var dy))
                return Usage("swipe NAME DX DY");
            if (!TryGet(args[1], null, out var go, out var error))
                return error;
            var from = go.transform.position;
            var to = from + new Vector3(dx, dy, 0f);
            Host.SetMouse(from, true, false);
            Host.Step();
            Host.SetMouse(to, false, true);
            Host.Step();
            return "swiped " + PathOf(go) + " by (" + Num(dx) + ", " + Num(dy) + ")";
        }

        private static string Wait(List<string> args)
        {
            if (args.Count != 2 ||
                !float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) ||
                seconds < 0f)
                return Usage("wait SECONDS");
            Host.Run(seconds);
            return "";
        }

        private static string Usage(string form) => "usage: " + form;

        // ---- finding objects ----

        /// <summary>
        /// Every active object in hierarchy order: scene roots in creation order (the NotiBoard,
        /// whose dialogs are drawn over everything, last), each followed by its active children.
        /// </summary>
        public static List<GameObject> ActiveObjects()
        {
            var list = new List<GameObject>();
            foreach (var root in Roots())
                Walk(root, list);
            return list;
        }

        private static void Walk(Transform t, List<GameObject> list)
        {
            if (!t.gameObject.activeSelf)
                return;
            list.Add(t.gameObject);
            for (var i = 0; i < t.childCount; i++)
                Walk(t.GetChild(i), list);
        }

        private static List<Transform> Roots()
        {
            var roots = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).ToList();
            return roots.Where(t => t.name != "NotiBoard").Concat(roots.Where(t => t.name == "NotiBoard")).ToList();
        }

        /// <summary>A name matches itself and its copies ("NAME(Clone)").</summary>
        private static bool Matches(GameObject go, string name) => go.name == name || go.name == name + "(Clone)";

        /// <summary>The n-th (from 1) active object with that name, or null.</summary>
        public static GameObject Find(string name, int n = 1)
        {
            return ActiveObjects().Where(go => Matches(go, name)).Skip(n - 1).FirstOrDefault();
        }

        private static bool TryGet(string name, string nth, out GameObject go, out string error)
        {
            go = null;
            error = null;
            var n = 1;
            if (nth != null && (!int.TryParse(nth, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) || n < 1))
            {
                error = "N must be a number from 1: " + nth;
                return false;
            }
            var matches = ActiveObjects().Where(o => Matches(o, name)).ToList();
            if (matches.Count == 0)
            {
                error = "no active object named " + name;
                return false;
            }
            if (n > matches.Count)
            {
                error = "only " + matches.Count + " active object" + (matches.Count == 1 ? "" : "s") + " named " + name;
                return false;
            }
            go = matches[n - 1];
            return true;
        }

        public static string PathOf(GameObject go)
        {
            var path = go.name;
            for (var t = go.transform.parent; t != null; t = t.parent)
                path = t.name + "/" + path;
            return path;
        }

        // ---- show ----

        /// <summary>
        /// One line per active object that has something to see or use: its text in quotes, its
        /// picture ("image" and the sprite's name), and its controls. Four or more neighbouring
        /// copies of one picture-only object (cards in the deck, avatar choices) share a line.
        /// </summary>
        public static string Show(string name = null)
        {
            var lines = new List<string>();
            if (name == null)
            {
                foreach (var root in Roots())
                    ShowTree(root, lines);
            }
            else
            {
                var go = Find(name);
                if (go == null)
                    return "no active object named " + name;
                ShowTree(go.transform, lines);
            }
            return lines.Count == 0 ? "(nothing to show)" : string.Join("\n", lines);
        }

        private static void ShowTree(Transform t, List<string> lines)
        {
            if (!t.gameObject.activeSelf)
                return;
            var own = Describe(t.gameObject);
            if (own != null)
                lines.Add(PathOf(t.gameObject) + ": " + own);
            var i = 0;
            while (i < t.childCount)
            {
                // A run of same-named siblings, each one picture and nothing below it.
                var child = t.GetChild(i);
                var j = i;
                var sprites = new List<string>();
                var buttons = true;
                while (j < t.childCount && t.GetChild(j).name == child.name && PictureOnly(t.GetChild(j), out var sprite, out var button))
                {
                    sprites.Add(sprite);
                    buttons &= button;
                    j++;
                }
                if (j - i >= 4)
                {
                    lines.Add(PathOf(child.gameObject) + " x" + (j - i) + ": images " + string.Join(" ", sprites) +
                              (buttons ? ", buttons" : ""));
                    i = j;
                    continue;
                }
                ShowTree(child, lines);
                i++;
            }
        }

        private static bool PictureOnly(Transform t, out string sprite, out bool button)
        {
            sprite = null;
            button = false;
            if (!t.gameObject.activeSelf)
                return false;
            for (var i = 0; i < t.childCount; i++)
                if (t.GetChild(i).gameObject.activeSelf)
                    return false;
            var go = t.gameObject;
            var image = go.GetComponent<Image>();
            if (image == null || !image.enabled || Visible(go.GetComponent<Text>()) ||
                go.GetComponent<UnityEngine.UI.Toggle>() != null || go.GetComponent<Slider>() != null ||
                go.GetComponent<Dropdown>() != null || go.GetComponent<InputField>() != null)
                return false;
            var b = go.GetComponent<Button>();
            button = b != null && b.enabled;
            sprite = SpriteName(image);
            return true;
        }

        private static bool Visible(Behaviour b) => b != null && b.enabled;

        private static string SpriteName(Image image) => image.sprite != null ? image.sprite.name : "(none)";

        private static string Describe(GameObject go)
        {
            var parts = new List<string>();
            var text = go.GetComponent<Text>();
            if (Visible(text))
                parts.Add("\"" + Plain(text.text) + "\"");
            var image = go.GetComponent<Image>();
            if (Visible(image))
                parts.Add("image " + SpriteName(image));
            var input = go.GetComponent<InputField>();
            if (input != null)
                parts.Add("text box \"" + Plain(input.text) + "\"");
            var toggle = go.GetComponent<UnityEngine.UI.Toggle>();
            if (toggle != null)
                parts.Add("switch " + (toggle.isOn ? "on" : "off"));
            var slider = go.GetComponent<Slider>();
            if (slider != null)
                parts.Add("slider " + Num(slider.value) + " (" + Num(slider.minValue) + ".." + Num(slider.maxValue) + ")");
            var dropdown = go.GetComponent<Dropdown>();
            if (dropdown != null)
                parts.Add("dropdown " + Option(dropdown));
            var button = go.GetComponent<Button>();
            if (button != null)
                parts.Add(button.enabled ? "button" : "button (disabled)");
            return parts.Count == 0 ? null : string.Join(", ", parts);
        }

        /// <summary>Rich-text tags dropped, line breaks shown as " / ".</summary>
        private static string Plain(string s)
        {
            if (s == null)
                return "";
            s = Regex.Replace(s, "<[^>]*>", "");
            return s.Replace("\r", "").Replace("\n", " / ");
        }

        /// <summary>The chosen index and, when there is one, its entry's text: 0 "8".</summary>
        private static string Option(Dropdown d) =>
            d.value + (d.value >= 0 && d.value < d.options.Count ? " \"" + d.options[d.value].text + "\"" : "");

        private static string Num(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

        // ---- words ----

        private struct Word
        {
            public string Text;
            public int End;
        }

        /// <summary>Splits on spaces; "double quotes" keep spaces inside one word.</summary>
        private static List<Word> Split(string line)
        {
            var words = new List<Word>();
            var i = 0;
            while (i < line.Length)
            {
                while (i < line.Length && char.IsWhiteSpace(line[i]))
                    i++;
                if (i >= line.Length)
                    break;
                var sb = new StringBuilder();
                if (line[i] == '"')
                {
                    i++;
                    while (i < line.Length && line[i] != '"')
                        sb.Append(line[i++]);
                    if (i < line.Length)
                        i++;
                }
                else
                {
                    while (i < line.Length && !char.IsWhiteSpace(line[i]))
                        sb.Append(line[i++]);
                }
                words.Add(new Word { Text = sb.ToString(), End = i });
            }
            return words;
        }
    }
}
