// Stand-in for the Android host (plain): Android.OS types, the app's process and the main thread's loop (Android's
// Looper), which the host (stubs/Launcher) and the tests run.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    // The app's process is this one.
    public static class Process
    {
        public static int MyPid() { return Environment.ProcessId; }

        public static void KillProcess(int pid)
        {
            if (pid == MyPid())
                Environment.Exit(1);
        }
    }

    // Work posted from any thread runs, in order and when due, on the thread that pumps the loop: that thread is the
    // main thread, with the loop's SynchronizationContext, so awaits started there come back to it.
    public static class MainLoop
    {
        class Work { public long Due; public Action Action; }

        class LoopContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) { MainLoop.Post(() => d(state)); }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread) { d(state); return; }
                using (var done = new ManualResetEventSlim())
                {
                    MainLoop.Post(() => { try { d(state); } finally { done.Set(); } });
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy() { return this; }
        }

        static readonly object gate = new object();
        static readonly List<Work> queue = new List<Work>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static Thread mainThread;

        public static SynchronizationContext Context { get; } = new LoopContext();
        public static bool IsMainThread { get { return Thread.CurrentThread == mainThread; } }

        // Raised on the main thread after each run of work (the Forms platform updates the screen then).
        internal static event Action WorkDone;

        public static void Post(Action action) { Post(action, 0); }

        public static void Post(Action action, long delayMillis)
        {
            lock (gate)
            {
                var work = new Work { Due = clock.ElapsedMilliseconds + Math.Max(0, delayMillis), Action = action };
                int i = queue.Count;
                while (i > 0 && queue[i - 1].Due > work.Due)
                    i--;
                queue.Insert(i, work);
                Monitor.PulseAll(gate);
            }
        }

        // Runs an action on the main thread now (the calling thread becomes it), then the work that is due.
        public static void Run(Action action)
        {
            Enter(out var previous);
            try { action(); RunDue(true); }
            finally { Leave(previous); }
        }

        // Runs all the work that is due now; returns how many items ran.
        public static int Pump()
        {
            Enter(out var previous);
            try { return RunDue(false); }
            finally { Leave(previous); }
        }

        static int RunDue(bool ranAction)
        {
            int count = 0;
            Action next;
            while ((next = Take()) != null)
            {
                next();
                count++;
            }
            if (count > 0 || ranAction)
                WorkDone?.Invoke();
            return count;
        }

        // Pumps, waiting for work, until the condition holds or the time is up; returns the condition.
        public static bool RunUntil(Func<bool> condition, int timeoutMillis = 10000)
        {
            long end = clock.ElapsedMilliseconds + timeoutMillis;
            Enter(out var previous);
            try
            {
                while (true)
                {
                    Pump();
                    if (condition())
                        return true;
                    if (!WaitForWork(end - clock.ElapsedMilliseconds))
                        return condition();
                }
            }
            finally { Leave(previous); }
        }

        // Pumps until nothing new has come due for quietMillis (or the time is up); returns false on time up.
        public static bool RunUntilIdle(int quietMillis = 300, int timeoutMillis = 10000)
        {
            long end = clock.ElapsedMilliseconds + timeoutMillis;
            Enter(out var previous);
            try
            {
                while (clock.ElapsedMilliseconds < end)
                {
                    Pump();
                    if (!WaitForWork(Math.Min(quietMillis, end - clock.ElapsedMilliseconds)))
                        return true;
                }
                return false;
            }
            finally { Leave(previous); }
        }

        // Drops all pending work (a test starting a new app).
        public static void Clear()
        {
            lock (gate)
                queue.Clear();
        }

        static Action Take()
        {
            lock (gate)
            {
                if (queue.Count == 0 || queue[0].Due > clock.ElapsedMilliseconds)
                    return null;
                var work = queue[0];
                queue.RemoveAt(0);
                return work.Action;
            }
        }

        // Waits until some work is due, at most waitMillis; returns whether some is.
        static bool WaitForWork(long waitMillis)
        {
            lock (gate)
            {
                long end = clock.ElapsedMilliseconds + waitMillis;
                while (true)
                {
                    long now = clock.ElapsedMilliseconds;
                    if (queue.Count > 0 && queue[0].Due <= now)
                        return true;
                    if (now >= end)
                        return false;
                    long wait = end - now;
                    if (queue.Count > 0)
                        wait = Math.Min(wait, queue[0].Due - now);
                    Monitor.Wait(gate, (int)Math.Max(1, wait));
                }
            }
        }

        static void Enter(out SynchronizationContext previous)
        {
            previous = SynchronizationContext.Current;
            mainThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(Context);
        }

        static void Leave(SynchronizationContext previous)
        {
            SynchronizationContext.SetSynchronizationContext(previous);
        }
    }
}
