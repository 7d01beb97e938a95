/*
 * Runs a TensorFlow Lite object detector on NV21 camera frames to decide what sits at the aim
 * point. Prepare stores the activity, creates the shared detector once and a scanner instance;
 * StaticScan sends frames to that instance under a lock and skips the frame when a scan is in
 * progress. Scan stores the frame and its size in shared fields, computes the aim point, averages
 * the colour at the frame center and may return ShotResult.CheckLast's result straight away.
 * Otherwise it samples the frame into the detector's INPUT_SIZE by INPUT_SIZE RGB buffer, runs
 * recognition, filters the results and picks the narrowest box that contains the aim point. Every
 * result built at the end is also stored in ShotResult.Last; the NV21 decode helpers read the
 * frame fields and so only work while Scan holds a frame.
 */
using Android.App;
using Android.Graphics;
using Android.Util;
using RenvaLia.Bean;
using RenvaLia.Droid.TF;
using RenvaLia.PCLHelpers;
using RenvaLia.PCLHelpers.Helpers;
using RenvaLia.SocketPaskages;
using System;
using System.Collections.Generic;
using Xamarin.TensorFlow.Lite;

namespace RenvaLia.Droid.Helpers
{
    sealed internal class ScreenScannerTF
    {
        /// <summary>
        /// Frame size of the current scan, shared by all instances and read by every decode helper.
        /// </summary>
        protected static int WIDTH = 0;
        protected static int HEIGHT = 0;

        /// <summary>
        /// Aim point in frame pixels, set by getCenter.
        /// </summary>
        int VerticalCenter;
        int GorizontalCenter;

        /// <summary>
        /// Aim point in the detector's 300 by 300 input grid, which FindHit tests boxes against.
        /// </summary>
        int CenterX;
        int CenterY;

        byte[] NV21Bytes;

        /// <summary>
        /// Frame pixels per input pixel, for example 1200 / 300 = 4.
        /// </summary>
        float stepX;
        float stepY;

        const int INPUT_SIZE = 300;
        const bool TF_OD_API_IS_QUANTIZED = true;
        const string TF_OD_API_MODEL_FILE = "detect.mp3";
        const string TF_OD_API_LABELS_FILE = "labelmap.txt";
        /// <summary>
        /// Asset names and input settings passed to TFObjectDetection.create; the model takes a
        /// square input of INPUT_SIZE pixels per side.
        /// </summary>
        private const DetectorMode MODE = ScreenScannerTF.DetectorMode.TF_OD_API;

        static PlayerPack[] Players;

        static TFObjectDetection Detector;
        private static Android.App.Activity activity;
        static ScreenScannerTF scanner;

        public static bool IsBusy => scanner.isBusy;

        int Hits = 1;

        /// <summary>
        /// The detector is built only on the first successful call; a failure is logged under tag
        /// "TF" and leaves Detector null, while the scanner is replaced on every call.
        /// </summary>
        public static void Prepare(Activity act)
        {
            activity = act;
            try
            {
                if (Detector == null)
                    Detector = TFObjectDetection.create(
                            activity.Assets,
                            TF_OD_API_MODEL_FILE,
                            TF_OD_API_LABELS_FILE,
                            INPUT_SIZE,
                            TF_OD_API_IS_QUANTIZED);
            }
            catch (Exception e)
            {
                Log.Error("TF", e.ToString());
            }
            scanner = new ScreenScannerTF();
        }

        public static ShotResult StaticScan(byte[] frame, int width, int height, int accuracy, TrackingHelper tracking = null)
        {
            // A null frame or a busy scanner yields an empty ShotResult(0, 0, 1, null, null)
            // instead of waiting.
            if (frame == null)
                return new ShotResult(0, 0, 1, null, null);
            if (scanner == null)
            {
                scanner = new ScreenScannerTF();
            }
            // Checking isBusy before taking the lock lets a caller return at once during a scan,
            // while the lock still orders callers that pass the check together.
            if (scanner.isBusy)
                return new ShotResult(0, 0, 1, null, null);
            ShotResult r;
            lock (scanner)
            {
                r = scanner.Scan(frame, width, height, accuracy, tracking);
            }
            return r;
        }

        public volatile bool isBusy = false;

        public ScreenScannerTF()
        {
        }

