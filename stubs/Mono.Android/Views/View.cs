// Stand-in for Android's Android.Views.View and ViewGroup, for running the app here.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views.Animations;

namespace Android.Views
{
    /// <summary>
    /// Views here measure, lay out and draw nothing: properties only hold what is set, Invalidate
    /// and RefreshDrawableState do nothing, and RequestFocus always answers true, where Android
    /// redraws and returns false for a view that cannot take focus.
    /// </summary>
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public Context Context { get; }
        public int Id { get; set; }
        public ViewGroup Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams(-2, -2);
        public ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public float Alpha { get; set; } = 1;
        public float Rotation { get; set; }
        public float ScaleX { get; set; } = 1;
        public float ScaleY { get; set; } = 1;
        public Drawable Background { get; set; }
        public Animation Animation { get; set; }
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool Clickable { get; set; }
        public Java.Lang.Object Tag { get; set; }
        /// <summary>
        /// Sizes are read from the layout parameters, and the negative match-parent and
        /// wrap-content values give 0, where Android gives the size from the last layout pass.
        /// </summary>
        public int Height => Math.Max(LayoutParameters?.Height ?? 0, 0);
        public int Width => Math.Max(LayoutParameters?.Width ?? 0, 0);
        public bool IsShown => Visibility == ViewStates.Visible && (Parent == null || Parent.IsShown);

        public interface IOnTouchListener { bool OnTouch(View v, MotionEvent e); }
        public interface IOnClickListener { void OnClick(View v); }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        // As Xamarin: the events share the one listener slot with SetOn*Listener.
        sealed class Implementor : Java.Lang.Object, IOnTouchListener, IOnClickListener
        {
            public EventHandler<TouchEventArgs> Touch;
            public EventHandler Click;
            public bool OnTouch(View v, MotionEvent e)
            {
                var args = new TouchEventArgs(true, e);
                Touch?.Invoke(v, args);
                return args.Handled;
            }
            public void OnClick(View v) => Click?.Invoke(v, EventArgs.Empty);
        }

        IOnTouchListener touchListener;
        IOnClickListener clickListener;
        Implementor touchImpl, clickImpl;

        public event EventHandler<TouchEventArgs> Touch
        {
            add { if (touchImpl == null) SetOnTouchListener(touchImpl = new Implementor()); touchImpl.Touch += value; }
            remove { if (touchImpl != null) touchImpl.Touch -= value; }
        }

        public event EventHandler Click
        {
            add { if (clickImpl == null) SetOnClickListener(clickImpl = new Implementor()); clickImpl.Click += value; }
            remove { if (clickImpl != null) clickImpl.Click -= value; }
        }

        public void SetOnTouchListener(IOnTouchListener l) => touchListener = l;
        public void SetOnClickListener(IOnClickListener l) { clickListener = l; Clickable = true; }

        // As Android: the touch listener sees the event first; when it consumes it, no click follows.
        public bool DispatchTouchEvent(MotionEvent e)
        {
            if (!Enabled) return false;
            if (touchListener != null && touchListener.OnTouch(this, e)) return true;
            if (e.Action == MotionEventActions.Up) PerformClick();
            return true;
        }

        public virtual bool PerformClick()
        {
            if (clickListener == null) return false;
            clickListener.OnClick(this);
            return true;
        }

        public void StartAnimation(Animation animation)
        {
            Animation = animation;
            animation.Run();
        }

        public bool Post(Action action) { Android.OS.Looper.MainLooper.Post(action); return true; }
        public void SetBackgroundColor(Android.Graphics.Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundResource(int resid) => Background = resid == 0 ? null : Context.Resources.GetDrawable(resid);
        public void SetBackgroundDrawable(Drawable d) => Background = d;
        public void RefreshDrawableState() { }
        public void Invalidate() { }
        public bool RequestFocus() => true;

        public virtual View FindViewById(int id) => id != 0 && Id == id ? this : null;
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }

        public class LayoutParams : Java.Lang.Object
        {
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index < children.Count ? children[index] : null;
        /// <summary>
        /// No check that the child already has a parent, which Android rejects with an
        /// IllegalStateException.
        /// </summary>
        public virtual void AddView(View child) { children.Add(child); child.Parent = this; (child as SurfaceView)?.Attached(); }
        public void RemoveView(View child) { children.Remove(child); (child as SurfaceView)?.SetSurface(false); child.Parent = null; }
        public virtual void RemoveAllViews() { foreach (var c in children.ToArray()) RemoveView(c); }

        public override View FindViewById(int id)
        {
            var v = base.FindViewById(id);
            for (int i = 0; v == null && i < children.Count; i++) v = children[i].FindViewById(id);
            return v;
        }
    }
}
