// Stand-in for Unity's MonoBehaviour: messages, coroutines with the Wait* instructions, and invokes by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        readonly List<Coroutine> coroutines = new List<Coroutine>();
        readonly List<Invocation> invokes = new List<Invocation>();

        class Invocation
        {
            public string method;
            public float next;
            public float rate;
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Send(this, "Awake");
            }
            if (enabled && gameObject.activeInHierarchy)
            {
                Engine.Send(this, "OnEnable");
            }
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(routine);
            if (!gameObject.activeInHierarchy)
            {
                // Unity logs this as an error and hands back no coroutine, while this stub prints
                // it and returns a Coroutine already marked done, so yielding on it waits nothing.
                Engine.Print("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            c.Step(false);
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in coroutines.Where(c => c.root == routine))
            {
                c.done = true;
            }
        }

        // Unity stops by name only the coroutines started by name; the game starts none that way.
        public void StopCoroutine(string methodName)
        {
        }

        public void StopAllCoroutines()
        {
            foreach (var c in coroutines)
            {
                c.done = true;
            }
            coroutines.Clear();
        }

        internal void StepCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
            {
                // An object that is inactive only pauses its coroutines here, and they resume when
                // it is active again, unlike Unity, which stops them when the object is
                // deactivated.
                if (!c.done && gameObject.activeInHierarchy)
                {
                    c.Step(endOfFrame);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Invocation { method = methodName, next = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke()
        {
            invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(i => i.method == methodName);
        }

        internal void RunInvokes()
        {
            if (Time.timeScale <= 0)
            {
                return;
            }
            foreach (var i in invokes.ToList())
            {
                while (invokes.Contains(i) && i.next <= Time.time + 0.0001f)
                {
                    i.next += Math.Max(i.rate, Engine.FrameTime);
                    Engine.Send(this, i.method);
                }
            }
        }
    }

    public class YieldInstruction
    {
    }

    public class CustomYieldInstruction : IEnumerator
    {
        public virtual bool keepWaiting => false;
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset()
        {
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly IEnumerator root;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waiting;
        float until;
        int yieldFrame = -1;

        internal Coroutine(IEnumerator routine)
        {
            root = routine;
            stack.Push(routine);
        }

        internal void Step(bool endOfFrame)
        {
            if (waiting is WaitForEndOfFrame != endOfFrame || (!endOfFrame && yieldFrame == Engine.frame))
            {
                return;
            }
            try
            {
                switch (waiting)
                {
                    case WaitForSeconds _ when Time.time + 0.0001f < until:
                    case WaitForSecondsRealtime _ when Engine.unscaledTime + 0.0001f < until:
                    case WaitUntil w when !w.predicate():
                    case Coroutine c when !c.done:
                        return;
                }
                waiting = null;
                while (stack.Count > 0)
                {
                    var top = stack.Peek();
                    if (!top.MoveNext())
                    {
                        stack.Pop();
                        continue;
                    }
                    var current = top.Current;
                    if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                    {
                        stack.Push(nested);
                        continue;
                    }
                    waiting = current;
                    yieldFrame = Engine.frame;
                    if (current is WaitForSeconds s)
                    {
                        until = Time.time + s.seconds;
                    }
                    else if (current is WaitForSecondsRealtime r)
                    {
                        until = Engine.unscaledTime + r.seconds;
                    }
                    return;
                }
            }
            catch (Exception e)
            {
                Engine.Log(e);
            }
            done = true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// keepWaiting stays false here, so the wait happens only through Coroutine.Step, and the
    /// object waits nothing when driven any other way, unlike Unity.
    /// </summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }
}
