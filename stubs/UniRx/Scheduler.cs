// Stand-in for UniRx's schedulers: work queued for the player's main thread and run on its frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    /// <summary>
    /// UniRx's IScheduler also has Now and a Schedule that takes a due time; this stub's interface
    /// has only the immediate Schedule.
    /// </summary>
    public interface IScheduler
    {
        IDisposable Schedule(Action action);
    }

    public static class Scheduler
    {
        public static readonly IScheduler MainThread = new MainThreadScheduler();

        private class MainThreadScheduler : IScheduler
        {
            public IDisposable Schedule(Action action)
            {
                return MainThreadDispatcher.Schedule(0f, action);
            }
        }
    }

    internal static class MainThreadDispatcher
    {
        private class Item
        {
            public float due;
            public Action action;
        }

        private static readonly object gate = new object();
        private static readonly List<Item> items = new List<Item>();
        private static readonly List<Action> everyFrame = new List<Action>();

        // Ticked once a frame by the stand-in engine; a reset drops what was queued.
        static MainThreadDispatcher()
        {
            StandIn.Engine.Updating += Tick;
            StandIn.Engine.Resetting += () =>
            {
                lock (gate)
                {
                    items.Clear();
                }
                everyFrame.Clear();
            };
        }

        // Any thread may post; the action runs on the next frame.
        public static void Post(Action action)
        {
            lock (gate)
            {
                items.Add(new Item { due = float.MinValue, action = action });
            }
        }

        public static IDisposable Schedule(float seconds, Action action)
        {
            Item item = new Item { due = Time.time + seconds, action = action };
            lock (gate)
            {
                items.Add(item);
            }
            return new Disposable(() =>
            {
                lock (gate)
                {
                    items.Remove(item);
                }
            });
        }

        public static IDisposable EveryFrame(Action action)
        {
            everyFrame.Add(action);
            return new Disposable(() => everyFrame.Remove(action));
        }

        public static void Tick()
        {
            List<Item> due;
            lock (gate)
            {
                due = items.FindAll(i => i.due <= Time.time);
                items.RemoveAll(i => i.due <= Time.time);
            }
            foreach (Item item in due)
            {
                Run(item.action);
            }
            foreach (Action action in everyFrame.ToArray())
            {
                Run(action);
            }
        }

        private static void Run(Action action)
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
    }
}

namespace UniRx.Triggers
{
    // src imports this namespace and uses nothing from it.
    internal static class Placeholder
    {
    }
}
