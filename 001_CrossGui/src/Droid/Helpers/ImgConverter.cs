/*
 * Turns image sources into Android bitmaps or drawables: base64 text, raw bytes, drawable
 * resources looked up by name in the current activity's package, and file paths. Every method
 * wraps its work in a catch that returns null, so callers see null both for rejected input and for
 * a failed lookup or decode. The base64 and byte-array methods also return null up front for null
 * input or input shorter than two characters or bytes.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Plugin.CurrentActivity;
using System;

namespace RenvaLia.Droid.Helpers
{
    internal static class ImgConverter
    {
        internal static Bitmap GetBitmap(string base64)
        {
            // Inputs of length 0 or 1 are treated like null and never reach the decoder.
            if (base64 == null || base64.Length < 2) return null;
            Bitmap img = null;
            try
            {
                // Flag 0 is the default Base64 mode; malformed text throws and falls into the
                // catch below.
                byte[] Image = Base64.Decode(base64, 0);
                // DecodeByteArray returns null rather than throwing when the bytes are not a
                // decodable image, so img may still be null here.
                img = BitmapFactory.DecodeByteArray(Image, 0, Image.Length);
            }
            catch (Exception e)
            {
                return null;
            }
            return img;
        }

        internal static Drawable GetDrawableB64(string base64)
        {
            if (base64 == null || base64.Length < 2) return null;
            Bitmap img = null;
            try
            {
                byte[] Image = Base64.Decode(base64, 0);
                img = BitmapFactory.DecodeByteArray(Image, 0, Image.Length);
            }
            catch (Exception e)
            {
                return null;
            }
            return new BitmapDrawable(img);
        }

        /// <summary>
        /// Same as GetDrawableB64 but starts from bytes that are already decoded from base64.
        /// </summary>
        internal static Drawable GetDrawableByData(byte[] data)
        {
            if (data == null || data.Length < 2) return null;
            Bitmap img = null;
            try
            {
                img = BitmapFactory.DecodeByteArray(data, 0, data.Length);
            }
            catch (Exception e)
            {
                return null;
            }
            return new BitmapDrawable(img);
        }

        internal static Drawable GetDrawable(string name)
        {
            try
            {
                var activity = CrossCurrentActivity.Current.Activity;
                // Also returns null when no activity is current, as well as for a null or empty
                // name.
                if (activity == null || name == null || name.Equals(""))
                    return null;
                // Looks the name up among this package's drawable resources; an unknown name gives
                // id 0, and GetDrawable then throws, which the catch turns into null.
                int resourceId = activity.Resources.GetIdentifier(name, "drawable", activity.ApplicationContext.PackageName);
                return activity.Resources.GetDrawable(resourceId);
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public static Bitmap GetBitmapByName(string resouceName)
        {
            try
            {
                Android.App.Activity context = CrossCurrentActivity.Current.Activity;
                int resId = context.Resources.GetIdentifier(resouceName, "drawable", context.ApplicationContext.PackageName);
                // No activity null check here; a missing activity or unknown name ends in the
                // catch and returns null.
                return BitmapFactory.DecodeResource(context.Resources, resId);
            }
            catch
            {
                return null;
            }
        }

        public static Bitmap GetBitmapByURL(string url)
        {
            try
            {
                // The argument is used as a filesystem path, not fetched over a network.
                return BitmapFactory.DecodeFile(url);
            }
            catch
            {
                return null;
            }
        }

        public static Drawable GetDrawableByURL(string url)
        {
            try
            {
                var bmMap = BitmapFactory.DecodeFile(url);
                return new BitmapDrawable(bmMap);
            }
            catch
            {
                return null;
            }
        }
    }
}
