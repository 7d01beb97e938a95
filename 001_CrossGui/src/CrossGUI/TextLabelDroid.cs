using Android.Widget;

namespace RenvaLia.CrossGUI
{
    sealed class TextLabelDroid : ViewDroid, CrossTextLabel
    {
        TextView Iview;

        /// <summary>
        /// Text and GetText/SetText use the same TextView, so each sees the other's change.
        /// </summary>
        public string Text { get { return Iview.Text; } set { Iview.Text = value; } }

        public TextLabelDroid(CrossAct activity, TextView view, string name = null) : base(activity, view, name)
        {
            Iview = view;
        }

        public string GetText() => Iview.Text;

        public void SetText(string text) => Iview.Text = text;
    }
}
