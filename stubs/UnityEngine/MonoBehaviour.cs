// Stand-in for UnityEngine.MonoBehaviour (Unity is not rebuilt): coroutines and invokes on the player's frames.
using System.Collections;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public bool useGUILayout { get; set; } = true;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // A null routine gives null here without any error, unlike Unity, which throws
            // NullReferenceException for a null routine.
            if (routine == null)
            {
                return null;
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine, null);
            Engine.Coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Messages.Find(GetType(), methodName, value != null);
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            Coroutine c = StartCoroutine(routine);
            if (c != null)
            {
                c.method = methodName;
            }
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.Coroutines.Where(c => c.owner == this && c.routine == routine).ToArray())
            {
                c.Stop();
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this)
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.Coroutines.Where(c => c.owner == this && c.method == methodName).ToArray())
            {
                c.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.Coroutines.Where(c => c.owner == this).ToArray())
            {
                c.Stop();
            }
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invokes.Add(new Invocation { Owner = this, Method = methodName, At = Engine.TimeNow + time });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Invokes.Add(new Invocation { Owner = this, Method = methodName, At = Engine.TimeNow + time, Rate = repeatRate });
        }

        public void CancelInvoke()
        {
            Engine.Invokes.RemoveAll(i => i.Owner == this);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.Invokes.RemoveAll(i => i.Owner == this && i.Method == methodName);
        }

        public bool IsInvoking()
        {
            return Engine.Invokes.Any(i => i.Owner == this);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.Invokes.Any(i => i.Owner == this && i.Method == methodName);
        }

        internal override void Deactivated()
        {
            base.Deactivated();
            StopAllCoroutines();
        }

        internal override void Destroyed()
        {
            base.Destroyed();
            StopAllCoroutines();
            CancelInvoke();
        }

        internal override Component CloneFor(GameObject target)
        {
            var copy = (MonoBehaviour)base.CloneFor(target);
            copy.started = false;
            return copy;
        }
    }
}
