/*
 * Declares the main menu activity, fixed to landscape and single-task, which goes full screen
 * without a title bar and sets its layout id before the CrossAct base creation runs.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using RenvaLia.CrossGUI;

namespace RenvaLia.Droid
{
    [Activity(Label = "MainMenuActivity", ScreenOrientation = ScreenOrientation.Landscape, LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    sealed class MainMenuActivity : CrossAct, NativeGUI
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            RequestWindowFeature(WindowFeatures.NoTitle);
            ContentViewId = Resource.Layout.MainMenu;
            base.OnCreate(savedInstanceState);
        }
    }
}
