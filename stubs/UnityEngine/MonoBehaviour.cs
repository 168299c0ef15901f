// Stand-in for UnityEngine.MonoBehaviour and the yield instructions: coroutines, Invoke and the
// messages (Awake, OnEnable, Start, Update, ...) are run by Runtime's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabledCalled;

        internal override void ResetForClone(GameObject g)
        {
            base.ResetForClone(g);
            awoken = started = onEnabledCalled = false;
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine); }

        /// <summary>
        /// Only the Coroutine overload exists; Unity also stops a coroutine by its IEnumerator or
        /// method name and offers StopAllCoroutines.
        /// </summary>
        public void StopCoroutine(Coroutine routine) { Runtime.StopCoroutine(routine); }

        public void Invoke(string methodName, float time) { Runtime.AddInvoke(this, methodName, time); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
        internal int steppedFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> doneCheck = () => true;
        public bool isDone { get { return doneCheck(); } }
    }
}
