/*
 * Wraps an Android Drawable as a CrossImage. Dispose releases the drawable held in data and clears
 * data, while the drawable field still refers to the same object.
 */
using Android.Graphics.Drawables;
using Android.Views.Animations;
using RenvaLia.CrossGUI;

namespace RenvaLia.Droid.CrossGUI
{
    public sealed class CrossImageDroid : CrossImage
    {
        public Drawable drawable;

        public CrossImageDroid (object data) : base(data)
        {
            drawable = (Drawable)data;
        }

        public override void Dispose()
        {
            if (data != null) ((Drawable)data).Dispose();
            data = null;
        }
    }
}
