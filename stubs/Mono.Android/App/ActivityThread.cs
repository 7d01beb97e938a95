// Stand-in part: runs the app's activities (the back stack) on the host's UI thread, as Android's ActivityThread does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    internal static class ActivityThread
    {
        internal static readonly List<Activity> Stack = new List<Activity>();
        internal static readonly List<AlertDialog> Dialogs = new List<AlertDialog>();
        public static Activity Current => Stack.Count == 0 ? null : Stack[^1];

        // Creates the [Application] of the assembly, calls its OnCreate, then starts the MainLauncher activity.
        // The calling thread becomes the UI thread.
        public static void Launch(Assembly app)
        {
            AppFiles.App = app;
            Looper.MainLooper.Thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext());
            var types = app.GetTypes();
            var appType = types.First(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            var launcher = types.First(t => t.GetCustomAttribute<ActivityAttribute>(false)?.MainLauncher == true);
            Application.Instance = (Application)Activator.CreateInstance(appType, true);
            Application.Instance.OnCreate();
            Start(null, new Intent(Application.Instance, launcher), -1);
        }

        // As Android, the start happens after the calling callback returns.
        internal static void Start(Activity from, Intent intent, int requestCode)
        {
            if (intent.Component == null)
            {
                // Only an ActionView intent without a component is reported; any other is dropped,
                // unlike Android, which throws ActivityNotFoundException when nothing handles it.
                if (intent.Action == Intent.ActionView) Android.Runtime.HostDevices.Report("url " + intent.Data);
                return;
            }
            Looper.MainLooper.Post(() => DoStart(from, intent, requestCode));
        }

        static void DoStart(Activity from, Intent intent, int requestCode)
        {
            var type = intent.Component;
            var mode = type.GetCustomAttribute<ActivityAttribute>(false)?.LaunchMode ?? LaunchMode.Multiple;
            var top = Current;
            var existing = mode >= LaunchMode.SingleTask ? Stack.FirstOrDefault(a => a.GetType() == type) : null;
            if (existing != null)
            {
                // SingleTask: the one in the stack comes to the front, those above it are finished.
                top.DoPause();
                while (Current != existing) { var a = Current; Stack.Remove(a); Gone(a); }
                existing.Intent = intent;
                existing.DoNewIntent(intent);
                existing.DoStart();
                existing.DoResume();
                return;
            }
            top?.DoPause();
            var act = (Activity)Activator.CreateInstance(type, true);
            act.Intent = intent;
            act.caller = from;
            act.requestCode = requestCode;
            Stack.Add(act);
            act.DoCreate();
            if (!act.IsFinishing) { act.DoStart(); act.DoResume(); }
            top?.DoStop();
        }

        internal static void Finish(Activity act) => Looper.MainLooper.Post(() => DoFinish(act));

        static void DoFinish(Activity act)
        {
            if (!Stack.Contains(act)) return;
            if (act != Current) { Stack.Remove(act); Gone(act); return; }
            act.DoPause();
            Stack.Remove(act);
            var prev = Current;
            if (prev != null)
            {
                prev.DoStart();
                // The result reaches the caller only if it is the activity directly below, unlike
                // Android, which delivers it to the caller when it comes back.
                if (act.requestCode >= 0 && act.caller == prev) prev.DoActivityResult(act.requestCode, act.resultCode, act.resultData);
                prev.DoResume();
            }
            Gone(act);
        }

        internal static void FinishAll() => Looper.MainLooper.Post(() =>
        {
            while (Current != null) { var a = Current; a.IsFinishing = true; Stack.Remove(a); Gone(a); }
        });

        static void Gone(Activity act)
        {
            act.IsFinishing = true;
            act.DoDestroy();
            Dialogs.RemoveAll(d => d.Owner == act);
        }

        internal static string Quote(string text) => "\"" + (text ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
    }
}
