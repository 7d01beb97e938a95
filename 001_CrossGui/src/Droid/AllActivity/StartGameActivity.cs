/*
 * Hosts the start-game screen and launches ScanerActivity for a barcode when StartScaner is
 * called. When the scanner returns Result.Ok, the static ScanerActivity.ScanResult is passed to
 * the controller's OnScanResult callback, if one is set.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using RenvaLia.CrossGUI;
using RenvaLia.ScreenControllers;
using RenvaLia.ScreenControllerListeners;

namespace RenvaLia.Droid.AllActivity
{
    [Activity(Label = "StartGameActivity", ScreenOrientation = ScreenOrientation.Landscape, LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    sealed class StartGameActivity : CrossAct, StartGameListener, NativeGUI
    {

        protected override void OnCreate(Bundle savedInstanceState)
        {
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            RequestWindowFeature(WindowFeatures.NoTitle);
            ContentViewId = Resource.Layout.StartGame;
            base.OnCreate(savedInstanceState);
        }



        protected override void OnStart()
        {
            base.OnStart();
        }
        /// <summary>
        /// The controller gets this activity as its GUI again on every resume, after base.OnResume.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            ((StartGameSC)controller).SetGUI(this);
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            System.GC.Collect();
        }


        public void StartScaner()
        {
            Intent data = new Intent(this, typeof(ScanerActivity));
            // Uses request code 0. OnActivityResult does not check the request code.
            StartActivityForResult(data, 0);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);


            if (resultCode == Result.Ok)
            {
                int id = data.GetIntExtra("result", 0);
                // The full ShotResult is read from the static field rather than from the intent
                // extra. A cancelled or back-pressed scan returns a result other than Ok and is
                // ignored.
                controller.OnScanResult?.Invoke(ScanerActivity.ScanResult);

            }
        }



    }
}
