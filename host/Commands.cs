// The typed commands that stand in for the screen and the touch input: show and inspect read
// what is there; click, press, toggle, send, enter, exit, set and key act, then a frame runs; wait
// runs frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Holds only the writer that results and errors go to. Finding, converting and formatting are
    /// static, so Argument and Convert can call Find without an instance.
    /// </summary>
    public class Commands
    {
        readonly TextWriter output;

        public Commands(TextWriter output) { this.output = output; }

        /// <summary>Runs one command line; an unknown or failing command prints why.</summary>
        public void Run(string line)
        {
            // Splits into at most three pieces: the command, one argument, and the rest of the
            // line with its inner spaces kept. "click Shop.Buy 2 x" gives ["click", "Shop.Buy", "2
            // x"], and Click splits "2 x" itself.
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            // A blank or all-space line does nothing and runs no frame.
            if (parts.Length == 0) return;
            string arg1 = parts.Length > 1 ? parts[1] : null, rest = parts.Length > 2 ? parts[2] : null;
            try
            {
                // show, inspect, wait and quit return at once and run no extra frame. The acting
                // commands break out to reach the single step below. An unknown command prints and
                // returns without stepping.
                switch (parts[0])
                {
                    case "show": Show(); return;
                    case "inspect": Inspect(Find(arg1)); return;
                    case "wait": UnityHost.Run(Parse<float>(arg1)); return;
                    case "quit": Application.Quit(); return;
                    case "click": Click(arg1, rest); break;
                    // Active rejects an object that is inactive in the hierarchy. A button that is
                    // active but under a zero-alpha CanvasGroup can still be pressed, and its
                    // listeners are invoked directly.
                    case "press": Active(Find(arg1)).GetComponent<Button>().onClick.Invoke(); break;
                    // Any text other than "on", including none, turns the toggle off.
                    case "toggle": Find(arg1).GetComponent<Toggle>().isOn = rest == "on"; break;
                    // The first word of the rest is the message name and the remainder goes
                    // through Argument. "send Player Hit 25" sends the float 25, and a message
                    // with no argument sends null.
                    case "send": Find(arg1).SendMessage(rest.Split(' ')[0], Argument(rest.Split(' ', 2).ElementAtOrDefault(1))); break;
                    // The first name receives OnTriggerEnter; the object named second supplies the
                    // Collider passed in. exit below works the same way with OnTriggerExit.
                    case "enter": Find(arg1).SendMessage("OnTriggerEnter", Find(rest).GetComponent<Collider>()); break;
                    case "exit": Find(arg1).SendMessage("OnTriggerExit", Find(rest).GetComponent<Collider>()); break;
                    case "set": Set(arg1, rest); break;
                    // Key names match without regard to case, so "key escape" parses as
                    // KeyCode.Escape.
                    case "key": UnityHost.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg1, true)); break;
                    default: output.WriteLine("unknown command: " + parts[0]); return;
                }
                // One frame after each action lets the receivers react before the next line is
                // read.
                UnityHost.Step();
            }
            catch (Exception e)
            {
                // Calls made through reflection wrap what they throw in an inner exception, so the
                // inner message is printed when there is one. A failing command also skips its
                // frame step.
                output.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }

        // ---- finding things ----

        /// <summary>An object by name, or by a path of names ("SettingsWindow/Button_Back"), each found
        /// below the one before; a name may take an index among the objects of that name ("SlotShop(Clone)#2"
        /// for the third); active and visible ones first.</summary>
        public static GameObject Find(string path)
        {
            var names = path.Split('/');
            // The first name is searched among every object under every root, inactive ones
            // included.
            var found = UnityHost.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true));
            for (int i = 0; i < names.Length; i++)
            {
                // Each later name is searched among all strict descendants of the previous
                // matches, not only direct children. ToList fixes that set before it is filtered.
                if (i > 0) found = found.SelectMany(t => t.GetComponentsInChildren<Transform>(true).Where(c => c != t)).ToList();
                var parts = names[i].Split('#');
                found = found.Where(t => t.name == parts[0]);
                // The index counts the matches at this level in hierarchy order and keeps at most
                // one. "Item#2" with only two Items keeps none and ends in the error below.
                if (parts.Length > 1) found = found.Skip(int.Parse(parts[1])).Take(1);
            }
            // Active and visible sorts 0, active under a zero-alpha CanvasGroup sorts 1, and
            // inactive sorts 2. OrderBy is stable, so hierarchy order breaks ties within each
            // rank.
            var first = found.OrderBy(t => t.gameObject.activeInHierarchy ? (Visible(t) ? 0 : 1) : 2).FirstOrDefault();
            if (first == null) throw new ArgumentException("no object " + path);
            return first.gameObject;
        }

        /// <summary>The object, if it can be touched: a hidden one can't.</summary>
        static GameObject Active(GameObject go)
        {
            if (!go.activeInHierarchy) throw new ArgumentException(go.name + " is not active");
            return go;
        }

        /// <summary>The component of that type name, preferring one in an open window.</summary>
        static Component FindComponent(string typeName)
        {
            // Types match by short name only, so namespaces are never written, and two types that
            // share a name both match.
            var all = UnityHost.Roots.SelectMany(r => r.GetComponentsInChildren<Component>(true))
                .Where(c => c.GetType().Name == typeName).ToList();
            // Falls back from active and visible, to active only, to any match at all.
            var found = all.FirstOrDefault(c => c.gameObject.activeInHierarchy && Visible(c.transform))
                ?? all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault();
            if (found == null) throw new ArgumentException("no component " + typeName);
            return found;
        }

        /// <summary>
        /// Hidden means that a CanvasGroup on the object or on any ancestor has alpha at or below
        /// 0, as Build.Hide leaves windows. Whether the object is active is not checked here.
        /// </summary>
        static bool Visible(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.alpha <= 0f) return false;
            }
            return true;
        }

        // ---- acting ----

        void Click(string target, string args)
        {
            // The target is "Type.Method", split at the last dot. A target with no dot makes
            // Substring(0, -1) throw, and Run prints that error.
            var dot = target.LastIndexOf('.');
            var component = FindComponent(target.Substring(0, dot));
            // With no arguments the array is empty, so only parameterless methods match.
            var arg = args?.Split(' ', StringSplitOptions.RemoveEmptyEntries) ?? new string[0];
            // Overloads are chosen by name and argument count alone, and the first in GetMethods
            // order wins. If nothing matches, First throws.
            var method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .First(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == arg.Length);
            // Each word goes through Convert with its parameter's type, so "3" becomes int 3 and
            // "1,0,2" becomes a Vector3.
            method.Invoke(component, method.GetParameters().Select((p, i) => Convert(arg[i], p.ParameterType)).ToArray());
        }

        void Set(string target, string value)
        {
            var dot = target.LastIndexOf('.');
            var component = FindComponent(target.Substring(0, dot));
            var name = target.Substring(dot + 1);
            var type = component.GetType();
            // Fields are searched first, private ones included. Properties are tried only when no
            // field matches, and only public ones are found.
            var field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (field != null) field.SetValue(component, Convert(value, field.FieldType));
            else
            {
                var prop = type.GetProperty(name) ?? throw new ArgumentException("no member " + name);
                // A property without a setter throws here, and Run reports it.
                prop.SetValue(component, Convert(value, prop.PropertyType));
            }
        }

        static object Argument(string text)
        {
            if (text == null) return null;
            // Numbers win over names: "5" sends 5f even if an object is named 5. Invariant culture
            // means a decimal needs a dot, as in "0.5".
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : (object)Find(text);
        }

        /// <summary>
        /// wait with no argument converts to null, and unboxing null to float throws; Run reports
        /// the error.
        /// </summary>
        static T Parse<T>(string text) { return (T)Convert(text, typeof(T)); }

        /// <summary>Numbers, bools, enums, "x,y,z" vectors, and objects or components by name.</summary>
        static object Convert(string text, Type type)
        {
            // The literal word "null" gives null, which lets set clear a reference field.
            if (text == null || text == "null") return null;
            if (type == typeof(string)) return text;
            // Enum names match without regard to case.
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(Vector3) || type == typeof(Vector2))
            {
                // The parts are split at commas and read with invariant culture. A Vector3 accepts
                // two numbers, so "1,2" gives (1,2,0); a Vector2 ignores a third number.
                var v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return type == typeof(Vector3) ? new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0) : (object)new Vector2(v[0], v[1]);
            }
            // Objects are looked up by Find, so paths and #indices work here too.
            if (type == typeof(GameObject)) return Find(text);
            // The object found by name must carry that component, or GetComponent yields null.
            if (typeof(Component).IsAssignableFrom(type)) return Find(text).GetComponent(type);
            // Anything else goes through ChangeType with invariant culture, so "true" becomes a
            // bool and "2.5" becomes a float.
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        // ---- reading ----

        /// <summary>Each open window's texts, toggles and active parts, then the game state, time scale and coins.</summary>
        void Show()
        {
            // FindObjectsOfType returns only active objects. Inactive windows are therefore
            // skipped, as well as active ones whose alpha is zero.
            foreach (var window in UnityEngine.Object.FindObjectsOfType<WindowPopup>())
            {
                if (!Visible(window.transform)) continue;
                output.WriteLine("[" + window.name + "]");
                Describe(window.transform, "  ");
            }
            var gameplay = UnityEngine.Object.FindObjectOfType<GameplayManager>();
            var menu = UnityEngine.Object.FindObjectOfType<MenuManager>();
            // A level scene has a GameplayManager and the menu has a MenuManager; "-" is printed
            // when neither is found.
            output.WriteLine("state: " + (gameplay != null ? gameplay.gameState.ToString() : menu != null ? "menu " + menu.menuState : "-")
                + ", time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture)
                + ", coins " + ScoreManager.GetScore() + ", total score " + ScoreManager.GetTotalScore()
                + ", soundVolume " + Mixer(AudioMixerVars.KEY_SOUND_VOLUME) + ", musicVolume " + Mixer(AudioMixerVars.KEY_MUSIC_VOLUME)
                + ", AudioListener.volume " + AudioListener.volume.ToString(CultureInfo.InvariantCulture));
        }

        static string Mixer(string name)
        {
            // GetFloat returns false when the mixer has no exposed parameter of that name, and
            // then "-" is printed.
            return Prefabs.Mixer.GetFloat(name, out var value) ? value.ToString(CultureInfo.InvariantCulture) : "-";
        }

        void Describe(Transform t, string indent)
        {
            foreach (Transform child in t)
            {
                // Inactive children and their whole subtrees are left out.
                if (!child.gameObject.activeSelf) continue;
                // Nested windows are skipped here; when visible they get their own block from
                // Show.
                if (child.GetComponent<WindowPopup>() != null) continue;
                var text = child.GetComponent<Text>();
                var toggle = child.GetComponent<Toggle>();
                var button = child.GetComponent<Button>();
                string line = child.name;
                // Line breaks become spaces, so each node stays on one output line.
                if (text != null) line += ": " + text.text.Replace("\r\n", " ").Replace("\n", " ");
                if (toggle != null) line += " [" + (toggle.isOn ? "on" : "off") + "]";
                if (button != null) line += " (button)";
                output.WriteLine(indent + line);
                Describe(child, indent + "  ");
            }
        }

        /// <summary>The inspector: active state, transform, and each component's public and serialized fields.</summary>
        void Inspect(GameObject go)
        {
            var t = go.transform;
            output.WriteLine(go.name + ": activeSelf " + go.activeSelf + ", activeInHierarchy " + go.activeInHierarchy + ", tag " + go.tag);
            output.WriteLine("  position " + t.position + ", rotation " + t.eulerAngles + ", localScale " + t.localScale);
            if (t is RectTransform rt) output.WriteLine("  anchoredPosition " + rt.anchoredPosition + ", sizeDelta " + rt.sizeDelta);
            foreach (var c in go.GetComponents<Component>())
            {
                if (c is Transform) continue;
                output.WriteLine("  " + c.GetType().Name + (c is Behaviour b ? (b.enabled ? "" : " (disabled)") : ""));
                // Walks from the concrete type up to, but not including, Component. DeclaredOnly
                // lists each field once, under the class that declares it.
                for (var type = c.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                        if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)
                            output.WriteLine("    " + f.Name + " = " + Format(f.GetValue(c)));
            }
        }

        static string Format(object value)
        {
            switch (value)
            {
                case null: return "null";
                // Unity's bool conversion is false for destroyed objects, so they print "null"
                // rather than a stale name.
                case UnityEngine.Object o: return o ? o.name : "null";
                case string s: return "\"" + s + "\"";
                // Comes after the string case, so strings print whole rather than as characters.
                // Elements are formatted recursively, so an array of objects prints their names.
                case System.Collections.IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
                // Invariant culture keeps decimal points as dots, whatever the machine's locale
                // is.
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }
    }
}
