// Stand-in for Android's Android.Views (events, keys, window, display, SurfaceView, animations), for running the app here.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2 }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action) { Action = action; }
        public MotionEventActions Action { get; }
    }

    public enum KeyEventActions { Down = 0, Up = 1 }

    public class KeyEvent : Java.Lang.Object
    {
        /// <summary>
        /// Action and key code are dropped, while Android's KeyEvent keeps both.
        /// </summary>
        public KeyEvent(KeyEventActions action, Keycode code) { }
    }

    public enum Keycode
    {
        Unknown = 0, Home = 3, Back = 4, Num0 = 7, Num1, Num2, Num3, Num4, Num5, Num6, Num7, Num8, Num9,
        DpadUp = 19, DpadDown, DpadLeft, DpadRight, DpadCenter, VolumeUp, VolumeDown, Camera = 27,
        A = 29, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space = 62, Enter = 66, Headsethook = 79, Focus = 80, Menu = 82, MediaPlayPause = 85,
        ButtonA = 96, ButtonB, ButtonC, ButtonX, ButtonY, ButtonZ, ButtonL1, ButtonR1, ButtonL2, ButtonR2,
        ButtonThumbl, ButtonThumbr, ButtonStart, ButtonSelect, ButtonMode
    }

    [Flags]
    public enum WindowManagerFlags { KeepScreenOn = 0x80, Fullscreen = 0x400 }
    public enum WindowFeatures { NoTitle = 1 }

    public class Window : Java.Lang.Object
    {
        /// <summary>
        /// Both setters do nothing here, so keep-screen-on and full-screen have no effect.
        /// </summary>
        public void AddFlags(WindowManagerFlags flags) { }
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { }
    }

    public enum SurfaceOrientation { Rotation0 = 0, Rotation90 = 1, Rotation180 = 2, Rotation270 = 3 }

    // The phone is held in landscape, 1280x720.
    public class Display : Java.Lang.Object
    {
        public const int ScreenWidth = 1280, ScreenHeight = 720;
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation90;
    }

    public interface IWindowManager { Display DefaultDisplay { get; } }

    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public interface ISurfaceHolderCallback
    {
        void SurfaceChanged(ISurfaceHolder holder, Android.Graphics.Format format, int width, int height);
        void SurfaceCreated(ISurfaceHolder holder);
        void SurfaceDestroyed(ISurfaceHolder holder);
    }

    public interface ISurfaceHolder
    {
        void AddCallback(ISurfaceHolderCallback callback);
    }

    public class SurfaceView : View, ISurfaceHolder
    {
        readonly List<ISurfaceHolderCallback> callbacks = new List<ISurfaceHolderCallback>();
        bool created;
        public SurfaceView(Context context) : base(context) { LayoutParameters = new ViewGroup.LayoutParams(-1, -1); }
        public ISurfaceHolder Holder => this;
        public void AddCallback(ISurfaceHolderCallback callback) => callbacks.Add(callback);

        // The surface is made once the view is in the shown window, and goes when the activity stops.
        internal void Attached() => Post(() => SetSurface(true));
        internal void SetSurface(bool make)
        {
            if (make == created || (make && Parent == null)) return;
            created = make;
            foreach (var c in callbacks.ToArray())
            {
                if (!make) c.SurfaceDestroyed(this);
                else { c.SurfaceCreated(this); c.SurfaceChanged(this, (Android.Graphics.Format)1, Display.ScreenWidth, Display.ScreenHeight); }
            }
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        internal LayoutInflater(Context context) { this.context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = LayoutBuilder.Build(context, resource);
            // Layout parameters come from the XML even when root is null, whereas Android drops
            // the top view's layout_ attributes when there is no root.
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
        public bool FillAfter { get; set; }
        public int RepeatCount { get; set; }
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        public class AnimationEndEventArgs : EventArgs { }

        // Nothing is drawn here: the animation ends at once.
        internal void Run()
        {
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs());
        }
    }

    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { }
    }
}
