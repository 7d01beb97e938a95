/*
 * Android side of MapBuilder: draws map icons onto a bitmap and shows it in an ImageView. The
 * constructor sets the size fields inherited from MapBuilder, loads the background and scales each
 * icon to an ObjectsSize square, then Clear makes a fresh Widht by Height copy of the background
 * with a canvas over it. AddObject paints onto that canvas, Update posts the current bitmap to the
 * view on the UI thread with a rotation unless the inherited isBusy flag is set, and Hide clears
 * and hides the view.
 */
using Android.App;
using Android.Graphics;
using Android.Widget;
using RenvaLia.PCLHelpers;

namespace RenvaLia.Droid.Helpers
{
    sealed internal class MapBuilderDroid : MapBuilder
    {
        Activity activity;
        ImageView view;

        Bitmap back;
        Bitmap cto;
        Bitmap terror;
        Bitmap gift;
        Bitmap bomb;
        Bitmap xpoint;

        /// <summary>
        /// Clear replaces both of these, including from the UI thread inside Hide, while other code
        /// draws on canvas or reads main.
        /// </summary>
        volatile Bitmap main;
        volatile Canvas canvas;

        Paint paint;

        public MapBuilderDroid(Activity activity, ImageView view)
        {
            this.activity = activity;
            this.view = view;
            paint = new Paint();
            Height = 400;
            Widht = 400;
            Scale = 0.5f;
            ObjectsSize = 16;
            back = ImgConverter.GetBitmapByName("map_back");
            // Icons are scaled once here to ObjectsSize (16) so AddObject can draw them without
            // resizing.
            cto = Bitmap.CreateScaledBitmap(ImgConverter.GetBitmapByName("cto"), ObjectsSize, ObjectsSize, true);
            terror = Bitmap.CreateScaledBitmap(ImgConverter.GetBitmapByName("terror"), ObjectsSize, ObjectsSize, true);
            bomb = Bitmap.CreateScaledBitmap(ImgConverter.GetBitmapByName("bomb"), ObjectsSize, ObjectsSize, true);
            gift = Bitmap.CreateScaledBitmap(ImgConverter.GetBitmapByName("gift"), ObjectsSize, ObjectsSize, true);
            xpoint = Bitmap.CreateScaledBitmap(ImgConverter.GetBitmapByName("x"), ObjectsSize, ObjectsSize, true);
            // Clear must run after Widht and Height are set, since it sizes the drawing bitmap
            // from them.
            Clear();
        }

        public override void AddObject(double x, double y, int type)
        {
            Bitmap item = null;
            // Type codes are constants inherited from MapBuilder; a code matching none leaves item
            // null.
            switch (type)
            {
                case CTO_soldier:
                    item = cto;
                    break;
                case Terror_soldier:
                    item = terror;
                    break;
                case Bomb:
                    item = bomb;
                    break;
                case Gift:
                    item = gift;
                    break;
                case XPoint:
                    item = xpoint;
                    break;
                default:
                    break;
            }
            // Centers the icon on (x, y): with ObjectsSize 16 the integer half is 8, so a point at
            // (100, 50) draws the icon's top-left corner at (92, 42).
            canvas.DrawBitmap(item, (float)x - ObjectsSize / 2, (float)y - ObjectsSize / 2, paint);
        }

        public override void Update(float rotation)
        {
            if (isBusy)
                return;
            // main is read when the posted lambda runs on the UI thread, so the view shows
            // whatever bitmap main holds at that moment.
            activity.RunOnUiThread(() =>
            {
                view.Visibility = Android.Views.ViewStates.Visible;
                view.SetImageBitmap(main);
                view.Rotation = rotation;
            });
        }

        public override void Hide()
        {
            activity.RunOnUiThread(() =>
            {
                // Clear runs on the UI thread here, so the view is handed a bare background
                // bitmap.
                Clear();
                view.Visibility = Android.Views.ViewStates.Invisible;
                view.SetImageBitmap(main);
                view.Rotation = 0;
            });
        }

        public override void Clear()
        {
            main = Bitmap.CreateScaledBitmap(back, Widht, Height, true);
            canvas = new Canvas(main);
        }
    }
}