        public ShotResult Scan(byte[] bytes, int Width, int Height, int accuracy, TrackingHelper tracking = null)
        {
            // An empty frame or a scan already running on this instance also gives the empty
            // result.
            if (bytes == null || bytes == null || bytes.Length == 0 || isBusy)
                return new ShotResult(0, 0, 1, null, null);
            isBusy = true;

            Hits = 1;
            NV21Bytes = bytes;
            bytes = null;
            WIDTH = Width;
            HEIGHT = Height;
            // The aim point starts from the frame center and is shifted at random when accuracy is
            // above 0.
            getCenter(WIDTH / 2, HEIGHT / 2, accuracy);

            stepX = WIDTH / (float)INPUT_SIZE;
            stepY = HEIGHT / (float)INPUT_SIZE;

            // The colour is averaged over the 10 by 10 block at the true frame center, not at the
            // shifted aim point.
            var centerColor = GetColor2(Width / 2, Height / 2);
            var last = ShotResult.CheckLast(centerColor);
            // With accuracy 0 the CheckLast result is never used, so a detection always runs.
            if (last != null && accuracy > 0)
            {
                isBusy = false;
                return last;
            }
            List<Recognition> results = new List<Recognition>();
            try
            {
                // Detector.Bytes is the input buffer shared by every scanner, so filling it and
                // running recognition happen under one lock.
                lock (Detector.Bytes)
                {
                    ConvertToRGB(Detector.Bytes);
                    // From here on the decode helpers have no frame to read until the next Scan.
                    NV21Bytes = null;
                    results = Detector.recognizeImage();
                }
                // accuracy 0 keeps every confident result; otherwise only codes that
                // isPlayerInGame accepts are kept.
                var sorted = FilterResults(results, accuracy == 0);
                var hit = FindHit(sorted);
                if (hit == null && accuracy > 0)
                {
                    // When the filtered list has no box at the aim point, the unfiltered results
                    // get a second chance.
                    hit = FindHit(results);
                }

                if (tracking != null)
                    tracking.DrawResult(sorted);

                isBusy = false;
                if (hit != null)
                {
                    // The second argument is half the box width in frame pixels: a box 50 input
                    // pixels wide with stepX 4 gives 100.
                    ShotResult.Last = new ShotResult(
                        hit.Code,
                        (int)(hit.location.Width * stepX / 2),
                        Hits,
                        hit.title,
                        centerColor);
                    return ShotResult.Last;
                }
            }
            catch (Exception e)
            {
                isBusy = false;
                e.ToString();
            }

            isBusy = false;
            // No hit: code 0, third argument 0, and the colour's text in place of a title.
            ShotResult.Last = new ShotResult(0, 0, 0, centerColor.GetText(), centerColor);
            return ShotResult.Last;
        }

        /// <summary>
        /// Keeps recognitions with confidence above 0.45, in the original order, up to 5; once 5
        /// are kept every later entry is skipped.
        /// </summary>
        List<Recognition> FilterResults(List<Recognition> recognitions, bool isScan)
        {
            List<Recognition> res = new List<Recognition>();
            int max = 5;
            int a = 0;
            foreach (var recognition in recognitions)
            {
                if (recognition.confidence > 0.45)
                {
                    if (a >= max)
                        continue;
                    if (isScan)
                        res.Add(recognition);
                    else if (isPlayerInGame(recognition.Code))
                        res.Add(recognition);
                }
                a = res.Count;
            }
            return res;
        }

        Recognition FindHit(List<Recognition> recognitions)
        {
            Recognition hit = null;
            foreach (var item in recognitions)
            {
                // Boxes are tested against the aim point in the 300 by 300 input grid, not in
                // frame pixels.
                if (item.location.IsHit(CenterX, CenterY) && item.confidence > 0.45)
                {
                    // Every matching item gets a space appended to its title, including those not
                    // chosen.
                    item.title += " ";
                    if (hit == null)
                        hit = item;
                    else
                    if (hit.location.Width > item.location.Width) hit = item;
                }
            }
            return hit;
        }

        /// <summary>
        /// Copies the list into an array; null clears it, and isPlayerInGame then accepts every
        /// code.
        /// </summary>
        public static void SetPlayersList(List<PlayerPack> players)
        {
            if (players != null)
                Players = players.ToArray();
            else
                Players = null;
        }

