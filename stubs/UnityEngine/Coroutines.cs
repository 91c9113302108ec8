// Stand-in for Unity's coroutine and timing machinery: Coroutine, WaitForSeconds, WaitUntil, and
// (not a Unity API) the scheduler that resumes coroutines, runs Invoke calls and the host's posted
// actions on simulated frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal object waitFor;
        internal double resumeAt;
        internal long yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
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
    /// Unity's WaitUntil derives from CustomYieldInstruction and is itself an IEnumerator. This one
    /// is a plain holder of the predicate, which the scheduler recognizes by type and checks once
    /// per frame, starting with the frame after the yield.
    /// </summary>
    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }
            this.predicate = predicate;
        }
    }

    internal static class StandInScheduler
    {
        private sealed class Timed
        {
            internal MonoBehaviour Owner;
            internal MethodInfo Method;
            internal Action Action;
            internal double Due;
            internal long Frame;
            internal long Order;
        }

        internal const double Epsilon = 1e-6;

        private static readonly List<Coroutine> Running = new List<Coroutine>();
        private static readonly List<Timed> Invokes = new List<Timed>();
        private static readonly List<Timed> Posts = new List<Timed>();
        private static readonly object PostLock = new object();
        private static long order;

        internal static long Frame;

        /// <summary>Simulated time of the current frame, in seconds.</summary>
        internal static double Now
        {
            // Every simulated frame adds the same Host.FrameTime, so waits resume on the first
            // frame whose time reaches them, unlike Unity, where time advances by each frame's
            // real duration. With a 0.1 s step, a WaitForSeconds(0.25) yielded at frame 0 resumes
            // at frame 3 (0.3 s).
            get { return Frame * (double)Host.FrameTime; }
        }

        // ---- invoking with Unity's error handling ----

        /// <summary>Calls the method; an exception is written to the log and swallowed.</summary>
        internal static object InvokeLogged(MethodInfo method, object target, params object[] args)
        {
            try
            {
                return method.Invoke(target, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return null;
        }

        internal static void LogException(Exception e)
        {
            Debug.LogError(e.ToString());
        }

        /// <summary>Calls the method and lets an exception in it reach the caller unchanged.</summary>
        internal static object InvokeRethrow(MethodInfo method, object target, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                throw;
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new ArgumentNullException("routine");
            }
            if (owner.destroyedFlag)
            {
                Debug.LogError("Coroutine couldn't be started because " + owner.GetType().Name + " is destroyed.");
                return null;
            }
            if (!ReferenceEquals(owner.owner, null) && !owner.owner.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            Running.Add(c);
            Advance(c);
            return c;
        }

        private static void Advance(Coroutine c)
        {
            bool moved;
            try
            {
                moved = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                moved = false;
            }
            if (!moved || c.done)
            {
                c.done = true;
                return;
            }
            object yielded = c.routine.Current;
            c.yieldFrame = Frame;
            c.waitFor = null;
            if (yielded is WaitForSeconds wait)
            {
                c.waitFor = wait;
                c.resumeAt = Now + wait.seconds;
            }
            else if (yielded is WaitUntil || yielded is Coroutine || yielded is WWW)
            {
                c.waitFor = yielded;
            }
            else if (yielded is IEnumerator nested)
            {
                Coroutine child = new Coroutine(c.owner, nested);
                Running.Add(child);
                Advance(child);
                c.waitFor = child;
            }
        }

        private static bool Ready(Coroutine c)
        {
            if (Frame <= c.yieldFrame)
            {
                return false;
            }
            object w = c.waitFor;
            if (w == null)
            {
                return true;
            }
            if (w is WaitForSeconds)
            {
                return Now + Epsilon >= c.resumeAt;
            }
            if (w is WaitUntil until)
            {
                return until.predicate();
            }
            if (w is Coroutine other)
            {
                return other.done;
            }
            if (w is WWW www)
            {
                return www.isDone;
            }
            return true;
        }

        internal static void RunCoroutines()
        {
            Coroutine[] snapshot = Running.ToArray();
            foreach (Coroutine c in snapshot)
            {
                if (c.done)
                {
                    continue;
                }
                if (c.owner.destroyedFlag)
                {
                    c.done = true;
                    continue;
                }
                bool ready;
                try
                {
                    ready = Ready(c);
                }
                catch (Exception e)
                {
                    LogException(e);
                    c.done = true;
                    continue;
                }
                if (ready)
                {
                    Advance(c);
                }
            }
            Running.RemoveAll(c => c.done);
        }

        /// <summary>Stops the behaviour's coroutines (its object was deactivated or destroyed).</summary>
        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in Running)
            {
                if (ReferenceEquals(c.owner, owner))
                {
                    c.done = true;
                }
            }
        }

        /// <summary>Stops the coroutines and pending Invoke calls of a destroyed behaviour.</summary>
        internal static void Forget(MonoBehaviour owner)
        {
            StopCoroutines(owner);
            Invokes.RemoveAll(t => ReferenceEquals(t.Owner, owner));
        }

        // ---- Invoke ----

        internal static void Invoke(MonoBehaviour owner, string methodName, float delay)
        {
            MethodInfo method = methodName == null ? null : StandInWorld.FindParameterless(owner.GetType(), methodName);
            if (method == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Timed t = new Timed();
            t.Owner = owner;
            t.Method = method;
            t.Due = Now + Math.Max(0f, delay);
            t.Frame = Frame;
            t.Order = ++order;
            Invokes.Add(t);
        }

        internal static void RunInvokes()
        {
            List<Timed> due = TakeDue(Invokes);
            foreach (Timed t in due)
            {
                if (!t.Owner.destroyedFlag)
                {
                    InvokeLogged(t.Method, t.Owner);
                }
            }
        }

        // ---- posted actions ----

        internal static void Post(Action action, float delay)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            Timed t = new Timed();
            t.Action = action;
            lock (PostLock)
            {
                t.Due = Now + Math.Max(0f, delay);
                t.Frame = Frame;
                t.Order = ++order;
                Posts.Add(t);
            }
        }

        internal static void RunPosts()
        {
            List<Timed> due;
            lock (PostLock)
            {
                due = TakeDue(Posts);
            }
            foreach (Timed t in due)
            {
                try
                {
                    t.Action();
                }
                catch (Exception e)
                {
                    LogException(e);
                }
            }
        }

        private static List<Timed> TakeDue(List<Timed> list)
        {
            double now = Now + Epsilon;
            List<Timed> due = list.FindAll(t => t.Frame < Frame && t.Due <= now);
            if (due.Count > 0)
            {
                list.RemoveAll(t => t.Frame < Frame && t.Due <= now);
                due.Sort((a, b) => a.Due != b.Due ? a.Due.CompareTo(b.Due) : a.Order.CompareTo(b.Order));
            }
            return due;
        }

        internal static void Reset()
        {
            foreach (Coroutine c in Running)
            {
                c.done = true;
            }
            Running.Clear();
            Invokes.Clear();
            lock (PostLock)
            {
                Posts.Clear();
                Frame = 0;
            }
        }
    }
}
