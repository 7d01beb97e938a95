// Stand-in for Android's Android.App.AlertDialog and its Builder, for running the app here.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.App
{
    public class AlertDialog : Java.Lang.Object
    {
        internal Context Owner;
        internal string Message, IconName;
        internal View View;
        internal string NegativeText;
        internal EventHandler<DialogClickEventArgs> Positive, Negative;
        internal bool Cancelable = true;
        public bool IsShowing { get; private set; }

        public AlertDialog(Context context) { Owner = context; }

        public void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            ActivityThread.Dialogs.Add(this);
        }

        public void Dismiss()
        {
            IsShowing = false;
            ActivityThread.Dialogs.Remove(this);
        }

        public void Cancel() => Dismiss();

        // The host presses a button: as Android, the listener runs, then the dialog goes.
        internal void Press(bool positive)
        {
            var h = positive ? Positive : Negative;
            Dismiss();
            h?.Invoke(this, new DialogClickEventArgs());
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetView(View view) { dialog.View = view; return this; }
            public Builder SetIcon(Drawable icon) { dialog.IconName = icon?.Name; return this; }
            /// <summary>
            /// Keeps the handler but drops the button text, unlike Android, which shows that text
            /// on the button.
            /// </summary>
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Positive = handler; return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.NegativeText = text; dialog.Negative = handler; return this; }
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }
}
