/*
 * Adapts an Android CheckBox to CrossCheckBox and can swap its background between two named
 * bitmaps to show the checked state.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;


namespace RenvaLia.CrossGUI
{
    sealed class CheckBoxDroid : ViewDroid, CrossCheckBox
    {
        CheckBox Iview;
        Bitmap bitmapOn;
        Bitmap bitmapOf;

        public CheckBoxDroid(CrossAct activity, CheckBox view, string name = null) : base(activity, view, name)
        {
            Iview = view;
        }

        public bool GetValue() => Iview.Checked;

        public void SetImageOf(string name)
        {
            bitmapOf = Droid.Helpers.ImgConverter.GetBitmapByName(name);
        }

        public void SetImageOn(string name)
        {
            bitmapOn = Droid.Helpers.ImgConverter.GetBitmapByName(name);
        }

        public void SetValue(bool value)
        {
            Iview.Checked = value;
            // The background swap needs both images set beforehand; if either is missing, the
            // checked state still changes but the background stays as it was.
            if (bitmapOf != null && bitmapOn != null)
                Iview.Background = new BitmapDrawable(Iview.Checked ? bitmapOn : bitmapOf);
        }
    }
}
