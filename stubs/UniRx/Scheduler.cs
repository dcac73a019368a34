// Stand-in for UniRx's schedulers: work queued for the player's main thread and run on its frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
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
        private static Triggers.MainThreadTrigger ticker;

        // Called from the main thread: the first user creates the hidden object whose Update ticks the queue.
        public static void EnsureTicker()
        {
            if (ticker == null)
            {
                GameObject go = new GameObject("UniRx.MainThread");
                UnityEngine.Object.DontDestroyOnLoad(go);
                ticker = go.AddComponent<Triggers.MainThreadTrigger>();
            }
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
            EnsureTicker();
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
            EnsureTicker();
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
                Debug.LogError(e.ToString());
            }
        }
    }
}

namespace UniRx.Triggers
{
    public class MainThreadTrigger : MonoBehaviour
    {
        private void Update()
        {
            MainThreadDispatcher.Tick();
        }
    }
}
