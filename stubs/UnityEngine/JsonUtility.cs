// Stand-in for UnityEngine.JsonUtility (Unity is not rebuilt): Unity's rules, public and [SerializeField] fields of [Serializable] types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            var sb = new StringBuilder();
            WriteObject(sb, obj, prettyPrint, 0);
            return sb.ToString();
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            // Types derived from Object are built here like any other class, whereas Unity's
            // FromJson rejects them with an ArgumentException and fills them only through
            // FromJsonOverwrite.
            object target = type.IsValueType ? Activator.CreateInstance(type) : New(type);
            return Overwrite(json, target);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            Overwrite(json, objectToOverwrite);
        }

        private static object Overwrite(string json, object target)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    if (doc.RootElement.ValueKind != JsonValueKind.Object)
                    {
                        throw new ArgumentException("JSON must represent an object type.");
                    }
                    return ReadObject(doc.RootElement, target);
                }
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
        }

        // The fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized], of a type it writes.
        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new Stack<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                chain.Push(t);
            }
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized && Writable(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static bool Writable(Type t)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum)
            {
                return true;
            }
            Type element = Element(t);
            if (element != null)
            {
                return Element(element) == null && Writable(element);
            }
            // Every field whose type derives from Object fails this test, so ToJson leaves such
            // references out entirely, whereas Unity's ToJson records them by instance ID.
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType
                && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t);
        }

        private static Type Element(Type t)
        {
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 ? t.GetElementType() : typeof(void);
            }
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        private static object New(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(type);
            }
        }

        private static void WriteObject(StringBuilder sb, object obj, bool pretty, int depth)
        {
            sb.Append('{');
            bool first = true;
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                object value = f.GetValue(obj);
                if (value == null && depth >= 10 && !f.FieldType.IsPrimitive)
                {
                    continue;
                }
                sb.Append(first ? "" : ",");
                first = false;
                Indent(sb, pretty, depth + 1);
                WriteString(sb, f.Name);
                sb.Append(pretty ? ": " : ":");
                WriteValue(sb, value, f.FieldType, pretty, depth + 1);
            }
            if (!first)
            {
                Indent(sb, pretty, depth);
            }
            sb.Append('}');
        }

        private static void Indent(StringBuilder sb, bool pretty, int depth)
        {
            if (pretty)
            {
                sb.Append('\n').Append(' ', depth * 4);
            }
        }

        private static void WriteValue(StringBuilder sb, object value, Type type, bool pretty, int depth)
        {
            if (type == typeof(string))
            {
                WriteString(sb, (string)value ?? "");
            }
            else if (type == typeof(bool))
            {
                sb.Append((bool)value ? "true" : "false");
            }
            else if (type == typeof(float) || type == typeof(double))
            {
                string s = Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture);
                if (type == typeof(float))
                {
                    s = ((float)value).ToString("R", CultureInfo.InvariantCulture);
                }
                sb.Append(s.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0 ? s + ".0" : s);
            }
            else if (type.IsEnum)
            {
                sb.Append(Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture));
            }
            else if (type.IsPrimitive)
            {
                sb.Append(Convert.ToString(type == typeof(char) ? (int)(char)value : value, CultureInfo.InvariantCulture));
            }
            else if (Element(type) != null)
            {
                Type element = Element(type);
                sb.Append('[');
                int i = 0;
                foreach (object item in (IEnumerable)value ?? new object[0])
                {
                    sb.Append(i++ > 0 ? "," : "");
                    Indent(sb, pretty, depth + 1);
                    WriteValue(sb, item, element, pretty, depth + 1);
                }
                if (i > 0)
                {
                    Indent(sb, pretty, depth);
                }
                sb.Append(']');
            }
            else
            {
                // A null serializable class is written with its defaults, as Unity cannot write null.
                WriteObject(sb, value ?? New(type), pretty, depth);
            }
        }

        private static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append('"');
        }

        private static object ReadObject(JsonElement e, object target)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                JsonElement v;
                if (e.TryGetProperty(f.Name, out v))
                {
                    object value = Read(v, f.FieldType, f.GetValue(target));
                    if (value != null || !f.FieldType.IsValueType)
                    {
                        f.SetValue(target, value);
                    }
                }
            }
            return target;
        }

        private static object Read(JsonElement v, Type type, object current)
        {
            if (v.ValueKind == JsonValueKind.Null)
            {
                return type.IsValueType ? current : null;
            }
            if (type == typeof(string))
            {
                return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            }
            if (type == typeof(bool))
            {
                return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.String && v.GetString() == "true");
            }
            if (type.IsEnum || type.IsPrimitive)
            {
                double d;
                if (v.ValueKind == JsonValueKind.Number)
                {
                    d = v.GetDouble();
                }
                else if (v.ValueKind != JsonValueKind.String || !double.TryParse(v.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    return current;
                }
                if (type.IsEnum)
                {
                    return Enum.ToObject(type, (long)d);
                }
                if (type == typeof(long) && v.ValueKind == JsonValueKind.Number && v.TryGetInt64(out long l))
                {
                    return l;
                }
                return type == typeof(char) ? (object)(char)(int)d : Convert.ChangeType(type == typeof(float) || type == typeof(double) ? d : Math.Truncate(d), type, CultureInfo.InvariantCulture);
            }
            Type element = Element(type);
            if (element != null)
            {
                if (v.ValueKind != JsonValueKind.Array)
                {
                    return current;
                }
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (JsonElement item in v.EnumerateArray())
                {
                    list.Add(Read(item, element, element.IsValueType ? Activator.CreateInstance(element) : null) ?? (element == typeof(string) ? null : null));
                }
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, list.Count);
                    list.CopyTo(array, 0);
                    return array;
                }
                return list;
            }
            if (v.ValueKind != JsonValueKind.Object)
            {
                return current;
            }
            return ReadObject(v, current ?? New(type));
        }
    }
}
