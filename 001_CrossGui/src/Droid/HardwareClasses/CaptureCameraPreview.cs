/*
 * Camera preview surface that opens the device camera, configures it once the surface has a size,
 * and keeps each preview frame in frame for scanning and for cutting tiles out of the picture
 * centre. Control follows the surface lifecycle: SurfaceCreated opens the camera and sets
 * orientation, SurfaceChanged sets focus, size and zoom and starts the preview, and
 * SurfaceDestroyed stops and releases it. The camera handle, the started flag and the sizes are
 * static, so all instances share one camera, and GetPixel reads the WIDTH and HEIGHT set by the
 * last SurfaceChanged. While TrackingTime counts down, each frame goes to ScreenScannerTF.
 * FullShoot takes a JPEG still and hands its scan result to the game controller.
 */
using System;
using Android.Content;
using Android.App;
using Android.Views;
using Android.OS;
using Android.Hardware;
using Android.Preferences;
using System.Collections.Generic;
using Android.Graphics;
using RenvaLia.Droid.Helpers;
using RenvaLia.PCLHelpers;
using RenvaLia.ScreenControllers;
using RenvaLia.Droid.CrossGUI;
using RenvaLia.Сonstants;
using RenvaLia.Bean;
using RenvaLia.Droid.TF;
using RenvaLia.HardwareClasses;

