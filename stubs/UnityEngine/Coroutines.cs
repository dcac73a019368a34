// Stand-in for Unity's coroutine waits (Unity is not rebuilt): Coroutine, WaitForSeconds, AsyncOperation, ...
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !_predicate(); }
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitWhile(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return _predicate(); }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int scene = -1;
        private bool _done;

        public bool isDone
        {
            get { return _done; }
        }

        public float progress { get; internal set; }

        /// <summary>
        /// This stub only stores priority and nothing reads it, while Unity uses it to order queued
        /// asynchronous operations.
        /// </summary>
        public int priority { get; set; }

        public bool allowSceneActivation { get; set; } = true;

        /// <summary>
        /// A handler added after Finish never runs in this stub, whereas Unity calls a handler
        /// registered on an already completed operation straight away.
        /// </summary>
        public event Action<AsyncOperation> completed;

        internal void Finish()
        {
            progress = 1;
            _done = true;
            completed?.Invoke(this);
        }

        // A scene load: progress runs up to 0.9 over a few frames, then waits for allowSceneActivation.
        internal void Advance()
        {
            if (progress < 0.9f)
            {
                progress = Math.Min(0.9f, progress + 0.3f);
            }
            else if (allowSceneActivation)
            {
                Engine.SceneLoads.Remove(this);
                Engine.PendingScene = scene;
                Engine.LoadPending();
                Finish();
            }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal string method;
        internal bool done;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private object _wait;
        private int _frame;
        private float _until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            this.owner = owner;
            this.routine = routine;
            this.method = method;
            _stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            Engine.Coroutines.Remove(this);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (_wait is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame)
            {
                return false;
            }
            if (_wait is WaitForSeconds)
            {
                return Engine.TimeNow >= _until;
            }
            if (_wait is Coroutine other)
            {
                return other.done;
            }
            if (_wait is AsyncOperation op)
            {
                return op.isDone;
            }
            // Unity resumes after one frame on any other yielded object, but this stub polls the
            // object's bool isDone or IsDone property when it has one.
            if (_wait != null)
            {
                PropertyInfo isDone = _wait.GetType().GetProperty("isDone") ?? _wait.GetType().GetProperty("IsDone");
                if (isDone != null && isDone.PropertyType == typeof(bool))
                {
                    return (bool)isDone.GetValue(_wait);
                }
            }
            // WaitForFixedUpdate has no case above, so here it resumes on a later frame like null,
            // not after the next physics step as in Unity.
            return Engine.FrameCount > _frame;
        }

        // Runs the routine to its next wait; a yielded enumerator runs nested, at once.
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = _stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!moved)
                {
                    _stack.Pop();
                    if (_stack.Count == 0)
                    {
                        Stop();
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                _wait = current;
                _frame = Engine.FrameCount;
                if (current is WaitForSeconds w)
                {
                    _until = Engine.TimeNow + w.seconds;
                }
                return;
            }
        }
    }
}
