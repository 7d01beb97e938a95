// Stand-in for Android's Android.App.Activity, for running the app here.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    public class Activity : Context
    {
        internal enum State { New, Created, Started, Resumed, Destroyed }
        internal State state;
        internal Activity caller;
        internal int requestCode = -1;
        internal Result resultCode = Result.Canceled;
        internal Intent resultData;
        internal View content;

        public Intent Intent { get; set; }
        public Application Application => Application.Instance;
        public override Context ApplicationContext => Application.Instance;
        public Window Window { get; } = new Window();
        public IWindowManager WindowManager { get; } = new Android.Views.WindowManager();
        public bool IsFinishing { get; internal set; }

        /// <summary>
        /// OnCreate always gets a null bundle here, since DoCreate passes null, unlike Android,
        /// which hands over saved state when an activity is recreated.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState) => Application.Instance?.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));
        protected virtual void OnStart() => Application.Instance?.Dispatch(c => c.OnActivityStarted(this));
        protected virtual void OnResume() => Application.Instance?.Dispatch(c => c.OnActivityResumed(this));
        protected virtual void OnPause() => Application.Instance?.Dispatch(c => c.OnActivityPaused(this));
        protected virtual void OnStop() => Application.Instance?.Dispatch(c => c.OnActivityStopped(this));
        protected virtual void OnDestroy() => Application.Instance?.Dispatch(c => c.OnActivityDestroyed(this));
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;
        public virtual bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnLowMemory() { }

        // Called by ActivityThread, which runs the back stack.
        internal void DoCreate() { state = State.Created; OnCreate(null); }
        internal void DoStart()
        {
            if (state != State.Created) return;
            state = State.Started;
            OnStart();
            Surfaces(content, true);
        }
        internal void DoResume() { if (state == State.Started) { state = State.Resumed; OnResume(); } }
        internal void DoPause() { if (state == State.Resumed) { state = State.Started; OnPause(); } }
        internal void DoStop()
        {
            DoPause();
            if (state != State.Started) return;
            state = State.Created;
            Surfaces(content, false);
            OnStop();
        }
        internal void DoDestroy() { DoStop(); if (state == State.Created) { state = State.Destroyed; OnDestroy(); } }
        internal void DoNewIntent(Intent intent) => OnNewIntent(intent);
        internal void DoActivityResult(int code, Result result, Intent data) => OnActivityResult(code, result, data);

        static void Surfaces(View v, bool make)
        {
            if (v is SurfaceView s) s.SetSurface(make);
            if (v is ViewGroup g) for (int i = 0; i < g.ChildCount; i++) Surfaces(g.GetChildAt(i), make);
        }

        public void SetContentView(int layoutResID) => content = LayoutInflater.From(this).Inflate(layoutResID, null, false);
        public View FindViewById(int id) => content?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        /// <summary>
        /// Ignores the feature and always returns true, unlike Android, which reports whether the
        /// feature is supported.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId) => true;

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread) action();
            else Looper.MainLooper.Post(action);
        }

        public override void StartActivity(Intent intent) => ActivityThread.Start(this, intent, -1);
        public void StartActivityForResult(Intent intent, int requestCode) => ActivityThread.Start(this, intent, requestCode);
        public void SetResult(Result resultCode, Intent data = null) { this.resultCode = resultCode; resultData = data; }
        public virtual void Finish() { IsFinishing = true; ActivityThread.Finish(this); }
        public void FinishAffinity() => ActivityThread.FinishAll();
    }
}
