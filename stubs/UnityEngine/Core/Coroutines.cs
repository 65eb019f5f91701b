// Stand-in for the Unity engine (Coroutine, YieldInstruction, WaitForSeconds), written to run the game
// headless. A coroutine runs at once up to its first yield, then resumes once a frame after Update:
// `yield return null` waits one frame, WaitForSeconds waits that long (at least one frame), a yielded
// IEnumerator runs nested and a yielded Coroutine is waited for.
using System.Collections;
using System.Collections.Generic;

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

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        internal bool done;
        internal int resumeFrame;
        internal double resumeTime;
        internal Coroutine waitingFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            routines.Push(routine);
        }
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            running.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        public static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in running)
            {
                if (ReferenceEquals(coroutine.owner, owner)) coroutine.done = true;
            }
        }

        public static void Clear()
        {
            running.Clear();
        }

        // Resumes every coroutine whose wait is over (one step of the frame).
        public static void Step()
        {
            foreach (Coroutine coroutine in running.ToArray())
            {
                if (coroutine.done || Time.frame < coroutine.resumeFrame || Time.now < coroutine.resumeTime - 1e-6) continue;
                if (coroutine.waitingFor != null && !coroutine.waitingFor.done) continue;
                Advance(coroutine);
            }
            running.RemoveAll(coroutine => coroutine.done);
        }

        private static void Advance(Coroutine coroutine)
        {
            coroutine.waitingFor = null;
            while (!coroutine.done)
            {
                IEnumerator top = coroutine.routines.Peek();
                if (!top.MoveNext())
                {
                    coroutine.routines.Pop();
                    if (coroutine.routines.Count == 0) coroutine.done = true;
                    continue;
                }
                coroutine.resumeFrame = Time.frame + 1;
                coroutine.resumeTime = 0;
                switch (top.Current)
                {
                    case IEnumerator nested:
                        coroutine.routines.Push(nested);
                        continue;
                    case WaitForSeconds wait:
                        coroutine.resumeTime = Time.now + wait.seconds;
                        return;
                    case Coroutine other:
                        coroutine.waitingFor = other;
                        return;
                    default:
                        return;
                }
            }
        }
    }
}
