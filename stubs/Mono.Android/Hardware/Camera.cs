// Stand-in for Android's Android.Hardware.Camera: frames come from the image file the host gave (HostDevices.CameraFile), for running the app here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.Graphics;
using Android.Runtime;
using SkiaSharp;

namespace Android.Hardware
{
    public enum CameraFacing { Back = 0, Front = 1 }

    public class Camera
    {
        public class Size
        {
            public int Width, Height;
            public Size(Camera camera, int width, int height) { Width = width; Height = height; }
        }

        public class Area
        {
            public Area(Rect rect, int weight) { }
        }

        public class CameraInfo
        {
            public CameraFacing Facing;
            public int Orientation;
        }

        public class Parameters
        {
            public int PreviewFrameRate { get; set; } = 30;
            public IList<string> SupportedFocusModes { get; } = new List<string> { "auto", "infinity", "continuous-video", "continuous-picture" };
            public string FocusMode { get; set; } = "auto";
            public Size PreviewSize { get; private set; } = new Size(null, 640, 480);
            public Size PictureSize { get; private set; } = new Size(null, 1280, 960);
            public IList<Size> SupportedPreviewSizes { get; } = new List<Size> { new Size(null, 640, 480), new Size(null, 352, 288), new Size(null, 320, 240) };
            public IList<Size> SupportedPictureSizes { get; } = new List<Size> { new Size(null, 1280, 960), new Size(null, 640, 480) };
            public IList<Area> FocusAreas { get; set; }
            public int MaxZoom => 30;
            public int Zoom { get; set; }

            public void SetPreviewSize(int width, int height) => PreviewSize = new Size(null, width, height);
            public void SetPictureSize(int width, int height) => PictureSize = new Size(null, width, height);
            internal Parameters Copy() => (Parameters)MemberwiseClone();
        }

        public interface IPreviewCallback { void OnPreviewFrame(byte[] data, Camera camera); }
        public interface IAutoFocusCallback { void OnAutoFocus(bool success, Camera camera); }
        public interface IPictureCallback { void OnPictureTaken(byte[] data, Camera camera); }
        public interface IShutterCallback { void OnShutter(); }

        Parameters parameters = new Parameters();
        IPreviewCallback preview;
        Timer timer;
        int pending;
        (string file, DateTime time, int w, int h, int zoom) cacheKey;
        byte[] cache;

        public static Camera Open() => new Camera();
        /// <summary>
        /// The cameraId argument is ignored in this stub, and every call returns a fresh camera,
        /// unlike Android, where open throws a RuntimeException while the camera is held elsewhere.
        /// </summary>
        public static Camera Open(int cameraId) => new Camera();

        public static void GetCameraInfo(int cameraId, CameraInfo info)
        {
            info.Facing = cameraId == 1 ? CameraFacing.Front : CameraFacing.Back;
            info.Orientation = cameraId == 1 ? 270 : 90;
        }

        public Parameters GetParameters() => parameters.Copy();
        /// <summary>
        /// Any values are accepted in this stub, unlike Android, where setParameters throws a
        /// RuntimeException when a parameter, such as a preview size, is not supported.
        /// </summary>
        public void SetParameters(Parameters p) => parameters = p.Copy();
        /// <summary>
        /// Does nothing in this stub, so no preview is drawn to the surface, unlike Android, where
        /// the preview is shown on the holder's surface.
        /// </summary>
        public void SetPreviewDisplay(Android.Views.ISurfaceHolder holder) { }
        public void SetDisplayOrientation(int degrees) { }
        public void SetPreviewCallback(IPreviewCallback cb) => preview = cb;

        public void StartPreview()
        {
            timer?.Dispose();
            timer = new Timer(_ => Frame(), null, 0, 1000 / Math.Max(1, parameters.PreviewFrameRate));
        }

        public void StopPreview() { timer?.Dispose(); timer = null; }
        public void Release() { StopPreview(); preview = null; }

        /// <summary>
        /// Always reports success in this stub, unlike Android, where the callback's success flag
        /// is false when focusing fails.
        /// </summary>
        public void AutoFocus(IAutoFocusCallback cb) => HostDevices.Post(() => cb.OnAutoFocus(true, this));
        public void CancelAutoFocus() { }

        public void TakePicture(IShutterCallback shutter, IPictureCallback raw, IPictureCallback jpeg)
        {
            StopPreview();
            var s = parameters.PictureSize;
            byte[] data;
            using (var bmp = Image(s.Width, s.Height))
            using (var enc = bmp.Encode(SKEncodedImageFormat.Jpeg, 90)) data = enc.ToArray();
            HostDevices.Post(() =>
            {
                shutter?.OnShutter();
                raw?.OnPictureTaken(null, this);
                jpeg?.OnPictureTaken(data, this);
            });
        }

        void Frame()
        {
            var cb = preview;
            if (cb == null || Interlocked.CompareExchange(ref pending, 1, 0) != 0) return;
            var data = (byte[])Nv21().Clone();
            HostDevices.Post(() => { pending = 0; if (preview == cb && timer != null) cb.OnPreviewFrame(data, this); });
        }

        // The host's image, centre-cropped by the zoom and scaled to w x h; black when there is none.
        SKBitmap Image(int w, int h)
        {
            var res = new SKBitmap(new SKImageInfo(w, h, SKColorType.Bgra8888, SKAlphaType.Premul));
            using (var c = new SKCanvas(res))
            {
                c.Clear(SKColors.Black);
                var file = HostDevices.CameraFile;
                using (var src = file != null && File.Exists(file) ? SKBitmap.Decode(file) : null)
                    if (src != null)
                    {
                        float z = 1 + 3f * parameters.Zoom / parameters.MaxZoom, cw = src.Width / z, ch = src.Height / z;
                        var from = SKRect.Create((src.Width - cw) / 2, (src.Height - ch) / 2, cw, ch);
                        c.DrawBitmap(src, from, new SKRect(0, 0, w, h), new SKSamplingOptions(SKFilterMode.Linear), null);
                    }
            }
            return res;
        }

        byte[] Nv21()
        {
            var s = parameters.PreviewSize;
            var file = HostDevices.CameraFile;
            var key = (file, file != null && File.Exists(file) ? File.GetLastWriteTimeUtc(file) : default, s.Width, s.Height, parameters.Zoom);
            if (cache != null && key == cacheKey) return cache;
            int w = s.Width, h = s.Height;
            var yuv = new byte[w * h * 3 / 2];
            SKColor[] px;
            using (var bmp = Image(w, h)) px = bmp.Pixels;
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    var p = px[y * w + x];
                    int r = p.Red, g = p.Green, b = p.Blue;
                    yuv[y * w + x] = Clamp((19595 * r + 38470 * g + 7471 * b + 32768) >> 16);   // full-range (JFIF) YCbCr
                    if ((y & 1) == 0 && (x & 1) == 0)
                    {
                        int uv = w * h + (y / 2) * w + x;
                        yuv[uv] = Clamp(((32768 * r - 27440 * g - 5328 * b + 32768) >> 16) + 128);      // V
                        yuv[uv + 1] = Clamp(((-11059 * r - 21709 * g + 32768 * b + 32768) >> 16) + 128); // U
                    }
                }
            cacheKey = key;
            return cache = yuv;
        }

        static byte Clamp(int v) => (byte)Math.Max(0, Math.Min(255, v));
    }
}
