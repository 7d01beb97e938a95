/*
 * Runs a full-screen camera preview and, when the user taps it, reads one barcode from the current
 * frame and returns it to StartGameActivity. OnResume builds a fresh preview and attaches the tap
 * handler, and OnPause removes both, so the camera exists only while the screen is visible. A tap
 * first tries the tracking-based ScreenScannerTF and falls back to ScreenScanner when that gives
 * barcode 0. The result goes back both as the int extra "result" and through the static ScanResult
 * field.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Graphics;
using RenvaLia.Droid.HardwareClasses;
using Android.Views;
using Android.Text;
using Android.Text.Style;
using RenvaLia.Сonstants;
using RenvaLia.Bean;
using RenvaLia.Droid.Helpers;
using Android.Runtime;
using RenvaLia.Droid.TF;
using RenvaLia.CrossGUI;

namespace RenvaLia.Droid.AllActivity
{
    [Activity(Label = "ScanerActivity", ScreenOrientation = ScreenOrientation.Landscape)]
    sealed class ScanerActivity : Activity
    {
        public CaptureCameraPreview myCamera;

        TrackingHelper tracking;

        /// <summary>
        /// Static so the caller can read the full ShotResult after this activity has finished.
        /// OnCreate resets it to null so an old result does not carry over.
        /// </summary>
        public static ShotResult ScanResult;
        TextView tv;
        ImageView objView;
        /// <summary>
        /// Keeps the tap handler so stopCamera can remove exactly that delegate. Without it, each
        /// resume would add another handler to the same FrameLayout.
        /// </summary>
        System.EventHandler previewClick;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RequestWindowFeature(WindowFeatures.NoTitle);
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
            SetContentView(Resource.Layout.Scaner);

            CheckPermissions.CheckCamera(this);

            tv = FindViewById<TextView>(Resource.Id.TvCode);
            objView = FindViewById<ImageView>(Resource.Id.imageViewCPU);

              // The same tracking helper is passed to the camera preview and to the
              // ScreenScannerTF scan.
              tracking = new TrackingHelper(this, objView,300,300);


             ScreenScannerTF.SetPlayersList(null);  
             ScreenScanner.SetPlayersList(null);

             ScanResult = null;
        }



        protected override void OnResume()
        {
            base.OnResume();
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            FindViewById<TextView>(Resource.Id.TvWaitingStart).Text = Strings.AddTargetsInfo;
            useCamera();
            tv.Text = Strings.Please_add_targets;
        }


        protected override void OnPause()
        {
            base.OnPause();
            scannerRun = false;
            stopCamera();
        }




        public void useCamera()
        {
            FrameLayout preview = FindViewById<FrameLayout>(Resource.Id.CameraPreview);
            myCamera = new CaptureCameraPreview(this, tracking);
            preview.AddView(myCamera);


            preview.Click += previewClick = delegate
            {
                scannerRun = false;
                Scan();
            };

            // Info lets the preview push status text, and ShowInfo posts that text to the UI
            // thread.
            myCamera.changeZoom(0.1f);
            myCamera.Info = ShowInfo;
        }

        public void ShowInfo(string info)
        {
            RunOnUiThread(delegate
            {
                tv.Text = info;
            });
        }

        void stopCamera()
        {
            if (myCamera != null)
                myCamera.closeCamera();
            // Clearing myCamera makes a later Scan return early. RemoveAllViews drops the old
            // preview so the next useCamera can add a new one.
            myCamera = null;

            FrameLayout preview = FindViewById<FrameLayout>(Resource.Id.CameraPreview);
            preview.Click -= previewClick;

            preview.RemoveAllViews();
        }

        void Scan()
        {
            RunOnUiThread(delegate { tv.Text = "--------"; });

            if (myCamera == null)
                return;
            try
            {
                // A default result is stored first, so a scan that throws leaves this default
                // rather than an older result.
                ScanResult = new ShotResult(0, 0, 1, null, null);

                ScanResult = ScreenScannerTF.StaticScan(myCamera.frame,
                     CaptureCameraPreview.mCurrentSize.Width, 
                     CaptureCameraPreview.mCurrentSize.Height, 0, tracking);

                // Barcode 0 is treated as no result, so the plain scanner is tried on the same
                // frame.
                if (ScanResult.Barcode == 0)
                    ScanResult = ScreenScanner.StaticScan(myCamera.frame,
                         CaptureCameraPreview.mCurrentSize.Width, CaptureCameraPreview.mCurrentSize.Height, 1);

                // The camera is released before finishing, and Result.Ok tells StartGameActivity
                // to read the result. If a scan throws, none of this runs: the error is shown and
                // the screen stays open for another tap.
                stopCamera();
                Intent data = new Intent(this, typeof(StartGameActivity));
                data.PutExtra("result", ScanResult.Barcode);
                SetResult(Result.Ok, data);
                Finish();
            }
            catch (System.Exception e)
            { ShowInfo(Strings.Error + e.Message); }
        }



        bool scannerRun = false;

        void ScanerStart()
        {
            tv.Text = "Barcode: ";
            scannerRun = true;
            Task.Factory.StartNew(() =>
            {
                Task.Delay(200).Wait();
                while (scannerRun)
                {
                    Task.Delay(500).Wait();
                    if (myCamera == null)
                        continue;

                    if (!scannerRun)
                        continue;

                    ShotResult code = ScreenScanner.StaticScan(myCamera.frame,
                        CaptureCameraPreview.mCurrentSize.Width, CaptureCameraPreview.mCurrentSize.Height, 1);

                    RunOnUiThread(delegate
                    {
                        tv.Text = "Barcode: " + code.Barcode.ToString() + ". Direction: " + code.DirectionText() + ". Bright: " + code.Bright.ToString();
                    });
                }
            });
        }
    }
}