        bool isPlayerInGame(int b)
        {
            // Accepts everything when no player list is set, and any code below -25.
            if (Players == null || Players.Length == 0 || b < -25)
                return true;
            // Codes CVObjModel.IsOk accepts count as in game without a player match.
            if (CVObjModel.IsOk(b))
                return true;
            foreach (var player in Players)
            {
                if (player.BarCode == b)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Maps the display rotation to degrees, with any other value giving 0.
        /// </summary>
        protected static int getScreenOrientation()
        {
            switch (activity.WindowManager.DefaultDisplay.Rotation)
            {
                case Android.Views.SurfaceOrientation.Rotation270:
                    return 270;
                case Android.Views.SurfaceOrientation.Rotation180:
                    return 180;
                case Android.Views.SurfaceOrientation.Rotation90:
                    return 90;
                default:
                    return 0;
            }
        }

        int[]  ConvertRGBtoRGBA(byte[] bytes)
        {
            // Packs each 3 bytes into one opaque colour int: 270000 bytes for a 300 by 300 image
            // give 90000 ints, and any leftover 1 or 2 bytes are dropped.
            int[] res = new int[bytes.Length / 3];
            int a;
            for (int i = 0; i < res.Length; i++)
            {
                a = i * 3;
                res[i] = (int)Color.Rgb(bytes[a], bytes[a + 1], bytes[a + 2]);
            }
            return res;
        }

        /// <summary>
        /// Nearest-sample downscale: input pixel (x, y) reads the frame at the middle of its cell,
        /// so with stepX 4 column 10 reads frame column 42, and writes 3 bytes at (y * 300 + x) *
        /// 3.
        /// </summary>
        private void ConvertToRGB(byte[] outBytes)
        {
            int wd2 = (int)(stepX / 2);
            int hd2 = (int)(stepY / 2);
            int yp;
            try
            {
                int xp;

                for (int y = 0; y < INPUT_SIZE; y++)
                {
                    yp = (int)(y * stepY);
                    for (int x = 0; x < INPUT_SIZE; x++)
                    {
                        xp = (int)(x * stepX);
                        decodeNV21PixelToBytes(xp + wd2, yp + hd2, outBytes, (y * INPUT_SIZE + x) * 3);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception stops filling, leaving the rest of the buffer as the previous frame
                // left it.
                e.ToString();
            }
        }

        /// <summary>
        /// Like ConvertToRGB but averages two samples per input pixel: the cell's top-left frame
        /// pixel and the one a whole cell further down and right.
        /// </summary>
        private void ConvertToSmothRGB(byte[] outBytes)
        {
            float fx = WIDTH / (float)INPUT_SIZE;
            float fy = HEIGHT / (float)INPUT_SIZE;
            int wd2 = (int)(fx);
            int hd2 = (int)(fy);
            int yp;
            int xp;
            for (int y = 0; y < INPUT_SIZE; y++)
            {
                yp = (int)(y * fy);
                for (int x = 0; x < INPUT_SIZE; x++)
                {
                    xp = (int)(x * fx);
                    int pos = (y * INPUT_SIZE + x);

                    var res1 = decodeNV21Pixel(xp, yp);
                    var res2 = decodeNV21Pixel(xp + wd2, yp + hd2);

                    int R1 = (res1 >> 16) & 0xff;     //bitwise shifting
                    int G1 = (res1 >> 8) & 0xff;
                    int B1 = res1 & 0xff;

                    int R2 = (res2 >> 16) & 0xff;     //bitwise shifting
                    int G2 = (res2 >> 8) & 0xff;
                    int B2 = res2 & 0xff;

                    int pos2 = pos * 3;
                    outBytes[pos2] = (byte)((R1 + R2) / 2);
                    outBytes[pos2 + 1] = (byte)((G1 + G2) / 2);
                    outBytes[pos2 + 2] = (byte)((B1 + B2) / 2);
                }
            }
        }

        /// <summary>
        /// NV21 layout: a WIDTH by HEIGHT luma plane, then interleaved V,U bytes at half
        /// resolution. Example with a 4 by 4 frame, pixel (3, 1): luma index 1 * 4 + 3 = 7, chroma
        /// index 16 + 0 * 4 + 1 * 2 = 18 for V and 19 for U.
        /// </summary>
        public int decodeNV21Pixel(int x, int y)
        {
            int frameWidth = WIDTH;
            int framePixels = WIDTH;
            int u = 0, v = 0;
            int Constant = HEIGHT * WIDTH;
            int gearY = 1;
            int gearUV = 2;
            int pixColor = (NV21Bytes[y * frameWidth + x * gearY]) & 0xff;  // Construimos un entero con el color del pixel actual ((y * frameWidth) + x = posicion del pixel dentro del bloque de informacion en crudo.)

            int positionUV = (Constant) + (y / 2 * framePixels) + (x / 2 * gearUV);
            v = ((NV21Bytes[positionUV]) & 0xff) - 128;
            u = ((NV21Bytes[positionUV + 1]) & 0xff) - 128;

            // Shift-and-add terms stand in for the YUV to RGB multiplications; right shift of a
            // negative int keeps its sign.
            int r = pixColor + v + (v >> 1) + (v >> 2) + (v >> 6);
            int g = pixColor - (v >> 2) + (v >> 4) + (v >> 5) - (u >> 1) + (u >> 3) + (u >> 4) + (u >> 5);
            int b = pixColor + u + (u >> 2) + (u >> 3) + (u >> 5);

            // Each channel is clamped to 0..255 and packed as ARGB with alpha FF.
            return unchecked((int)0xFF000000) | (Math.Max(Math.Min(r, 255), 0) << 16) | (Math.Max(Math.Min(g, 255), 0) << 8) | Math.Max(Math.Min(b, 255), 0);
        }

        public byte[] decodeNV21PixelToBytes(int x, int y)
        {
            int frameWidth = WIDTH;
            int framePixels = WIDTH;
            int u = 0, v = 0;
            int Constant = HEIGHT * WIDTH;
            int gearY = 1;
            int gearUV = 2;

            int pixColorY = (NV21Bytes[y * frameWidth + x * gearY]) & 0xff;  // Construimos un entero con el color del pixel actual ((y * frameWidth) + x = posicion del pixel dentro del bloque de informacion en crudo.)
            int positionUV = (Constant) + (y / 2 * framePixels) + (x / 2 * gearUV);
            v = ((NV21Bytes[positionUV]) & 0xff) - 128;
            u = ((NV21Bytes[positionUV + 1]) & 0xff) - 128;

            int r = pixColorY + v + (v >> 1) + (v >> 2) + (v >> 6);
            int g = pixColorY - (v >> 2) + (v >> 4) + (v >> 5) - (u >> 1) + (u >> 3) + (u >> 4) + (u >> 5);
            int b = pixColorY + u + (u >> 2) + (u >> 3) + (u >> 5);

            // Shifting left and dividing back gives the clamped channel unchanged, so R, G and B
            // are each 0..255.
            int R = (Math.Max(Math.Min(r, 255), 0) << 16) / 0x10000;
            int G = (Math.Max(Math.Min(g, 255), 0) << 8) / 0x100;
            int B = Math.Max(Math.Min(b, 255), 0);

            return new byte[] { (byte)R, (byte)G, (byte)B };
        }

        /// <summary>
        /// Writes the pixel's R, G, B into outBytes at start, start + 1 and start + 2, with no
        /// bounds check on x and y.
        /// </summary>
        public void decodeNV21PixelToBytes(int x, int y, byte[] outBytes, int start = 0)
        {
            int frameWidth = WIDTH;
            int framePixels = WIDTH;
            int u = 0, v = 0;
            int Constant = HEIGHT * WIDTH;
            int gearY = 1;
            int gearUV = 2;

            int pixColorY = (NV21Bytes[y * frameWidth + x * gearY]) & 0xff;  // Construimos un entero con el color del pixel actual ((y * frameWidth) + x = posicion del pixel dentro del bloque de informacion en crudo.)
            int positionUV = (Constant) + (y / 2 * framePixels) + (x / 2 * gearUV);
            v = ((NV21Bytes[positionUV]) & 0xff) - 128;
            u = ((NV21Bytes[positionUV + 1]) & 0xff) - 128;

            int r = pixColorY + v + (v >> 1) + (v >> 2) + (v >> 6);
            int g = pixColorY - (v >> 2) + (v >> 4) + (v >> 5) - (u >> 1) + (u >> 3) + (u >> 4) + (u >> 5);
            int b = pixColorY + u + (u >> 2) + (u >> 3) + (u >> 5);

            outBytes[start] = (byte)(Math.Max(Math.Min(r, 255), 0));
            outBytes[start + 1] = (byte)(Math.Max(Math.Min(g, 255), 0));
            outBytes[start + 2] = (byte)(Math.Max(Math.Min(b, 255), 0));
        }

        /// <summary>
        /// Decodes pixel (20, 20) through both helpers and (21, 21) through one into locals;
        /// nothing is returned or stored.
        /// </summary>
        private void Checker()
        {
            int value = decodeNV21Pixel(20, 20);
            int R1 = (value >> 16) & 0xff;     //bitwise shifting
            int G1 = (value >> 8) & 0xff;
            int B1 = value & 0xff;
            var vals = decodeNV21PixelToBytes(20, 20);
            var r = vals[0];
            var g = vals[1];
            var b = vals[2];
            var vals2 = decodeNV21PixelToBytes(21, 21);
        }

        /// <summary>
        /// With accuracy 0 the aim point stays at the frame center and at (150, 150) in the input
        /// grid. Otherwise, for a 720-pixel-high frame y is 360, so accuracy 10 gives pers = 3 * 10
        /// = 30 and dx, dy in [-30, 29]; a dx of 30 on a 1280-wide frame moves CenterX by 9000 /
        /// 1280 = 7, and with size 720 / 300 = 2 a dy of 30 moves CenterY by 15.
        /// </summary>
        private void getCenter(int x, int y, int accuracyPers)
        {
            GorizontalCenter = x;
            VerticalCenter = y;
            CenterX = INPUT_SIZE / 2;
            CenterY = INPUT_SIZE / 2;
            int size = HEIGHT / INPUT_SIZE;
            if (accuracyPers == 0)
            { }
            else
            {
                Random r = new Random();
                int pers = (y / 100 * accuracyPers);
                int dx = ((int)(r.NextDouble() * (pers * 2))) - pers;
                int dy = ((int)(r.NextDouble() * (pers * 2))) - pers;
                GorizontalCenter += dx;
                VerticalCenter += dy;
                CenterX += dx * INPUT_SIZE / WIDTH;
                CenterY += dy / size;
            }
        }

        /// <summary>
        /// Averages five samples: the point itself and the points 5 pixels left, right, above and
        /// below it.
        /// </summary>
        public ColorP GetColor(int x, int y)
        {
            byte[] rgb1 = new byte[3];
            byte[] rgb2 = new byte[3];
            byte[] rgb3 = new byte[3];
            byte[] rgb4 = new byte[3];
            byte[] rgb5 = new byte[3];
            int size = 5;
            decodeNV21PixelToBytes(x, y, rgb1, 0);
            decodeNV21PixelToBytes(x + size, y, rgb2, 0);
            decodeNV21PixelToBytes(x - size, y, rgb3, 0);
            decodeNV21PixelToBytes(x, y + size, rgb4, 0);
            decodeNV21PixelToBytes(x, y - size, rgb5, 0);

            int R = (rgb1[0] + rgb2[0] + rgb3[0] + rgb4[0] + rgb5[0]) / 5;
            int G = (rgb1[1] + rgb2[1] + rgb3[1] + rgb4[1] + rgb5[1]) / 5;
            int B = (rgb1[2] + rgb2[2] + rgb3[2] + rgb4[2] + rgb5[2]) / 5;

            return new ColorP((byte)R, (byte)G, (byte)B, null);
        }

        /// <summary>
        /// Averages a 10 by 10 block running from x - 5 to x + 4 and y - 5 to y + 4, so a is 100
        /// and sums fit easily in long.
        /// </summary>
        public ColorP GetColor2(int x, int y)
        {
            int size = 5;
            byte[] rgb = new byte[3];
            long R = 0;
            long G = 0;
            long B = 0;
            int a = 0;
            for (int _x = x - size; _x < x + size; _x++)
            {
                for (int _y = y - size; _y < y + size; _y++)
                {
                    decodeNV21PixelToBytes(_x, _y, rgb, 0);
                    R += rgb[0];
                    G += rgb[1];
                    B += rgb[2];
                    a++;
                }
            }
            return new ColorP((byte)(R / a), (byte)(G / a), (byte)(B / a), null);
        }

        /// <summary>
        /// Raises the count that Scan passes as the third ShotResult argument; Scan resets it to 1
        /// at the start.
        /// </summary>
        public void AddHit()
        {
            Hits++;
        }

        enum DetectorMode
        {
            TF_OD_API,
        }
    }
}
