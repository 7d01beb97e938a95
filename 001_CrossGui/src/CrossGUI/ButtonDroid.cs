/*
 * Adapts an Android Button to the CrossButton interface; text is read from and written to the
 * wrapped view directly, with no caching.
 */
using Android.Widget;

namespace RenvaLia.CrossGUI
{
    sealed class ButtonDroid : ViewDroid, CrossButton
    {
        Button Iview;

        public ButtonDroid(CrossAct activity, Button view, string name = null) : base(activity, view, name)
        {
            Iview = view;
        }

        public string GetText() => Iview.Text;

        public void SetText(string text)
        {
            Iview.Text = text;
        }
    }
}
