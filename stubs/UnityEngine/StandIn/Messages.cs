// Stand-in machinery (not Unity's): finds the message methods (Awake, Update, ...) that a script declares.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace StandIn
{
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string, bool), MethodInfo> Cache = new Dictionary<(Type, string, bool), MethodInfo>();

        // The most derived declaration wins, as in Unity; one with an argument when one is given.
        public static MethodInfo Find(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            lock (Cache)
            {
                MethodInfo found;
                if (Cache.TryGetValue(key, out found))
                {
                    return found;
                }
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        int count = m.GetParameters().Length;
                        if (m.Name == name && (count == 0 || (withArg && count == 1)))
                        {
                            found = m;
                            if (count == (withArg ? 1 : 0))
                            {
                                break;
                            }
                        }
                    }
                }
                Cache[key] = found;
                return found;
            }
        }
    }
}
