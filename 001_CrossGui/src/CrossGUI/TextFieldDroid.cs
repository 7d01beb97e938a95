using Android.Widget;
using System;

namespace RenvaLia.CrossGUI
{
    sealed class TextFieldDroid : ViewDroid, CrossTextField
    {
        EditText Iview;

        public string Text
        { get { return Iview.Text; } set { Iview.Text = value; } }

        public TextFieldDroid(CrossAct activity, EditText view, string name = null) : base(activity, view, name)
        {
            Iview = view;
            // The EditText's Tag holds its current wrapper. A new wrapper unhooks the previous
            // one, so only the latest callback fires, as on a recycled table row.
            if (Iview.Tag is TextFieldDroid old) Iview.TextChanged -= old.Iview_TextChanged;
            Iview.TextChanged += Iview_TextChanged;
            Iview.Tag = this;
        }

        /// <summary>
        /// A no-op by default, so text changes before a callback is set do nothing.
        /// </summary>
        Action onText = () => { };

        private void Iview_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            onText.Invoke();
        }

        public string GetText() => Iview.Text;

        public void OnTextChenged(Action action)
        {
            onText = action;
        }

        public void SetText(string text) => Iview.Text = text;
    }
}
