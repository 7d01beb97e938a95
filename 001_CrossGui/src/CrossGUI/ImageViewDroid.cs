/*
 * Adapts an Android ImageView to CrossImageView and adds frame animation and slide effects.
 * SetAnimation fills a Drawable array. StartAnimation plays that array on a background task,
 * posting each frame to the UI thread and sleeping for the stored duration, while StopAnimation
 * raises a flag that the loop checks around each pause. ShowFrame and AnimatedShowFrame index into
 * the same array, Dispose releases it, and the AnimatedShow variants slide the view vertically by
 * its own height.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using System;
using System.Threading.Tasks;

namespace RenvaLia.CrossGUI
{
    sealed class ImageViewDroid : ViewDroid, CrossImageView
    {
        ImageView Iview;
        /// <summary>
        /// Stays null until SetAnimation runs; the playback and frame methods return early while it
        /// is null.
        /// </summary>
        Drawable[] animation;
        /// <summary>
        /// Milliseconds between frames; set by SetAnimation and used by both playback loops.
        /// </summary>
        int duration;
        bool stopAnim;

        public CrossImage Image
        {
            set
            {
                // value.data must hold a Drawable; a null image leaves the current picture in
                // place.
                if (value != null)
                    Iview.SetImageDrawable((Drawable)value.data);
            }
        }

        public ImageViewDroid(CrossAct activity, ImageView view, string name = null) : base(activity, view, name)
        {
            Iview = view;
        }

        public void SetImage(string name)
        {
            // The key is shared with the background setters and the other image setters, so if any
            // of them stored the same string this call returns without loading.
            if (image != null && image.Equals(name)) return;
            image = name;
            Iview.SetImageDrawable(Droid.Helpers.ImgConverter.GetDrawable(name));
        }

        public void SetAnimation(string[] names, int frameDuration = 40)
        {
            if (names == null) { animation = null; return; }
            duration = frameDuration;
            animation = new Drawable[names.Length];
            // previousName holds the last name that loaded successfully, and consecutive
            // duplicates reuse that Drawable. For example, names a, a, b load two drawables for
            // three frames.
            string previousName = "@#$%";
            int n = 0;
            foreach (string str in names)
            {
                if (previousName.Equals(str)) animation[n] = animation[n - 1];
                else
                {
                    Drawable drawable = Droid.Helpers.ImgConverter.GetDrawable(str);
                    // A missing image becomes an empty BitmapDrawable so the frame count still
                    // matches names; previousName is left unchanged, so a repeated missing name is
                    // looked up again.
                    if (drawable == null) animation[n] = new BitmapDrawable();
                    else
                    {
                        animation[n] = drawable;
                        previousName = str;
                    }
                }
                n++;
            }
        }

        public void SetAnimation(CrossImage[] images, int frameDuration = 40)
        {
            if (images == null) { animation = null; return; }
            duration = frameDuration;
            animation = new Drawable[images.Length];
            int n = 0;
            foreach (CrossImage im in images)
            {
                // Null images become empty placeholders so frame indices still match the input
                // array.
                if (im == null) animation[n] = new BitmapDrawable();
                else animation[n] = (Drawable)im.data;
                n++;
            }
        }

        public void Show(bool show)
        {
            if (show) view.Visibility = ViewStates.Visible;
            else view.Visibility = ViewStates.Invisible;
        }

        public void AnimatedShow(bool show, int duration = 300)
        {
            if (show)
            {
                // The translate starts one view height below the resting position and ends there,
                // so the view slides up into place.
                Animation(0, view.Height, 0, 0, duration, 0, null);
            }
            else
            {
                Animation(0, 0, 0, view.Height, duration, 0, null);
                // The view is hidden only after the slide finishes; the change is posted to the UI
                // thread because the continuation runs on a pool thread.
                Task.Delay(duration).ContinueWith(t => activity.RunOnUiThread(() => view.Visibility = ViewStates.Invisible));
            }
        }

        public void StartAnimation(int time = 40)
        {
            // Clearing the flag first lets playback start again after a StopAnimation.
            stopAnim = false;
            if (animation == null) return;
            Task.Factory.StartNew(() =>
            {
                // Plays the frames once, in order. The flag is checked before and after each
                // pause, so StopAnimation takes effect within one frame.
                foreach (Drawable dr in animation)
                {
                    activity.RunOnUiThread(() =>
                    {
                        Iview.SetImageDrawable(dr);
                    });
                    if (stopAnim) return;
                    Task.Delay(duration).Wait();
                    if (stopAnim) return;
                }
            });
        }

        public void AnimatedShow(string name, int duration = 300)
        {
            if (name != null)
            {
                SetImage(name);
                Animation(0, view.Height, 0, 0, duration, 0, null);
            }
            else
            {
                // A null name slides the view down out of place, then after the duration passes
                // that null to SetImage and hides the view on the UI thread.
                Animation(0, 0, 0, view.Height, duration, 0, null);
                Task.Factory.StartNew(() =>
                {
                    Task.Delay(duration).Wait();
                    activity.RunOnUiThread(() =>
                    {
                        SetImage(name);
                        view.Visibility = ViewStates.Invisible;
                    });
                });
            }
        }

        public void SetImageBase64(string base64data)
        {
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

        public void StartAnimation(int time, int replay = 1)
        {
            // Runs the same single pass as StartAnimation(int), with the delay taken from the
            // duration stored by SetAnimation.
            StartAnimation(40);
        }

        public void StartAnimation(int firstFrame, int lastFrame, int replay = 1)
        {
        }

        public void StartAnimation(int[] framesList, int replay = 1)
        {
            stopAnim = false;
            if (animation == null) return;
            Task.Factory.StartNew(() =>
            {
                // Each entry indexes the frame array. A list such as 0, 2, 2, 1 holds frame 2 for
                // two pauses; every index must lie within the array.
                foreach (int n in framesList)
                {
                    activity.RunOnUiThread(() =>
                    {
                        Iview.SetImageDrawable(animation[n]);
                    });
                    if (stopAnim) return;
                    Task.Delay(duration).Wait();
                    if (stopAnim) return;
                }
            });
        }

        public void ShowFrame(int frameId)
        {
            if (animation == null) return;
            // frameId must be a valid index, and because the frame is set directly this must run
            // on the UI thread.
            Iview.SetImageDrawable(animation[frameId]);
            view.Visibility = ViewStates.Visible;
        }

        public void StopAnimation()
        {
            if (animation == null) return;
            stopAnim = true;
        }

        public void AnimatedShowFrame(int frameId, int duration = 300)
        {
            if (animation == null) return;
            view.Visibility = ViewStates.Visible;
            Iview.SetImageDrawable(animation[frameId]);
            Animation(0, view.Height, 0, 0, duration, 0, null);
        }

        public void Dispose()
        {
            // Releases each frame's native resources and drops the array, so the frame methods do
            // nothing until SetAnimation runs again; the Gc call asks the Java runtime to reclaim
            // the bitmaps.
            if (animation == null) return;
            foreach (Drawable d in animation)
            {
                if (d != null) d.Dispose();
            }
            animation = null;
            Java.Lang.JavaSystem.Gc();
        }
    }
}
