// Stand-in for Android's Android.App.AlertDialog and its Builder, for running the app here.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.App
{
    public class AlertDialog : Java.Lang.Object, IDialogInterface
    {
        internal Context Owner;
        internal string Title, Message, IconName;
        internal View View;
        internal string PositiveText, NegativeText;
        internal EventHandler<DialogClickEventArgs> Positive, Negative;
        internal bool Cancelable = true;
        public bool IsShowing { get; private set; }

        public AlertDialog(Context context) { Owner = context; }
        public void SetTitle(string title) => Title = title;
        public void SetMessage(string message) => Message = message;
        public void SetView(View view) => View = view;
        public void SetCancelable(bool flag) => Cancelable = flag;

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
            h?.Invoke(this, new DialogClickEventArgs(positive ? -1 : -2));
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); }
            public Builder SetTitle(string title) { dialog.Title = title; return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetView(View view) { dialog.View = view; return this; }
            public Builder SetIcon(int iconId) { dialog.IconName = iconId == 0 ? null : dialog.Owner.Resources.NameOf(iconId); return this; }
            public Builder SetIcon(Drawable icon) { dialog.IconName = icon?.Name; return this; }
            public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.PositiveText = text; dialog.Positive = handler; return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.NegativeText = text; dialog.Negative = handler; return this; }
            public AlertDialog Create() => dialog;
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }
}
