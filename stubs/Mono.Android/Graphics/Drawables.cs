// Stand-in for Android's Android.Graphics.Drawables (Drawable, BitmapDrawable, AnimationDrawable, ColorDrawable), for running the app here.
using System.Collections.Generic;

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        // Not Android's: the resource name the host prints as image=name.
        public string Name { get; set; }
    }

    public class BitmapDrawable : Drawable
    {
        public Bitmap Bitmap { get; }

        public BitmapDrawable() { }
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; Name = bitmap?.Name; }
    }

    public class ColorDrawable : Drawable
    {
        public Color Color { get; set; }

        public ColorDrawable(Color color) { Color = color; }
    }

    public class AnimationDrawable : Drawable
    {
        readonly List<(Drawable frame, int duration)> frames = new List<(Drawable, int)>();

        public void AddFrame(Drawable frame, int duration) => frames.Add((frame, duration));
        public void Start() { }
        public void Stop() { }
    }
}
