// Stand-in for the NotificationCenter script: named notifications delivered to the observers' methods of that name.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class Notification
{
    public Component sender;
    public string name;
    public object data;

    public Notification(Component sender, string name, object data)
    {
        this.sender = sender;
        this.name = name;
        this.data = data;
    }
}

public class NotificationCenter
{
    static NotificationCenter defaultCenter;
    readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter()
    {
        if (defaultCenter == null)
            defaultCenter = new NotificationCenter();
        return defaultCenter;
    }

    public void AddObserver(Component observer, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
            observers[name] = list = new List<Component>();
        if (!list.Contains(observer))
            list.Add(observer);
    }

    public void PostNotification(Component sender, string name, object data = null)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
            return;
        Notification note = new Notification(sender, name, data);
        // Destroyed observers drop out, as a message to them would reach nobody.
        list.RemoveAll(o => o == null);
        foreach (Component observer in list.ToArray())
        {
            MethodInfo method = FindMethod(observer.GetType(), name);
            if (method == null)
                continue;
            method.Invoke(observer, method.GetParameters().Length == 1 ? new object[] { note } : null);
        }
    }

    static MethodInfo FindMethod(System.Type type, string name)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (System.Type t = type; t != null; t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(flags))
            {
                if (m.Name != name)
                    continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0 || (ps.Length == 1 && ps[0].ParameterType == typeof(Notification)))
                    return m;
            }
        }
        return null;
    }
}
