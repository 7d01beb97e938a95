// Stand-in for Android's Android.Graphics Canvas, Paint, Matrix, Rect, Format and Typeface (over SkiaSharp), for running the app here.
using SkiaSharp;

namespace Android.Graphics
{
    public class Canvas
    {
        SKCanvas sk;

        public Canvas(Bitmap bitmap) { SetBitmap(bitmap); }

        public void SetBitmap(Bitmap bitmap)
        {
            sk?.Dispose();
            sk = bitmap == null ? null : new SKCanvas(bitmap.Sk);
        }

        public void DrawBitmap(Bitmap b, float left, float top, Paint paint) { sk.DrawBitmap(b.Sk, left, top, paint?.Sk); sk.Flush(); }
        public void DrawRect(float left, float top, float right, float bottom, Paint paint) { sk.DrawRect(new SKRect(left, top, right, bottom), paint.Sk); sk.Flush(); }
        public void DrawText(string text, float x, float y, Paint paint) { sk.DrawText(text, x, y, paint.Font, paint.Sk); sk.Flush(); }
    }

    public class Paint
    {
        internal SKPaint Sk = new SKPaint { IsAntialias = false };
        internal SKFont Font = new SKFont();

        public enum Style { Stroke = 1 }

        public Color Color
        {
            get => new Color((int)(uint)Sk.Color);
            set => Sk.Color = (SKColor)(uint)value.ToArgb();
        }
        public float TextSize { get => Font.Size; set => Font.Size = value; }
        public float StrokeWidth { get => Sk.StrokeWidth; set => Sk.StrokeWidth = value; }

        public void SetStyle(Style style) => Sk.Style = (SKPaintStyle)style;
    }

    public class Matrix
    {
        internal SKMatrix M = SKMatrix.Identity;

        public bool PostRotate(float degrees) { M = M.PostConcat(SKMatrix.CreateRotationDegrees(degrees)); return true; }
        public bool PostScale(float sx, float sy) { M = M.PostConcat(SKMatrix.CreateScale(sx, sy)); return true; }
    }

    public class Rect
    {
        /// <summary>
        /// All four edges are ignored in this stub, unlike Android's Rect, which stores left, top,
        /// right and bottom.
        /// </summary>
        public Rect(int left, int top, int right, int bottom) { }
    }

    public enum Format { }

    public class Typeface
    {
        internal SKTypeface Sk;

        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) =>
            new Typeface { Sk = SKTypeface.FromStream(mgr.Open(path)) };
    }
}
