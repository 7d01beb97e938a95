/*
 * Draws detection boxes and labels onto a new transparent bitmap and shows it in an ImageView,
 * posting the swap to the UI thread so a detection thread can call it. Each call replaces the
 * previous overlay, and Clear shows an empty one.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Widget;
using RenvaLia.PCLHelpers.Helpers;

namespace RenvaLia.Droid.TF
{
    sealed internal class TrackingHelper
    {
        Activity activity;
        ImageView view;
        int width, height;
        Paint boxPaint, textPaint;

        public TrackingHelper(Activity activity, ImageView view, int width, int height)
        {
            this.activity = activity;
            this.view = view;
            this.width = width;
            this.height = height;
            boxPaint = new Paint { Color = Color.Red, StrokeWidth = 3 };
            boxPaint.SetStyle(Paint.Style.Stroke);
            textPaint = new Paint { Color = Color.Yellow, TextSize = 16 };
        }

        // Рамки и названия найденных объектов, координаты в размере width x height
        public void DrawResult(List<Recognition> results)
        {
            Bitmap main = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(main);
            foreach (var r in results)
            {
                canvas.DrawRect(r.location.X, r.location.Y, r.location.X + r.location.Width, r.location.Y + r.location.Height, boxPaint);
                // The text baseline sits on the box's top edge, so the label appears above the
                // box; a confidence of 0.876 shows as 87% because the cast truncates.
                canvas.DrawText(r.title + " " + (int)(r.confidence * 100) + "%", r.location.X, r.location.Y, textPaint);
            }
            Show(main);
        }

        public void Clear()
        {
            Show(Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888));
        }

        void Show(Bitmap main)
        {
            activity.RunOnUiThread(() => view.SetImageBitmap(main));
        }
    }
}