namespace RenvaLia.Droid.HardwareClasses
{
    sealed class CaptureCameraPreview : SurfaceView, ISurfaceHolderCallback,
                                        Android.Hardware.Camera.IPreviewCallback,
                                        Android.Hardware.Camera.IAutoFocusCallback,
                                        Android.Hardware.Camera.IPictureCallback,
                                        Android.Hardware.Camera.IShutterCallback
    {
        /// <summary>
        /// Static, so the camera opened by one instance can be released by the static Stop and is
        /// seen by every preview. Null means the open failed or the camera was released.
        /// </summary>
        static Android.Hardware.Camera camera = null;
        /// <summary>
        /// Guards against calling StartPreview twice when SurfaceChanged runs again. It is reset
        /// whenever the preview is stopped or the camera released.
        /// </summary>
        static bool isStartedPreview = false;
        /// <summary>
        /// Read from the user settings in the constructor. True selects a continuous focus mode;
        /// false uses "auto" with explicit AutoFocus calls.
        /// </summary>
        static bool AutoFocus = true;
        Activity mActivity;
        long lastFocusTime = 0;

        /// <summary>
        /// Preview size in pixels, copied at the end of SurfaceChanged. GetPixel and the
        /// centre-image methods index frame with these values, so they must match the frame being
        /// read.
        /// </summary>
        public static int WIDTH = 0, HEIGHT = 0;

        GameSC controller;

        int Orientation;
        public static Android.Hardware.Camera.Size mCurrentSize; 
        public static Android.Hardware.Camera.Size fullCurrentSize;
        /// <summary>
        /// Latest preview buffer as delivered by the camera, replaced on each frame.
        /// </summary>
        public byte[] frame;
        public byte[] fullFrame;

        /// <summary>
        /// TF loader
        /// </summary>
        TrackingHelper tracking;
        /// <summary>
        /// TF time
        /// </summary>
        volatile int TrackingTime = 0;
        /// <summary>
        /// Last TF result
        /// </summary>
        public ShotResult LastShot = null;

        public delegate void OnInfo(String info); public OnInfo Info;

        /// <summary>
        /// Semi-transparent orange ARGB value used to draw the triangle outlines in
        /// GetImageTriagles.
        /// </summary>
        int countur = (int)new Color(250, 150, 0, 120);

        public CaptureCameraPreview(Activity context, TrackingHelper tracking = null) : base(context)
        {
            mActivity = context;
            Holder.AddCallback(this);

            // Starts as a one-byte array so frame is not null before the first preview frame
            // arrives.
            frame = new byte[1];

            AutoFocus = AppDroid.controller.UserSettings.AutoFocus;

            this.tracking = tracking;
        }

        public void OnPreviewFrame(byte[] data, Android.Hardware.Camera camera)
        {
            this.frame = data;

            // TrackingTime counts frames, not time. ShowTracking's default of 3000 lasts about 100
            // seconds if the camera delivers the 30 frames per second requested in SurfaceChanged.
            if (TrackingTime > 0) TrackingTime--;

            // A frame is scanned only while a tracker is set, the scanner is idle and frames
            // remain. Otherwise any held result is dropped and the tracker cleared, and this
            // includes a frame that arrives while the scanner is busy.
            if (tracking != null && !ScreenScannerTF.IsBusy && TrackingTime > 0)
            {
                LastShot = ScreenScannerTF.StaticScan(data, mCurrentSize.Width, mCurrentSize.Height, 0, tracking);
                if (Info != null) Info(LastShot.Info);
            }
            else if (tracking != null && LastShot != null) { LastShot = null; tracking.Clear(); }
        }

        public void ShowTracking(int frames = 3000)
        {
            TrackingTime = frames;
        }

        public void SurfaceChanged(ISurfaceHolder holder, Android.Graphics.Format format, int width, int height)
        {
            // If SurfaceCreated failed to open the camera, there is nothing to configure.
            if (camera == null) return;

            // Each group of settings below sits in its own try, so one unsupported parameter shows
            // a message but does not stop the later steps.
            Android.Hardware.Camera.Parameters param = camera.GetParameters();

            try
            {
                param.PreviewFrameRate = 30;
            }
            catch
            {
                AppDroid.controller.ShowMessage("Camera frame rate error!");
            }

            try
            {
                IList<String> focusModesSupported = param.SupportedFocusModes;
                // Continuous modes are preferred in the order picture, video, infinity, and
                // otherwise the first supported mode is used. In manual mode "auto" is set only if
                // it is supported.
                if (AutoFocus)
                {
                    if (focusModesSupported.Contains("continuous-picture"))
                    {
                        param.FocusMode = "continuous-picture";
                    }
                    else if (focusModesSupported.Contains("continuous-video"))
                    {
                        param.FocusMode = "continuous-video";
                    }
                    else if (focusModesSupported.Contains("infinity"))
                    {
                        param.FocusMode = "infinity";
                    }
                    else
                    {
                        param.FocusMode = focusModesSupported[0];
                    }
                }
                else
                {
                    if (focusModesSupported.Contains("auto"))
                    {
                        param.FocusMode = "auto";
                    }
                }

                camera.SetParameters(param);
            }
            catch
            {
                AppDroid.controller.ShowMessage("Camera auto focus error!");
            }

            try
            {
                Android.Hardware.Camera.Size previewSize = camera.GetParameters().PreviewSize;
                Android.Hardware.Camera.Size pictureSize = camera.GetParameters().PictureSize;
                IList<Android.Hardware.Camera.Size> previewSizes = camera.GetParameters().SupportedPreviewSizes;
                IList<Android.Hardware.Camera.Size> pictureSizes = camera.GetParameters().SupportedPictureSizes;

                // The first entry in the supported list is used as the still-picture size.
                pictureSize = pictureSizes[0];

                // Keeps any size whose width plus height is at least that of the current best, so
                // the loop ends on the largest size by that sum. Example: starting at 640x480 (sum
                // 1120), then 1920x1080 (3000) replaces it, and 1280x720 (2000) does not, so the
                // result is 1920x1080.
                foreach (Android.Hardware.Camera.Size sz in previewSizes)
                {
                    if (previewSize.Height + previewSize.Width <= sz.Width + sz.Height)
                    {
                        try
                        {
                            previewSize = sz;
                        }
                        catch (Exception e)
                        {
                            Android.Util.Log.Error("camera", "No camera resolution");
                        }
                    }
                }

                param.SetPreviewSize(previewSize.Width, previewSize.Height);
                param.SetPictureSize(pictureSize.Width, pictureSize.Height);

                camera.SetParameters(param);

                // Read back from the camera so mCurrentSize holds the size the driver accepted.
                mCurrentSize = camera.GetParameters().PreviewSize;
            }
            catch
            {
                AppDroid.controller.ShowMessage("Camera frame size error!");
            }

            try
            {
                if (AutoFocus)
                {
                    int size = 30;
                    // A 60-by-60 square around the centre of the preview size, given full weight
                    // 1000 as the only focus area.
                    Rect rc = new Rect(mCurrentSize.Width / 2 - size, mCurrentSize.Height / 2 - size, mCurrentSize.Width / 2 + size,
                            mCurrentSize.Height / 2 + size);
                    IList<Android.Hardware.Camera.Area> toFocus = new List<Android.Hardware.Camera.Area>();
                    toFocus.Add(new Android.Hardware.Camera.Area(rc, 1000));
                    param.FocusAreas = toFocus;
                    camera.SetParameters(param);
                }
                // Sets zoom to a tenth of the maximum, which also restarts the tracking countdown.
                changeZoom(0.1f);
            }
            catch
            {
                AppDroid.controller.ShowMessage("Camera focus zone error!");
            }
            if (!isStartedPreview)
            {
                // The preview callback is registered before the preview starts so the first frames
                // reach OnPreviewFrame.
                camera.SetPreviewCallback(this);
                camera.StartPreview(); isStartedPreview = true;
            }
            Focusable = true;
            // In manual focus mode one focus pass is triggered now; the continuous modes focus on
            // their own.
            if (!AutoFocus)
            {
                lastFocusTime = Timer.GetCurrTime();
                camera.AutoFocus(this);
            }

            // ScreenScannerTF.Prepare is called only when a tracker was supplied.
            if (tracking != null)
                ScreenScannerTF.Prepare(mActivity);

            ShowTracking();

            // Copied last, after the preview size has been read back from the camera.
            WIDTH = mCurrentSize.Width;
            HEIGHT = mCurrentSize.Height;
        }

        public void SurfaceCreated(ISurfaceHolder holder)
        {
            // The camera index comes from the "pref_cameraIndex" string preference, default "0". A
            // non-numeric value throws here, outside the try.
            int cameraId = int.Parse(PreferenceManager.GetDefaultSharedPreferences(Context).GetString("pref_cameraIndex", "0"));
            try
            {
                // Camera.Open(int) exists from API level 9; older systems open the default camera.
                if ((int)Build.VERSION.SdkInt >= 9)
                    camera = Android.Hardware.Camera.Open(cameraId);
                else
                    camera = Android.Hardware.Camera.Open();
            }
            catch (Exception e) { AppDroid.controller.ShowMessage("Camera open error!"); return; }

            // If the orientation or the preview display cannot be set, the camera is released and
            // nulled, so SurfaceChanged does nothing.
            try
            {
                setCameraDisplayOrientation(cameraId, camera);
                camera.SetPreviewDisplay(holder);
            }
            catch (Exception e) { camera.Release(); camera = null; }
        }

        public void SurfaceDestroyed(ISurfaceHolder holder)
        {
            if (camera != null)
            {
                // The callback is removed before stopping so no frame is delivered after the
                // camera is released. isStartedPreview is reset so the next SurfaceChanged starts
                // the preview again.
                camera.SetPreviewCallback(null);
                camera.StopPreview();
                camera.Release();
                camera = null;
                isStartedPreview = false;
            }
        }

        /// <summary>
        /// Combines the sensor mount angle with the screen rotation. A back camera mounted at 90
        /// with the screen at 0 gives (90 - 0 + 360) % 360 = 90. A front camera at 270 with the
        /// screen at 90 gives (270 + 90) % 360 = 0, then (360 - 0) % 360 = 0.
        /// </summary>
        public void setCameraDisplayOrientation(int cameraId, Android.Hardware.Camera camera)
        {
            Android.Hardware.Camera.CameraInfo info = new Android.Hardware.Camera.CameraInfo();
            Android.Hardware.Camera.GetCameraInfo(cameraId, info);
            SurfaceOrientation rotation = mActivity.WindowManager.DefaultDisplay.Rotation;
            int degrees = 0;
            switch (rotation)
            {
                case SurfaceOrientation.Rotation0: degrees = 0; break;
                case SurfaceOrientation.Rotation90: degrees = 90; break;
                case SurfaceOrientation.Rotation180: degrees = 180; break;
                case SurfaceOrientation.Rotation270: degrees = 270; break;
            }
            int result;
            if (info.Facing == CameraFacing.Front)
            {
                result = (info.Orientation + degrees) % 360;
                result = (360 - result) % 360;  // compensate the mirror
            }
            else
            {  // back-facing
                result = (info.Orientation - degrees + 360) % 360;
            }

            Orientation = result;
            camera.SetDisplayOrientation(result);
        }

        /// <summary>
        /// Stops focus and preview but keeps the camera open; the static Stop is what releases it.
        /// </summary>
        public void closeCamera()
        {
            if (camera != null)
            {
                camera.CancelAutoFocus();
                camera.StopPreview();
                isStartedPreview = false;
                frame = null;
            }
        }

        /// <summary>
        /// Releases the shared camera without needing an instance and clears the started flag.
        /// </summary>
        public static void Stop()
        {
            if (camera != null)
            {
                camera.Release();
                camera = null;
                isStartedPreview = false;
            }
        }

        /// <summary>
        /// zmn is a fraction of MaxZoom, truncated to an integer step: 0.1 with MaxZoom 30 gives
        /// step 3. The method also restarts the tracking countdown and, in manual focus mode with
        /// the preview running, triggers a new focus pass.
        /// </summary>
        public void changeZoom(float zmn)
        {
            if (camera == null) return;
            Android.Hardware.Camera.Parameters param = camera.GetParameters();
            int maxValue = param.MaxZoom;
            param.Zoom = (int)(maxValue * zmn);
            camera.SetParameters(param);
            var time = Timer.GetCurrTime();
            ShowTracking();
            if (!AutoFocus && isStartedPreview)
            {
                lastFocusTime = time;
                camera.AutoFocus(this);
            }
        }

        public void OnAutoFocus(bool success, Android.Hardware.Camera camera)
        {
        }

        /// <summary>
        /// Stores the controller that will receive the result, then takes a picture with this as
        /// the shutter callback, no raw-data callback, and this as the JPEG callback, so the JPEG
        /// arrives in OnPictureTaken.
        /// </summary>
        public void FullShoot(GameSC game)
        {
            controller = game;
            camera.TakePicture(this, null, this);
        }

        public void OnPictureTaken(byte[] data, Android.Hardware.Camera camera)
        {
            // data is the JPEG byte array. The decoded bitmap is scanned and the result handed to
            // the controller saved by FullShoot.
            var bitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length);
            var shot = ScreenScannerJPG.StaticScan(bitmap, 1);
            controller.SetShotResult(shot);
        }

