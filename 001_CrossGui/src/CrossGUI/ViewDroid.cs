/*
 * Base wrapper for the Droid view adapters: it holds the activity, the native view and its name,
 * and implements the shared CrossView operations for visibility, size, transforms, backgrounds and
 * slide animations. It derives from Java.Lang.Object so it can register itself as the view's touch
 * listener, which routes Down and Up events to the actions set through OnTouchDown and OnTouchUp.
 */
using Android.Views;
using Android.Views.Animations;
using System;

namespace RenvaLia.CrossGUI
{
    class ViewDroid : Java.Lang.Object, CrossView, View.IOnTouchListener
    {
        protected CrossAct activity;
        protected View view;
        protected ViewGroup.LayoutParams layoutParams;
        protected string name;

        public ViewDroid(CrossAct activity, View view, string name = null)
        {
            this.activity = activity;
            this.view = view;
            layoutParams = view.LayoutParameters;
            this.name = name;
            // Replaces any listener that an earlier wrapper of the same view installed, and both
            // handlers start null, so touches pass through until one is set.
            this.view.SetOnTouchListener(this);
            onDown = null;
            onUp = null;
        }

        public ViewDroid()
        {
        }

        /// <summary>
        /// Posts to the UI thread, so it can be called from any thread. TranslateAnimation takes
        /// fromX, toX, fromY, toY, which is why the arguments are reordered; offsets are pixels
        /// relative to the laid-out position.
        /// </summary>
        public void Animation(float startXdelta, float startYdelta, float endXdelta, float endYdelta, int duration = 300, int repeat = 0, Action onFinish = null, bool hide = false)
        {
            activity.RunOnUiThread(() =>
            {
                view.Visibility = ViewStates.Visible;

                TranslateAnimation animator = new TranslateAnimation(startXdelta, endXdelta, startYdelta, endYdelta);

                animator.Duration = duration;
                // A one-shot animation keeps its end position, while a repeating one snaps back to
                // the start when it ends.
                animator.FillAfter = repeat <= 0;
                animator.RepeatCount = repeat;
                if (onFinish != null) animator.AnimationEnd += (sender, e) => { onFinish(); };
                view.Animation = animator;
                view.StartAnimation(animator);
            });
        }

        public void Vibration(float intesity, int duration)
        {
            // Shakes horizontally from +intensity to -intensity pixels. A RepeatCount of 6 plays
            // the move seven times, and the view then returns to its resting place.
            Animation(intesity, 0, -intesity, 0, duration, 6, null);
        }

        public int GetHeigth() => view.Height;

        public string GetName() => name;

        public int GetWidth() => view.Width;

        public void Post(Action action) => view.Post(action);

        public void Rotate(float rotate) => view.Rotation = rotate;

        public void Scale(float scale)
        {
            view.ScaleX = scale;
            view.ScaleY = scale;
        }

        public void SetBackColor(int color)
        {
            // color is a packed ARGB int; for example, unchecked((int)0xFFFF0000) is opaque red.
            view.SetBackgroundColor(new Android.Graphics.Color(color));
        }

        public void Show(bool show)
        {
            // Invisible keeps the view's layout space, unlike Gone.
            if (show) view.Visibility = ViewStates.Visible;
            else view.Visibility = ViewStates.Invisible;
        }

        public bool IsShow()
        {
            if (view.Visibility == ViewStates.Visible) return true;
            else return false;
        }

        /// <summary>
        /// The last image source string applied by any image setter, compared to skip reloading the
        /// same source; subclasses share it for their foreground images.
        /// </summary>
        protected string image = null;
        void CrossView.SetBackImage(string name)
        {
            // A null name skips the reuse check and resets the cached key.
            if (name == null) view.Background = null;
            else if (image != null && image.Equals(name)) return;
            image = name;
            view.Background = Droid.Helpers.ImgConverter.GetDrawable(name);
        }

        void CrossView.SetTransparent(float value)
        {
            // 0 is fully transparent and 1 is opaque.
            view.Alpha = value;
        }

        protected Action onDown;
        public void OnTouchDown(Action action)
        {
            onDown = action;
        }

        protected Action onUp;
        public void OnTouchUp(Action action)
        {
            onUp = action;
        }

        public void Avaible(bool value)
        {
            view.Enabled = value;
        }

        public void SetBackImageBase64(string data)
        {
            if (image != null && image.Equals(data)) return;
            image = data;
            view.Background = Droid.Helpers.ImgConverter.GetDrawableB64(data);
        }

        public void SetBackImageByUrl(string URL)
        {
            if (image != null && image.Equals(URL)) return;
            image = URL;
            view.Background = Droid.Helpers.ImgConverter.GetDrawableByURL(URL);
        }

        bool View.IOnTouchListener.OnTouch(View v, MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down: onDown?.Invoke(); break;
                case MotionEventActions.Up: onUp?.Invoke(); break;
            }
            // Returning true consumes the gesture, and Android requires that on Down for Up to
            // reach this listener. With no handler set, the event goes on to the view's own
            // handling, such as clicks.
            return onDown != null || onUp != null;
        }
    }
}
