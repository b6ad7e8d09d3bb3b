// Stand-in for the Unity engine's Coroutine (outside code): a running routine, stepped by Player's frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeTime;
        internal Coroutine waitFor;
        internal bool done;
        internal int lastFrame;

        // Runs the routine up to its next yield; returns false once it has ended.
        internal bool Step()
        {
            lastFrame = Player.FrameCount;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is WaitForSeconds)
                    resumeTime = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is Coroutine)
                    waitFor = (Coroutine)y;
                else if (y is IEnumerator)
                {
                    stack.Push((IEnumerator)y);
                    continue;
                }
                return true;
            }
            done = true;
            return false;
        }

        internal bool Ready()
        {
            if (lastFrame == Player.FrameCount)
                return false;
            if (waitFor != null && !waitFor.done)
                return false;
            waitFor = null;
            return Time.time >= resumeTime;
        }
    }
}