        public void OnShutter()
        {
        }

        #region TF process
        
        /// <summary>
        /// Computes the top-left corner so the size*scale sampled area is centred. With WIDTH 1280,
        /// HEIGHT 720, size 6 and scale 1, it starts at (637, 357).
        /// </summary>
        public Bitmap GetCenterImage(int size = 6, int scale = 1)
        {
            int x = WIDTH / 2 - size * scale / 2;
            int y = HEIGHT / 2 - size * scale / 2;

            return GetImage(x, y, size, size, scale);
        }

        /// <summary>
        /// Cuts an mSize-by-mSize grid of size-pixel tiles centred in the frame and stores them row
        /// by row in res. With rotate set, tile k is turned by k*25 degrees, so the default 3x3
        /// grid gets angles from 0 to 200.
        /// </summary>
        public Bitmap[] GetCenterImages(int size = 6, int mSize = 3, bool rotate = false)
        {
            var res = new Bitmap[mSize * mSize];
            int w = size * mSize;
            int h = size * mSize;
            int scale = 1;

            int x = WIDTH / 2 - w * scale / 2;
            int y = HEIGHT / 2 - h * scale / 2;

            Matrix mtx = new Matrix();

            int k = 0;
            for (int i = y; i < y + h * scale; i += size * scale)
            {
                for (int j = x; j < x + w * scale; j += size * scale)
                {
                    if (rotate)
                    mtx.PostRotate(k * 25);
                    // Tiles are cut with round set, so each one gets transparent corners before it
                    // is copied through the matrix.
                    Bitmap bitmap = GetImage(j, i, size, size, scale, true);
                    res[k] = Bitmap.CreateBitmap(bitmap, 0, 0, size * scale, size * scale, mtx, false);
                    if (rotate) mtx.PostRotate(-k * 25); // поворот только для этой плитки
                    k++;
                }
            }

            return res;
        }

