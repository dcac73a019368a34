// The player's typed actions (tree, click, type, toggle, slide, call, mouse, key, wait, quit), also called in-process by tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using StandIn;
using UnityEngine;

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
            return "";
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
