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
        readonly List<Action> queue = new List<Action>();

        public bool IsCurrentThread => Thread == System.Threading.Thread.CurrentThread;

        internal void Post(Action action)
        {
            lock (queue) queue.Add(action);
        }

        // Takes the next action (null when none); the host runs it.
        internal Action Next()
        {
            lock (queue)
            {
                if (queue.Count == 0) return null;
                var a = queue[0];
                queue.RemoveAt(0);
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
        public Handler(Looper looper) { this.looper = looper; }
        public bool Post(Action action) { looper.Post(action); return true; }
    }

    public class Bundle : Java.Lang.Object { }

    public enum BuildVersionCodes { P = 28 }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }
}
