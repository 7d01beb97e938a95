// Stand-in for Android's Android.Graphics.Color, for running the app here.
namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb) { this.argb = argb; }
        public Color(int r, int g, int b, int a) { argb = Argb(a, r, g, b).argb; }

        public int ToArgb() => argb;

        public static explicit operator int(Color c) => c.argb;

        public static Color Argb(int a, int r, int g, int b) => new Color((a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff));
        public static Color Rgb(int r, int g, int b) => Argb(255, r, g, b);
        public static int GetRedComponent(int color) => (color >> 16) & 0xff;
        public static int GetGreenComponent(int color) => (color >> 8) & 0xff;

        public static Color Transparent => new Color(0);
        public static Color Red => Rgb(255, 0, 0);
        public static Color Yellow => Rgb(255, 255, 0);
        public static Color Beige => Rgb(245, 245, 220);
    }
}
