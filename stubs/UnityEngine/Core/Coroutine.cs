// Stand-in for Unity's coroutines and yield instructions (yield null, WaitForSeconds in scaled time, nested enumerators).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waiting;
        float resumeAt, resumeAtReal;
        int lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                if (Time.frameCount <= lastFrame) return false;
                if (waiting is Coroutine other) return other.done;
                return Time.time >= resumeAt && Time.unscaledTime >= resumeAtReal;
            }
        }

        internal void Step()
        {
            waiting = null;
            lastFrame = Time.frameCount;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                if (current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                else if (current is WaitForSecondsRealtime r) resumeAtReal = Time.unscaledTime + r.waitTime;
                else if (current is Coroutine c) waiting = c;
                // Any other yielded value resumes next frame; Unity gives other yield
                // instructions, such as WaitForEndOfFrame or WaitForFixedUpdate, their own timing.
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        public float waitTime;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
    }
}