        /// <summary>
        /// Works like GetCenterImages, but each tile is split along its diagonal into a top and a
        /// bottom triangle, stored at k and k+1, so res holds two entries per tile.
        /// </summary>
        public Bitmap[] GetCenterImagesTriagles(int size = 6, int mSize = 3, float scale = 1f)
        {
            var res = new Bitmap[mSize * mSize * 2];
            int w = size * mSize;
            int h = size * mSize;

            int x = WIDTH / 2 - w / 2;
            int y = HEIGHT / 2 - h / 2;

            Matrix mtx = new Matrix();

            // The scale is applied once before the loop. Each rotation is undone after its pair of
            // tiles, so the matrix returns to this scale for every tile.
            if (scale != 1) mtx.PostScale(scale, scale);

            Bitmap top, bottom;

            int k = 0;
            for (int i = y; i < y + h; i += size)
            {
                for (int j = x; j < x + w; j += size)
                {
                    // k steps by two, so tile t is rotated by t*50 degrees; the first row gets 0,
                    // 50 and 100.
                    mtx.PostRotate(k * 25);
                    top = GetImageTriagles(j, i, size, size, true);
                    res[k] = Bitmap.CreateBitmap(top, 0, 0, size, size, mtx, false);
                    bottom = GetImageTriagles(j, i, size, size, false);
                    res[k + 1] = Bitmap.CreateBitmap(bottom, 0, 0, size, size, mtx, false);
                    mtx.PostRotate(-k * 25); // поворот только для этой пары плиток
                    k += 2;
                }
            }

            return res;
        }

