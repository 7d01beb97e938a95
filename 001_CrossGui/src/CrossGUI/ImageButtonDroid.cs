/*
 * Adapts an Android ImageButton to CrossImageButton and sets its picture from a resource name,
 * Base64 text, a URL or raw bytes through the shared image helper. The Base64 and URL setters skip
 * reloading when given the same string as the last one.
 */
using Android.Graphics.Drawables;
using Android.Widget;
using System;

namespace RenvaLia.CrossGUI
{
    sealed class ImageButtonDroid : ViewDroid, CrossImageButton
    {
        ImageButton Iview;

        public ImageButtonDroid(CrossAct activity, ImageButton view, string name = null) : base(activity, view, name)
        {
            Iview = view;
        }

        public void SetImage(string name)
        {
            Iview.SetImageBitmap(Droid.Helpers.ImgConverter.GetBitmapByName(name));
        }

        public void SetImageBase64(string base64data)
        {
            // The key lives in ViewDroid and is shared with its background setters, so a
            // background set from the same string also makes this call return early.
            if (image != null && image.Equals(base64data)) return;
            image = base64data;
            Iview.SetImageBitmap(Droid.Helpers.ImgConverter.GetBitmap(base64data));
        }

        public void SetImageByUrl(string URL)
        {
            if (image != null && image.Equals(URL)) return;
            image = URL;
            Iview.SetImageBitmap(Droid.Helpers.ImgConverter.GetBitmapByURL(URL));
        }

        public void SetImageData(byte[] data)
        {
            Iview.SetImageDrawable(Droid.Helpers.ImgConverter.GetDrawableByData(data));
        }
    }
}
