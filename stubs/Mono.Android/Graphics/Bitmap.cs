// Stand-in for Android's Android.Graphics.Bitmap and BitmapFactory (over SkiaSharp), for running the app here.
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        internal SKBitmap Sk;
        public string Name { get; set; }   // not Android's: the resource it was decoded from

        internal Bitmap(SKBitmap sk) { Sk = sk; }

        public int Width => Sk.Width;
        public int Height => Sk.Height;

        public class Config { public static readonly Config Argb8888 = new Config(); }
        public class CompressFormat
        {
            internal SKEncodedImageFormat F;
            public static readonly CompressFormat Png = new CompressFormat { F = SKEncodedImageFormat.Png };
        }

        static SKImageInfo Info(int w, int h) => new SKImageInfo(w, h, SKColorType.Bgra8888, SKAlphaType.Premul);

        /// <summary>
        /// The config argument is ignored in this stub, which always makes a premultiplied BGRA
        /// bitmap, unlike Android, which allocates the pixel format asked for.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(new SKBitmap(Info(width, height)));

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap(src.Sk.Resize(Info(dstWidth, dstHeight), filter ? new SKSamplingOptions(SKFilterMode.Linear) : SKSamplingOptions.Default));

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var mx = m == null ? SKMatrix.Identity : m.M;
            var bounds = mx.MapRect(new SKRect(0, 0, width, height));
            var res = new SKBitmap(Info((int)System.Math.Round(bounds.Width), (int)System.Math.Round(bounds.Height)));
            using (var c = new SKCanvas(res))
            {
                c.Translate(-bounds.Left, -bounds.Top);
                c.Concat(mx);
                c.DrawBitmap(source.Sk, new SKRect(x, y, x + width, y + height), new SKRect(0, 0, width, height),
                    filter ? new SKSamplingOptions(SKFilterMode.Linear) : SKSamplingOptions.Default, null);
            }
            return new Bitmap(res);
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using (var data = Sk.Encode(format.F, quality)) data.SaveTo(stream);
            return true;
        }

        public int GetPixel(int x, int y) => (int)(uint)Sk.GetPixel(x, y);
        public void SetPixel(int x, int y, Color color) => Sk.SetPixel(x, y, (SKColor)(uint)color.ToArgb());

        public void SetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            for (int j = 0; j < height; j++)
                for (int i = 0; i < width; i++)
                    Sk.SetPixel(x + i, y + j, (SKColor)(uint)pixels[offset + j * stride + i]);
        }

        public void EraseColor(int color) => Sk.Erase((SKColor)(uint)color);
        /// <summary>
        /// Empty in this stub, so the bitmap stays usable, unlike Android, where recycle frees the
        /// pixels and later use of the bitmap throws.
        /// </summary>
        public void Recycle() { }
    }

    public static class BitmapFactory
    {
        static Bitmap Of(SKBitmap sk) => sk == null ? null : new Bitmap(sk);

        public static Bitmap DecodeFile(string pathName) => File.Exists(pathName) ? Of(SKBitmap.Decode(pathName)) : null;

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) =>
            Of(SKBitmap.Decode(new System.ReadOnlySpan<byte>(data, offset, length)));

        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id)
        {
            var b = DecodeFile(res.FindFile(id, "drawable"));   // null when there's none, as Android
            if (b != null) b.Name = res.NameOf(id);
            return b;
        }
    }
}