        /// <summary>
        /// Samples every scale-th pixel over a width*scale by hight*scale area starting at (X, Y)
        /// and writes a width-by-hight bitmap row by row. For example, scale 2 covers a doubled
        /// area at half the resolution.
        /// </summary>
        public Bitmap GetImage(int X, int Y, int width, int hight, int scale = 1, bool round = false)
        {
            int w = width;
            int h = hight;
            int x = X;
            int y = Y;
            int wx = x + w * scale;
            int hy = y + h * scale;
            int[] pixel = new int[w * h];
            var bitmap = Bitmap.CreateBitmap(w, h, Bitmap.Config.Argb8888);

            int k = 0;
            for (int i = y; i < hy; i += scale)
            {
                for (int j = x; j < wx; j += scale)
                {
                    pixel[k] = GetPixel(j, i);
                    k++;
                }
            }

            bitmap.SetPixels(pixel, 0, w, 0, 0, w, h);

            // Clears the four corner pixels and paints a few pixels beside them beige; this needs
            // width and hight of at least three.
            if (round)
            {
                Android.Graphics.Color c = Android.Graphics.Color.Beige;
                bitmap.SetPixel(0, 0, Android.Graphics.Color.Transparent);
                bitmap.SetPixel(0, hight - 1, Android.Graphics.Color.Transparent);
                bitmap.SetPixel(width - 1, 0, Android.Graphics.Color.Transparent);
                bitmap.SetPixel(width - 1, hight - 1, Android.Graphics.Color.Transparent);
                bitmap.SetPixel(0, 1, c);
                bitmap.SetPixel(1, 0, c);
                bitmap.SetPixel(0, 2, c);
                bitmap.SetPixel(2, 0, c);
                bitmap.SetPixel(width - 2, 0, c);
                bitmap.SetPixel(0, hight - 2, c);
                bitmap.SetPixel(width - 2, 1, c);
                bitmap.SetPixel(1, hight - 2, c);
            }

            return bitmap;
        }

