// Stand-in for Android's Android.OS (Looper, Handler, Bundle, Build), for running the app here.
// The host owns the one UI thread: it sets Looper.MainLooper.Thread and runs the queue.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
        public Thread Thread { get; set; }
        readonly List<(long due, Action action)> queue = new List<(long, Action)>();

        public bool IsCurrentThread => Thread == System.Threading.Thread.CurrentThread;

        internal void Post(Action action, long delayMs = 0)
        {
            lock (queue) queue.Add((System.Environment.TickCount64 + delayMs, action));
        }

        // Takes the next action that is due (null when none); the host runs it.
        internal Action Next()
        {
            lock (queue)
            {
                long now = System.Environment.TickCount64;
                int i = queue.FindIndex(q => q.due <= now);
                if (i < 0) return null;
                var a = queue[i].action;
                queue.RemoveAt(i);
                return a;
            }
        }
    }

    // await continuations made on the UI thread come back to it, as on Android.
    internal sealed class LooperSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) => Looper.MainLooper.Post(() => d(state));
        public override void Send(SendOrPostCallback d, object state) => Looper.MainLooper.Post(() => d(state));
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;
        public Handler() : this(Looper.MainLooper) { }
        public Handler(Looper looper) { this.looper = looper; }
        public bool Post(Action action) { looper.Post(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { looper.Post(action, delayMillis); return true; }
    }

    public class Bundle : Java.Lang.Object { }

    public enum BuildVersionCodes { Lollipop = 21, M = 23, O = 26, P = 28 }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }
}
