// Stand-in for Android's Android.Widget views (TextView, EditText, Button, ImageView, ImageButton, CheckBox, SeekBar,
// layouts, Toast), for running the app here.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public class FrameLayout : ViewGroup { public FrameLayout(Context context) : base(context) { } }
    public class LinearLayout : ViewGroup { public LinearLayout(Context context) : base(context) { } }

    public class TextView : View
    {
        string text = "";
        public TextView(Context context) : base(context) { }
        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
        public string Text
        {
            get => text;
            set
            {
                text = value ?? "";
                TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(text));
            }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = true; }
        public Android.Text.InputTypes InputType { get; set; } = Android.Text.InputTypes.ClassText;
    }

    public class Button : TextView { public Button(Context context) : base(context) { Clickable = true; } }

    public class CheckBox : Button
    {
        public CheckBox(Context context) : base(context) { }
        public bool Checked { get; set; }
        public override bool PerformClick() { Checked = !Checked; return base.PerformClick(); }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public Drawable Drawable { get; private set; }
        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
        public void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(bm);
        public void SetImageResource(int resId) => Drawable = resId == 0 ? null : Context.Resources.GetDrawable(resId);
        /// <summary>
        /// Alpha is ignored here.
        /// </summary>
        public void SetAlpha(int alpha) { }
    }

    public class ImageButton : ImageView { public ImageButton(Context context) : base(context) { Clickable = true; Focusable = true; } }

    public class SeekBar : View
    {
        int progress;
        public SeekBar(Context context) : base(context) { }
        public int Max { get; set; } = 100;
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        public int Progress { get => progress; set => SetProgress(value, false); }

        /// <summary>
        /// Clamps to 0..Max as Android does, but the event carries neither the new progress nor
        /// fromUser, both of which Android's arguments include.
        /// </summary>
        internal void SetProgress(int value, bool fromUser)
        {
            value = Math.Clamp(value, 0, Max);
            if (value == progress) return;
            progress = value;
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs());
        }

        public class ProgressChangedEventArgs : EventArgs { }
    }

    public enum ToastLength { Short = 0 }

    public class Toast : Java.Lang.Object
    {
        string text;
        /// <summary>
        /// Duration is ignored, and Show only reports the text to the host instead of displaying
        /// anything.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };
        public void Show() => Android.Runtime.HostDevices.Report("toast " + Android.App.ActivityThread.Quote(text));
    }
}

namespace Android.Text
{
    public enum InputTypes { ClassText = 1, ClassNumber = 2 }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text) { Text = text; }
        public IEnumerable<char> Text { get; }
    }
}
