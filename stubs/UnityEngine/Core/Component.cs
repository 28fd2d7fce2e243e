// Stand-in for UnityEngine (engine): Component, Behaviour and MonoBehaviour (lifecycle state, coroutines, Invoke)
// and the coroutine yield types.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.tf;
        /// <summary>
        /// This stub makes tag read-only, while Unity's Component.tag also has a setter that
        /// changes the game object's tag.
        /// </summary>
        public string tag => go.tag;

        /// <summary>
        /// This stub compares plain strings, so a tag that is not defined simply gives false; Unity
        /// reports an error for a tag missing from the project's tag list.
        /// </summary>
        public bool CompareTag(string value) => go.tag == value;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get => m_enabled;
            set { if (m_enabled == value) return; m_enabled = value; (this as MonoBehaviour)?.Refresh(); }
        }

        public bool isActiveAndEnabled => m_enabled && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        // awoken: Awake has run; live: OnEnable has run and the script is enabled on an active object; started: Start has run.
        internal bool awoken, live, started;

        internal void Refresh()
        {
            if (destroyed || go.pending || go.asset) return;
            bool active = go.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                EngineHost.behaviours.Add(this);
                EngineHost.Send(this, "Awake");
                if (destroyed) return;
                active = go.activeInHierarchy;
            }
            bool want = active && m_enabled && awoken;
            if (want != live)
            {
                live = want;
                EngineHost.Send(this, want ? "OnEnable" : "OnDisable");
            }
            if (!go.activeInHierarchy) StopAllCoroutines();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            EngineHost.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in EngineHost.coroutines) if (ReferenceEquals(c.owner, this)) c.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            if (EngineHost.FindMethod(GetType(), methodName, 0) == null)
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else EngineHost.invokes.Add((this, methodName, EngineHost.now + time));
        }

        public void CancelInvoke() => EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.mb, this));
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, eof;
        internal int frame;
        internal double until;
        internal Coroutine waitFor;

        internal bool Ready => !eof && Time.frameCount >= frame && EngineHost.now + EngineHost.Eps >= until && (waitFor == null || waitFor.done);

        internal void Advance()
        {
            waitFor = null;
            while (!done)
            {
                var e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x) { EngineHost.LogException(x); done = true; return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                until = 0;
                switch (e.Current)
                {
                    case IEnumerator nested: stack.Push(nested); continue;
                    case Coroutine c when c.done: continue;
                    case Coroutine c: waitFor = c; break;
                    case WaitForSeconds w: until = EngineHost.now + w.seconds; break;
                    case WaitForEndOfFrame _: eof = true; break;
                }
                frame = Time.frameCount + 1;
                return;
            }
        }
    }
}
