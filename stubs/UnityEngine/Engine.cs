// Stand-in for the Unity engine's player loop: frames of 1/60 s on engine time (Time.time), the
// scripts' Start and Update, coroutines (yielding null, WaitForSeconds or an AsyncOperation) and
// DOTween's tweens. An exception in a script is printed and kept, and the frame goes on, as in
// the engine's console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        private static long frame;

        internal static double now => frame / 60.0;

        /// <summary>What the scripts threw, in order.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        /// <summary>For the host: frames keep pace with the clock, as on a device.</summary>
        public static bool realTime;

        /// <summary>Runs the given seconds of frames.</summary>
        public static void Run(float seconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 1; i <= (int)Math.Round(seconds * 60); i++)
            {
                TimeSpan ahead = TimeSpan.FromSeconds(i / 60.0) - clock.Elapsed;
                if (realTime && ahead > TimeSpan.Zero)
                {
                    Thread.Sleep(ahead);
                }
                frame++;
                foreach (GameObject root in GameObject.roots.ToArray())
                {
                    if (root.activeSelf)
                    {
                        root.Visit(mb => mb.Tick(), true);
                    }
                }
                foreach (Routine r in routines.ToArray())
                {
                    if (routines.Contains(r) && now >= r.resumeAt - 1e-9)
                    {
                        Step(r);
                    }
                }
                DG.Tweening.DOTween.Step(1 / 60f);
            }
        }

        /// <summary>Runs a piece of the game's code as the engine does: what it throws is printed and kept.</summary>
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                errors.Add(e);
                Console.WriteLine("[Error] " + e);
            }
        }

        /// <summary>Calls the object's own method of that name and argument count, if it has one.</summary>
        internal static void Call(object target, string method, params object[] args)
        {
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == method && m.GetParameters().Length == args.Length)
                    {
                        Guard(() => m.Invoke(target, args));
                        return;
                    }
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Guard(() => throw new InvalidOperationException("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!"));
                return;
            }
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        internal static void StopCoroutine(IEnumerator body)
        {
            routines.RemoveAll(r => r.body == body);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            routines.RemoveAll(r => r.owner == owner);
        }

        private static void Step(Routine r)
        {
            bool more = false;
            Guard(() => more = r.body.MoveNext());
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.resumeAt = wait != null ? now + wait.seconds : now + 1 / 120.0;
        }
    }

    public static class Time
    {
        /// <summary>Seconds of engine time.</summary>
        public static float time => (float)Engine.now;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>A request that is done; the coroutine that yields it goes on next frame.</summary>
    public class AsyncOperation
    {
    }
}
