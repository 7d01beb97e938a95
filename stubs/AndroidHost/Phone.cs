// Stand-in for the phone (Android's host), for running the app here. The phone's part: runs the app's UI thread, acts on host commands and prints the screen (format in the README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
    sealed class HostError : Exception { public HostError(string message) : base(message) { } }

    public sealed class Phone
    {
        readonly List<string> errors = new List<string>();

        public string Start(Assembly app = null)
        {
            app ??= Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "RenvaLia.Android.dll"));
            Guard(() => ActivityThread.Launch(app));
            return Print();
        }

        public string Command(string line)
        {
            Guard(() => Do(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries), line.Trim()));
            return Print();
        }

        // Android would crash on an exception escaping a UI callback; the host reports it as an `error` line and goes on.
        void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException { InnerException: not null } t) e = t.InnerException;
                if (e is HostError) { errors.Add(e.Message); return; }
                var frame = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
                errors.Add(e.GetType().Name + ": " + e.Message.Replace('\n', ' ') + (frame == null ? "" : " " + frame));
            }
        }

        public void RunUntilIdle()
        {
            // Stops after 100000 actions per call, unlike Android's looper, which keeps taking
            // messages without limit; a callback that keeps reposting itself ends here.
            for (int i = 0; i < 100000; i++)
            {
                var a = Looper.MainLooper.Next();
                if (a == null) return;
                Guard(a);
            }
        }

        public void Wait(int ms)
        {
            long end = System.Environment.TickCount64 + ms;
            do { RunUntilIdle(); Thread.Sleep(5); } while (System.Environment.TickCount64 < end);
            RunUntilIdle();
        }

        void Do(string[] w, string line)
        {
            var act = ActivityThread.Current;
            var dialog = ActivityThread.Dialogs.LastOrDefault(d => d.Owner == act || !(d.Owner is Activity));
            // As Android, a shown dialog is modal: touches don't reach the activity under it.
            if (dialog != null && "tap down up type seek".Split(' ').Contains(w[0])) throw new HostError(w[0] + " ignored: a dialog is open");
            string Rest(int n) => string.Join(" ", line.Split(' ', n + 1, StringSplitOptions.RemoveEmptyEntries).Skip(n));
            switch (w[0])
            {
                case "tap":
                    var v = Find(w[1]);
                    if (w.Length == 2) { Touch(v, w[1], MotionEventActions.Down, MotionEventActions.Up); break; }
                    var list = (ListView)v;
                    Usable(list, w[1]);
                    list.Layout();
                    int row = int.Parse(w[2]);
                    var rowView = list.GetChildAt(row) ?? throw new HostError("tap " + w[1] + ": no row " + row);
                    if (w.Length > 3)
                        Touch(rowView.FindViewById(IdOf(w[3])) ?? throw new HostError("tap: no view " + w[3] + " in row " + row), w[3],
                            MotionEventActions.Down, MotionEventActions.Up);
                    else list.PerformItemClick(rowView, row, list.Adapter.GetItemId(row));
                    break;
                case "down": Touch(Find(w[1]), w[1], MotionEventActions.Down); break;
                case "up": Touch(Find(w[1]), w[1], MotionEventActions.Up); break;
                case "type":
                    var tv = (TextView)Find(w[1]);
                    Usable(tv, w[1]);
                    // Sets the whole text at once, unlike Android, where typing reaches the view
                    // through the input method.
                    tv.Text = Rest(2);
                    break;
                case "seek":
                    var sb = (SeekBar)Find(w[1]);
                    Usable(sb, w[1]);
                    sb.SetProgress(int.Parse(w[2]), true);
                    break;
                case "key":
                case "keyup":
                    // Calls the activity's key handlers directly, unlike Android, which first
                    // offers the key to the focused view.
                    var code = int.TryParse(w[1], out int c) ? (Keycode)c : Enum.Parse<Keycode>(w[1], true);
                    if (w[0] == "key") act?.OnKeyDown(code, new KeyEvent(KeyEventActions.Down, code));
                    else act?.OnKeyUp(code, new KeyEvent(KeyEventActions.Up, code));
                    break;
                case "back":
                    if (dialog == null) act?.OnBackPressed();
                    else if (dialog.Cancelable) dialog.Cancel();
                    break;
                case "dialog":
                    if (dialog == null) throw new HostError("no dialog");
                    if (w[1] == "ok")
                    {
                        if (w.Length > 2) FirstEdit(dialog.View).Text = Rest(2);
                        dialog.Press(true);
                    }
                    else if (dialog.NegativeText != null) dialog.Press(false);
                    else if (dialog.Cancelable) dialog.Cancel();
                    else throw new HostError("dialog can't be cancelled");
                    break;
                case "camera": HostDevices.CameraFile = Rest(1); break;
                case "mic": HostDevices.MicFile = Rest(1); break;
                case "photo": HostDevices.PhotoFile = Rest(1); break;
                case "gps": HostDevices.SetLocation(double.Parse(w[1], CultureInfo.InvariantCulture), double.Parse(w[2], CultureInfo.InvariantCulture)); break;
                case "sensor": HostDevices.SetSensor(w[1], w.Skip(2).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray()); break;
                case "gun":
                    if (w[1] == "declare") HostDevices.DeclareGun(w[2]);
                    else HostDevices.GunButton(w[1], w[2] == "down");
                    break;
                case "wait": Wait(int.Parse(w[1])); break;
                case "screen": break;
                default: throw new HostError("unknown command: " + line);
            }
        }

        static int IdOf(string name) => AppFiles.IdOf(name, "id");

        static View Find(string name) =>
            ActivityThread.Current?.FindViewById(IdOf(name)) ?? throw new HostError("no view " + name + " on the screen");

        static void Usable(View v, string name)
        {
            if (!v.IsShown) throw new HostError("view " + name + " is hidden");
            if (!v.Enabled) throw new HostError("view " + name + " is disabled");
        }

        static void Touch(View v, string name, params MotionEventActions[] actions)
        {
            Usable(v, name);
            foreach (var a in actions) v.DispatchTouchEvent(new MotionEvent(a));
        }

        static EditText FirstEdit(View v)
        {
            if (v is EditText e) return e;
            if (v is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++)
                    if (FirstEdit(g.GetChildAt(i)) is EditText f) return f;
            return null;
        }

        public string Print()
        {
            RunUntilIdle();
            var sb = new StringBuilder();
            var act = ActivityThread.Current;
            sb.Append("activity ").Append(act?.GetType().FullName ?? "none").Append('\n');
            if (act != null) Views(act.content, sb);
            foreach (var d in ActivityThread.Dialogs.Where(d => d.Owner == act || !(d.Owner is Activity)))
            {
                sb.Append("dialog message=").Append(ActivityThread.Quote(d.Message));
                if (FirstEdit(d.View) is EditText e) sb.Append(" input=").Append(ActivityThread.Quote(e.Text));
                if (d.IconName != null) sb.Append(" image=").Append(d.IconName);
                sb.Append('\n');
            }
            foreach (var r in HostDevices.TakeReports()) sb.Append(r).Append('\n');
            foreach (var e in errors) sb.Append("error ").Append(e).Append('\n');
            errors.Clear();
            return sb.Append("== end\n").ToString();
        }

        static void Views(View v, StringBuilder sb)
        {
            if (v == null) return;
            (v as ListView)?.Layout();
            if (v.Id != 0) sb.Append("view ").Append(Describe(v)).Append('\n');
            if (v is ListView list)
                for (int i = 0; i < list.ChildCount; i++)
                {
                    var cells = new List<string>();
                    Cells(list.GetChildAt(i), cells);
                    sb.Append("  row ").Append(i).Append(": ").Append(string.Join(" | ", cells)).Append('\n');
                }
            else if (v is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++) Views(g.GetChildAt(i), sb);
        }

        static void Cells(View v, List<string> cells)
        {
            if (v.Id != 0) cells.Add(Describe(v));
            if (v is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++) Cells(g.GetChildAt(i), cells);
        }

        static string Describe(View v)
        {
            var sb = new StringBuilder(AppFiles.NameOf(v.Id).name ?? v.Id.ToString()).Append(' ').Append(v.GetType().Name);
            if (v is TextView t) sb.Append(" text=").Append(ActivityThread.Quote(t.Text));
            string image = Name((v as ImageView)?.Drawable) ?? Name(v.Background);
            if (image != null) sb.Append(" image=").Append(image);
            if (v is CheckBox c) sb.Append(c.Checked ? " checked" : " unchecked");
            if (v is SeekBar s) sb.Append(" progress=").Append(s.Progress);
            if (v is ListView l) sb.Append(" rows=").Append(l.ChildCount);
            if (v.Rotation != 0) sb.Append(" rotation=").Append(v.Rotation.ToString("0", System.Globalization.CultureInfo.InvariantCulture));
            sb.Append(v.IsShown ? " visible" : " hidden").Append(v.Enabled ? " enabled" : " disabled");
            return sb.ToString();
        }

        static string Name(Drawable d) => d == null ? null : d.Name ?? (d is ColorDrawable cd ? "#" + cd.Color.ToArgb().ToString("X8") : "bitmap");
    }
}
