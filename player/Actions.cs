// The player's typed actions (tree, click, type, toggle, slide, call, mouse, key, wait, scene, add, gui, quit), also called in-process by tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Turns one typed command line into an action on the running scene. Run takes the first word
    /// as the action, passes the rest to a handler, and prints the returned text; a usage error is
    /// thrown as ArgumentException, whose message is the whole report. Objects are named by path
    /// and resolved by Find, which requires exactly one active match, and Control also requires the
    /// component to be interactable. Actions that feed input (mouse click, key, gui, scene) change
    /// Input, ImGui or the scene and then run Engine.Frame, so scripts see the change before the
    /// action returns. Tree and State read back what is shown, including GUILayout labels that
    /// ImGui.Drawn recorded during the last OnGUI.
    /// </summary>
    public class Actions
    {
        // Runs one typed line and answers what it prints; a bad line throws ArgumentException.
        public static string Run(string line)
        {
            // Splits at the first space only, so the rest keeps its inner spaces; e.g. "type
            // Panel/Name Ann Lee" gives "type" and "Panel/Name Ann Lee". Trimming first lets an
            // indented line still match an action.
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                // A blank or whitespace-only line runs nothing and prints nothing.
                return "";
            }
            // An action given without arguments gets an empty rest, which each handler either
            // rejects or reads as its default (Tree lists every root).
            string rest = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "tree":
                    return Tree(rest);
                case "click":
                    return Click(Find(rest));
                case "type":
                    return Type(rest);
                case "toggle":
                    return Toggle(rest);
                case "slide":
                    return Slide(rest);
                case "call":
                    return Call(rest);
                case "mouse":
                    return Mouse(rest);
                case "key":
                    return Key(rest);
                case "wait":
                    // The argument is parsed by Number before Engine.Run is called, so a
                    // non-numeric wait throws without running anything.
                    Engine.Run(Number(rest));
                    return "";
                case "scene":
                    return Scene(rest);
                case "add":
                    return Add(rest);
                case "gui":
                    return Gui(rest);
                case "quit":
                    Application.Quit();
                    return "";
                default:
                    // The match is exact and case-sensitive, so "Click" is reported as unknown
                    // rather than ignored.
                    throw new ArgumentException("unknown action: " + words[0]);
            }
        }

        // Each active object's path with the state of its controls.
        private static string Tree(string path)
        {
            var sb = new StringBuilder();
            // With no path every active root is listed; with a path only that object's subtree is
            // listed, and Find throws if the path is missing or matches more than one object.
            IEnumerable<GameObject> tops = path.Length == 0 ? Engine.Roots().Where(go => go.activeInHierarchy) : new[] { Find(path) };
            foreach (GameObject go in tops)
            {
                Write(sb, go);
            }
            // Each object line ends in a newline; only the final one is dropped, so an empty scene
            // gives an empty string, which Program does not print.
            return sb.ToString().TrimEnd('\n');
        }

        /// <summary>
        /// Depth-first, so a parent's line always comes before its subtree. A child whose
        /// activeSelf is false is skipped together with everything under it.
        /// </summary>
        private static void Write(StringBuilder sb, GameObject go)
        {
            sb.Append(Engine.PathOf(go)).Append(State(go)).Append('\n');
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    Write(sb, child.gameObject);
                }
            }
        }

        /// <summary>
        /// Builds the bracketed suffix for one line, one bracket per component, with component
        /// kinds in a fixed order; e.g. a toggle that is on but not interactable gives " [Toggle on
        /// disabled]". An object with none of these components gets an empty suffix.
        /// </summary>
        private static string State(GameObject go)
        {
            var sb = new StringBuilder();
            foreach (Text t in go.GetComponents<Text>())
            {
                sb.Append(" [Text \"").Append(t.text).Append("\"]");
            }
            foreach (TextMesh t in go.GetComponents<TextMesh>())
            {
                sb.Append(" [TextMesh \"").Append(t.text).Append("\"]");
            }
            foreach (InputField f in go.GetComponents<InputField>())
            {
                sb.Append(" [InputField \"").Append(f.text).Append("\"").Append(f.IsInteractable() ? "" : " off").Append(']');
            }
            foreach (UnityEngine.UI.Toggle t in go.GetComponents<UnityEngine.UI.Toggle>())
            {
                sb.Append(" [Toggle ").Append(t.isOn ? "on" : "off").Append(t.IsInteractable() ? "" : " disabled").Append(']');
            }
            foreach (Slider s in go.GetComponents<Slider>())
            {
                // Invariant culture keeps the decimal point, e.g. 0.5 and never 0,5, whatever the
                // machine locale.
                sb.Append(" [Slider ").Append(s.value.ToString(CultureInfo.InvariantCulture)).Append(']');
            }
            foreach (Button b in go.GetComponents<Button>())
            {
                sb.Append(b.IsInteractable() ? " [Button]" : " [Button off]");
            }
            // Labels that ImGui.Drawn recorded for this object are shown here; these are the
            // labels the gui action accepts.
            foreach (KeyValuePair<GameObject, string> drawn in ImGui.Drawn.Where(d => d.Key == go))
            {
                sb.Append(" [GUILayout.Button \"").Append(drawn.Value).Append("\"]");
            }
            return sb.ToString();
        }

        // A button's onClick, a toggle's flip, or the object's pointer click handlers.
        private static string Click(GameObject go)
        {
            // Only the first Button or Toggle counts; an InputField or Slider on the same object
            // is not clicked by this action.
            Selectable control = go.GetComponents<Selectable>().FirstOrDefault(c => c is Button || c is UnityEngine.UI.Toggle);
            IPointerClickHandler[] handlers = go.GetComponents<IPointerClickHandler>();
            // An object can be clicked if it has such a control, at least one
            // IPointerClickHandler, or both.
            if (control == null && handlers.Length == 0)
            {
                throw new ArgumentException(Engine.PathOf(go) + " has no Button, Toggle or click handler");
            }
            // A control that is not interactable is reported as printed text, not as an error, and
            // its pointer handlers are not run either.
            if (control != null && !control.IsInteractable())
            {
                return Engine.PathOf(go) + " is not interactable";
            }
            if (control is Button button)
            {
                button.onClick.Invoke();
            }
            else if (control is UnityEngine.UI.Toggle toggle)
            {
                // Flipping isOn through the property lets the Toggle raise onValueChanged as it
                // does for a real click.
                toggle.isOn = !toggle.isOn;
            }
            // Pointer handlers run after the control, even when a control is present. Each handler
            // gets a new event at the current Input.mousePosition, so an earlier mouse action
            // decides where the click lands.
            foreach (IPointerClickHandler handler in handlers)
            {
                handler.OnPointerClick(new PointerEventData(EventSystem.current) { position = Input.mousePosition });
            }
            return "";
        }

        // An input field's text (its onValueChanged follows), then onEndEdit.
        private static string Type(string rest)
        {
            // Splits at the first space only, so the typed text may contain spaces; "type
            // Form/Name" with no text clears the field.
            string[] words = rest.Split(new[] { ' ' }, 2);
            InputField field = Control<InputField>(words[0]);
            string text = words.Length > 1 ? words[1] : "";
            field.text = text;
            // Passes field.text read back rather than the typed string, so listeners get whatever
            // the field kept after setting it.
            field.onEndEdit.Invoke(field.text);
            return "";
        }

        /// <summary>
        /// Sets the toggle to an explicit state instead of flipping it. The arguments must be
        /// exactly a path and on or off, separated by single spaces, so a path containing spaces
        /// cannot be given.
        /// </summary>
        private static string Toggle(string rest)
        {
            string[] words = rest.Split(' ');
            if (words.Length != 2 || (words[1] != "on" && words[1] != "off"))
            {
                throw new ArgumentException("toggle <path> on|off");
            }
            // Setting the state it already has changes nothing. Unlike Click, Control throws when
            // the toggle is missing or not interactable.
            Control<UnityEngine.UI.Toggle>(words[0]).isOn = words[1] == "on";
            return "";
        }

        /// <summary>
        /// The value is parsed with invariant culture, e.g. "slide Volume 0.75", and the Slider
        /// keeps it within its own minimum and maximum.
        /// </summary>
        private static string Slide(string rest)
        {
            string[] words = rest.Split(' ');
            if (words.Length != 2)
            {
                throw new ArgumentException("slide <path> <value>");
            }
            Control<Slider>(words[0]).value = Number(words[1]);
            return "";
        }

        // The control on the object, which must take input.
        private static T Control<T>(string path) where T : Selectable
        {
            // Only the first component of type T on the object is used.
            GameObject go = Find(path);
            T control = go.GetComponents<T>().FirstOrDefault();
            if (control == null)
            {
                throw new ArgumentException(Engine.PathOf(go) + " has no " + typeof(T).Name);
            }
            if (!control.IsInteractable())
            {
                throw new ArgumentException(Engine.PathOf(go) + " is not interactable");
            }
            return control;
        }

        // The mouse at a screen point; a button that goes down or up is seen for one frame.
        private static string Mouse(string rest)
        {
            // "down" presses without releasing, "up" releases without pressing, and "click"
            // presses, runs one frame and releases; e.g. "mouse 100 200 click".
            string[] words = rest.Split(' ');
            if (words.Length != 3 || (words[2] != "down" && words[2] != "up" && words[2] != "click"))
            {
                throw new ArgumentException("mouse <x> <y> down|up|click");
            }
            // The position is set before any press, so a script that sees the button change also
            // sees the new point; z is always 0.
            Input.mousePosition = new Vector3(Number(words[0]), Number(words[1]), 0);
            if (words[2] != "up")
            {
                Input.Press(KeyCode.Mouse0);
            }
            // Only "click" runs a frame inside the action; for "down" and "up" the change is seen
            // on the next frame of the caller's loop.
            if (words[2] == "click")
            {
                Engine.Frame();
            }
            if (words[2] != "down")
            {
                Input.Release(KeyCode.Mouse0);
            }
            return "";
        }

        /// <summary>
        /// Enum.TryParse is case-sensitive and also accepts a number; e.g. "key Space" presses
        /// Space, runs one frame and releases it, like a mouse click.
        /// </summary>
        private static string Key(string rest)
        {
            KeyCode key;
            if (!Enum.TryParse(rest.Trim(), out key))
            {
                throw new ArgumentException("no KeyCode " + rest);
            }
            Input.Press(key);
            Engine.Frame();
            Input.Release(key);
            return "";
        }

        // A button that the scene would wire to a public method of a component.
        private static string Call(string rest)
        {
            // Splits into at most three words, so the argument may contain spaces: path,
            // Component.Method, then the raw argument.
            string[] words = rest.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2 || !words[1].Contains("."))
            {
                throw new ArgumentException("call <path> <Component>.<Method> [arg]");
            }
            GameObject go = Find(words[0]);
            Button button = go.GetComponents<Button>().FirstOrDefault();
            // A Button that is not interactable refuses the call with printed text, just as it
            // would refuse a press; an object without a Button is called in any case.
            if (button != null && !button.IsInteractable())
            {
                return Engine.PathOf(go) + " is not interactable";
            }
            // Only the first two dot-separated parts are used. The component is matched by its
            // short type name, not by its namespace.
            string[] target = words[1].Split('.');
            // The first component whose own runtime type name matches is used; a base class name
            // does not match.
            Component component = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == target[0]);
            if (component == null)
            {
                throw new ArgumentException(words[0] + " has no " + target[0]);
            }
            // Public instance methods, inherited ones included, are matched by name and by
            // parameter count: one parameter if an argument was given, none otherwise. Among
            // overloads with that count, the first that reflection returns is used.
            MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == target[1] && m.GetParameters().Length == (words.Length > 2 ? 1 : 0));
            if (method == null)
            {
                throw new ArgumentException(target[0] + " has no public " + target[1] + (words.Length > 2 ? " with one argument" : ""));
            }
            object[] args = null;
            if (words.Length > 2)
            {
                Type type = method.GetParameters()[0].ParameterType;
                // The argument text becomes an enum member by name, or is converted with invariant
                // culture, e.g. "3.5" for a float parameter. A value that cannot be converted
                // throws here, and the loop prints it as an error.
                args = new[] { type.IsEnum ? Enum.Parse(type, words[2]) : Convert.ChangeType(words[2], type, CultureInfo.InvariantCulture) };
            }
            try
            {
                // args stays null for a method without parameters.
                method.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception raised inside the called method is logged with its own stack trace.
                // The action still returns empty, so the player keeps running.
                Debug.LogException(e.InnerException);
            }
            return "";
        }

        // Loads a scene in this process as the login loads it, with what the sign-in set.
        private static string Scene(string rest)
        {
            int index;
            if (!int.TryParse(rest.Trim(), out index))
            {
                throw new ArgumentException("scene <N>");
            }
            // After the load, one frame runs before the action returns. Program.Start uses this
            // same action for any --scene other than 0.
            SceneManager.LoadScene(index);
            Engine.Frame();
            return "";
        }

        // Places a script on an object of the running scene, made when missing, as the editor does:
        // its unset fields get the placeholders that the scene would have wired.
        private static string Add(string rest)
        {
            // Splits on every space, so neither the path nor the component name may contain
            // spaces.
            string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length != 2)
            {
                throw new ArgumentException("add <path> <Component>");
            }
            // Looks in every loaded assembly for a concrete Component type with exactly this short
            // name. Types still yields what it can from assemblies whose types fail to load.
            Type[] types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
                .Where(t => t.Name == words[1] && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract).ToArray();
            // No match, or more than one match, is an error; the error for several matches lists
            // their full names.
            if (types.Length != 1)
            {
                throw new ArgumentException(types.Length == 0 ? "no component " + words[1] : words[1] + " is not unique: " + string.Join(", ", types.Select(t => t.FullName)));
            }
            // Engine.Find is checked directly so that a missing path is built by Make instead of
            // throwing. A path that matches several objects still throws from Find.
            GameObject go = Engine.Find(words[0]).Count == 0 ? Make(words[0]) : Find(words[0]);
            go.AddComponent(types[0]);
            return "";
        }

        /// <summary>
        /// When some types fail to load, ReflectionTypeLoadException holds null in their places;
        /// those nulls are dropped and the loaded types returned.
        /// </summary>
        private static IEnumerable<Type> Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        // The object at a path of names from a root, each missing one made as a scene object.
        private static GameObject Make(string path)
        {
            // Walks the path from the roots one name at a time. An existing object with that name
            // is reused (the first, if several share it, and inactive ones too); otherwise
            // Engine.Root makes one, which is then parented under the previous object unless it is
            // the first name. E.g. "Canvas/Panel" with Canvas present and no Panel reuses Canvas
            // and adds Panel under it.
            GameObject go = null;
            foreach (string name in path.Split('/'))
            {
                IEnumerable<GameObject> children = go == null ? Engine.Roots() : go.transform.Cast<Transform>().Select(t => t.gameObject);
                GameObject child = children.FirstOrDefault(c => c.name == name);
                if (child == null)
                {
                    child = Engine.Root(name);
                    if (go != null)
                    {
                        child.transform.SetParent(go.transform);
                    }
                }
                go = child;
            }
            return go;
        }

        // Presses the GUILayout button with that label, drawn by the last OnGUI, at the next OnGUI.
        private static string Gui(string label)
        {
            label = label.Trim();
            // The label must be among those recorded in ImGui.Drawn; otherwise nothing is queued
            // and an error is thrown.
            if (!ImGui.Drawn.Any(d => d.Value == label))
            {
                throw new ArgumentException("no GUILayout button \"" + label + "\" was drawn");
            }
            ImGui.Press(label);
            // Runs that next OnGUI frame inside the action, so the press has been seen before the
            // next line is read.
            Engine.Frame();
            return "";
        }

        // The one active object whose path ends with the given names.
        private static GameObject Find(string path)
        {
            // Matching is left to Engine.Find. No match and several matches are both errors, and
            // the latter lists every full path so that more of the path can be given.
            List<GameObject> found = Engine.Find(path);
            if (found.Count == 0)
            {
                throw new ArgumentException("no active object " + path);
            }
            if (found.Count > 1)
            {
                throw new ArgumentException(path + " is not unique: " + string.Join(", ", found.Select(Engine.PathOf)));
            }
            return found[0];
        }

        private static float Number(string text)
        {
            float value;
            // NumberStyles.Float accepts a sign, a decimal point and an exponent, but no thousands
            // separator; e.g. "1e3" gives 1000 and "1,5" is rejected in every locale.
            if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                throw new ArgumentException("not a number: " + text);
            }
            return value;
        }
    }
}
