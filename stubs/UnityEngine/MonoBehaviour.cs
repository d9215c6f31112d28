// Stand-in for the Unity engine: MonoBehaviour with coroutines and Invoke, and the yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (gameObject is not null && !gameObject.Live)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, root = routine };
            c.stack.Push(routine);
            EngineHost.Coroutines.Add(c);
            EngineHost.Advance(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in EngineHost.Coroutines)
                if (ReferenceEquals(c.owner, this) && c.root == routine) c.done = true;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine is not null) routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in EngineHost.Coroutines)
                if (ReferenceEquals(c.owner, this)) c.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            // A name with no parameterless method on the script is later skipped without a word,
            // while Unity logs that the method couldn't be called.
            EngineHost.Invokes.Add((this, methodName, Time.time + time));
        }

        internal override Component Clone()
        {
            var m = (MonoBehaviour)base.Clone();
            m.awoken = m.started = false;
            return m;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        // Nested IEnumerators run inside the same coroutine; the top one is running.
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame = -1;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