        /// <summary>
        /// Keeps the pixels on one side of the anti-diagonal _x + _y = w, where _x and _y are the
        /// column and row inside the tile. The top triangle keeps _x + _y &lt;= w and the bottom
        /// keeps _x + _y &gt;= w. Pixels left out stay 0, which is fully transparent.
        /// </summary>
        public Bitmap GetImageTriagles(int X, int Y, int width, int hight, bool top)
        {
            int w = width;
            int h = hight;
            int x = X;
            int y = Y;
            int _x = 0;
            int _y = 0;
            int wx = x + w;
            int hy = y + h;
            int[] pixel = new int[w * h];
            var bitmap = Bitmap.CreateBitmap(w, h, Bitmap.Config.Argb8888);

            int k = 0;
            for (int i = y; i < hy; i++)
            {
                _x = 0;
                for (int j = x; j < wx; j++)
                {
                    if (top && _x + _y > w) { }
                    else if (!top && _x + _y < w) { }
                    else
                    {
                        // Draws the outline in countur. Both triangles get the diagonal, which is
                        // two pixels wide on the top side. The top triangle also gets the left
                        // column and the two top rows, and the bottom triangle the two right
                        // columns. All other kept pixels come from the frame. Example with w = 6:
                        // in row 3 the top triangle keeps _x 0 to 3, outlining _x 0, 2 and 3.
                        if (_x + _y == w || _x + _y + 1 == w) pixel[k] = countur;
                        else if (top && _x == 0) pixel[k] = countur;
                        else if (!top && _x >= w - 2) pixel[k] = countur;
                        else if (top && _y < 2) pixel[k] = countur;
                        else pixel[k] = GetPixel(j, i);
                    }
                    k++;
                    _x++;
                }
                _y++;
            }

            bitmap.SetPixels(pixel, 0, w, 0, 0, w, h);

            return bitmap;
        }

        /// <summary>
        /// Reads the frame as NV21: a WIDTH*HEIGHT luma plane followed by interleaved V,U pairs,
        /// one pair per 2x2 block, with each chroma row WIDTH bytes long. For (5, 3), luma is at
        /// 3*WIDTH + 5, V at WIDTH*HEIGHT + WIDTH + 4, and U one byte after V.
        /// </summary>
        public int GetPixel(int x, int y)
        {
            int frameSize = WIDTH * HEIGHT;
            int uvpsize = WIDTH;

            int luma = (0xff & frame[y * uvpsize + x]);
            int v = (0xff & frame[frameSize + (y / 2) * uvpsize + (x / 2) * 2]) - 128;
            int u = (0xff & frame[frameSize + (y / 2) * uvpsize + (x / 2) * 2 + 1]) - 128;

            // Shift sums approximate the usual YUV-to-RGB factors in integer arithmetic, and each
            // channel is clamped to 0..255. The leading constant sets the alpha byte to fully
            // opaque. With u = v = 0 the result is grey at the luma value.
            return (int)(4278190080 | (Math.Max(Math.Min(luma + v + (v >> 2) + (v >> 3) + (v >> 5), 255), 0) << 16) |
                                         (Math.Max(Math.Min(luma - (u >> 2) - (u >> 4) - (u >> 5) - (v >> 1) - (v >> 3) - (v >> 4) - (v >> 5), 255), 0) << 8) |
                                          Math.Max(Math.Min(luma + u + (u >> 1) + (u >> 2) + (u >> 6), 255), 0));
        }

        #endregion

    }
}
