// The player's typed actions (tree, click, type, toggle, slide, call, mouse, key, wait, quit), also called in-process by tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public class Actions
    {
        // Runs one typed line and answers what it prints; a bad line throws ArgumentException.
        public static string Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return "";
            }
            string rest = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "tree":
                    return Tree(rest);
                case "call":
                    return Call(rest);
                case "click":
                    return Click(rest);
                case "type":
                    return Type(rest);
                case "toggle":
                    return Toggle(rest);
                case "slide":
                    return Slide(rest);
                case "mouse":
                    return Mouse(rest);
                case "key":
                    return Key(rest);
                case "wait":
                    Engine.Run(Number(rest));
                    return "";
                case "quit":
                    Application.Quit();
                    return "";
                default:
                    throw new ArgumentException("unknown action: " + words[0]);
            }
        }

        // Each active object's path with the state of its controls.
        private static string Tree(string path)
        {
            var sb = new StringBuilder();
            IEnumerable<GameObject> tops = path.Length == 0 ? Engine.Roots().Where(go => go.activeInHierarchy) : new[] { Find(path) };
            foreach (GameObject go in tops)
            {
                Write(sb, go);
            }
            return sb.ToString().TrimEnd('\n');
        }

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

        private static string State(GameObject go)
        {
            var sb = new StringBuilder();
            Text text = go.GetComponent<Text>();
            if (text != null)
            {
                sb.Append(" text=\"").Append(text.text).Append('"');
            }
            InputField input = go.GetComponent<InputField>();
            if (input != null)
            {
                sb.Append(" input=\"").Append(input.text).Append('"');
            }
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null)
            {
                sb.Append(" toggle=").Append(toggle.isOn ? "on" : "off");
            }
            Slider slider = go.GetComponent<Slider>();
            if (slider != null)
            {
                sb.Append(" slider=").Append(slider.value.ToString(CultureInfo.InvariantCulture));
            }
            Button button = go.GetComponent<Button>();
            if (button != null)
            {
                sb.Append(button.IsInteractable() ? " button" : " button(not interactable)");
            }
            return sb.ToString();
        }

        // A click goes to the nearest object up from the path that has a button, a toggle or a click handler.
        private static string Click(string path)
        {
            for (Transform t = Find(path).transform; t != null; t = t.parent)
            {
                Component[] handlers = t.GetComponents<Component>().Where(c => c is Button || c is Toggle || c is IPointerClickHandler).ToArray();
                if (handlers.Length == 0)
                {
                    continue;
                }
                foreach (Component c in handlers)
                {
                    if (c is Selectable s && !s.IsInteractable())
                    {
                        return Engine.PathOf(t.gameObject) + " is not interactable";
                    }
                    Guard(() =>
                    {
                        if (c is Button b)
                        {
                            b.onClick.Invoke();
                        }
                        else if (c is Toggle toggle)
                        {
                            toggle.isOn = !toggle.isOn;
                        }
                        else
                        {
                            ((IPointerClickHandler)c).OnPointerClick(new PointerEventData(EventSystem.current) { position = Input.mousePosition });
                        }
                    });
                }
                return "";
            }
            throw new ArgumentException("nothing to click at " + path);
        }

        // The text is typed (onValueChanged), then the edit ends (onEndEdit).
        private static string Type(string rest)
        {
            string[] words = rest.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            InputField input = Control<InputField>(words.Length > 0 ? words[0] : "");
            if (!input.IsInteractable())
            {
                return words[0] + " is not interactable";
            }
            Guard(() =>
            {
                input.text = words.Length > 1 ? words[1] : "";
                input.onEndEdit.Invoke(input.text);
            });
            return "";
        }

        private static string Toggle(string rest)
        {
            string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length != 2 || (words[1] != "on" && words[1] != "off"))
            {
                throw new ArgumentException("toggle <path> on|off");
            }
            Toggle toggle = Control<Toggle>(words[0]);
            if (!toggle.IsInteractable())
            {
                return words[0] + " is not interactable";
            }
            Guard(() => toggle.isOn = words[1] == "on");
            return "";
        }

        private static string Slide(string rest)
        {
            string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length != 2)
            {
                throw new ArgumentException("slide <path> <value>");
            }
            Slider slider = Control<Slider>(words[0]);
            float value = Number(words[1]);
            if (!slider.IsInteractable())
            {
                return words[0] + " is not interactable";
            }
            Guard(() => slider.value = value);
            return "";
        }

        // The mouse moves to x y (pixels from the bottom left), its left button goes down or up (click: both)
        // for one frame each.
        private static string Mouse(string rest)
        {
            string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length != 3 || !new[] { "down", "up", "click" }.Contains(words[2]))
            {
                throw new ArgumentException("mouse <x> <y> down|up|click");
            }
            Input.mousePosition = new Vector3(Number(words[0]), Number(words[1]), 0);
            if (words[2] != "up")
            {
                Input.Press(KeyCode.Mouse0);
                Engine.Frame();
            }
            if (words[2] != "down")
            {
                Input.Release(KeyCode.Mouse0);
                Engine.Frame();
            }
            return "";
        }

        // A key goes down for one frame and comes up on the next.
        private static string Key(string rest)
        {
            KeyCode key;
            if (!Enum.TryParse(rest.Trim(), true, out key))
            {
                throw new ArgumentException("unknown KeyCode: " + rest);
            }
            Input.Press(key);
            Engine.Frame();
            Input.Release(key);
            Engine.Frame();
            return "";
        }

        private static T Control<T>(string path) where T : Component
        {
            T control = Find(path).GetComponent<T>();
            if (control == null)
            {
                throw new ArgumentException(path + " has no " + typeof(T).Name);
            }
            return control;
        }

        // A listener's exception is logged, as Unity's event system does.
        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // A button that the scene would wire to a public method of a component.
        private static string Call(string rest)
        {
            string[] words = rest.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2 || !words[1].Contains("."))
            {
                throw new ArgumentException("call <path> <Component>.<Method> [arg]");
            }
            GameObject go = Find(words[0]);
            string[] target = words[1].Split('.');
            Component component = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == target[0]);
            if (component == null)
            {
                throw new ArgumentException(words[0] + " has no " + target[0]);
            }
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
                args = new[] { type.IsEnum ? Enum.Parse(type, words[2]) : Convert.ChangeType(words[2], type, CultureInfo.InvariantCulture) };
            }
            try
            {
                method.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return "";
        }

        // The one active object whose path ends with the given names.
        private static GameObject Find(string path)
        {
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
            if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                throw new ArgumentException("not a number: " + text);
            }
            return value;
        }
    }
}
