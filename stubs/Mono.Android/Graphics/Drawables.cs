// Stand-in for Android's Android.Graphics.Drawables (Drawable, BitmapDrawable, AnimationDrawable, ColorDrawable), for running the app here.
namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        // Not Android's: the resource name the host prints as image=name.
        public string Name { get; set; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable() { }
        public BitmapDrawable(Bitmap bitmap) { Name = bitmap?.Name; }
    }

    public class ColorDrawable : Drawable
    {
        public Color Color { get; set; }

        public ColorDrawable(Color color) { Color = color; }
    }

    public class AnimationDrawable : Drawable
    {
        public void AddFrame(Drawable frame, int duration) { }
        public void Start() { }
        public void Stop() { }
    }
}
