/*
 * Serves as the landscape, full-screen launcher screen of the app. On create it sets the Strings
 * language from the device locale and wires a start button. The button opens MainMenuActivity only
 * when CheckPermissions.CheckAll passes and the AppGarriren application object reports a logged-in
 * user; otherwise it shows a message. Each resume refreshes the version label and the bluetooth
 * instruction text.
 */
using Android.App;
using Android.OS;
using RenvaLia.Droid.Core;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.Content;
using AndroidNet = Android.Net;
using System;
using RenvaLia.Сonstants;
using RenvaLia.Droid.Helpers;

namespace RenvaLia.Droid
{
    [Activity(Label = "AR War", MainLauncher = true, Icon = "@drawable/main_icon_l", ScreenOrientation = ScreenOrientation.Landscape)]
    class StartActivity : Activity
    {
        string log;
        Button button;
        TextView Version;
        AppGarriren app;
        bool isPermisionOK;
        int count = 1;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Android requires window features to be requested before SetContentView adds content.
            RequestWindowFeature(WindowFeatures.NoTitle);
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);

            SetContentView(Resource.Layout.start);
            // Translation is applied before any Strings value is read in the click handler or
            // OnResume.
            SetLanguage();
            button = FindViewById<Button>(Resource.Id.button);
            Version = FindViewById<TextView>(Resource.Id.textView_ver);
            // The cast throws if the running Application subclass is not AppGarriren.
            app = (AppGarriren)Application;

            button.Click += (a, b) => {
                // Permissions are checked before login, so a user lacking both sees only the
                // permission message.
                if (CheckPermissions.CheckAll(this))
                {
                    if (app.GetUserLogin() == null)
                    {
                        app.ShowMessage(Strings.Your_device_must_be_signed);
                    }
                    else
                    {
                        StartActivity(typeof(MainMenuActivity));
                    }
                }
                else
                {
                    app.ShowMessage(Strings.You_need_permissions);
                }
            };
        }
        protected override void OnResume()
        {
            base.OnResume();
            // This reads VersionName from the installed package, so a version of "1.2" is shown as
            // "Ver. 1.2".
            var version = Android.App.Application.Context.ApplicationContext.PackageManager.GetPackageInfo(Android.App.Application.Context.ApplicationContext.PackageName, 0).VersionName;
            Version.Text = "Ver. " + version;
            FindViewById<TextView>(Resource.Id.textViewConnectWpn).Text = Strings.To_connect_the_bluetooth_gun;
        }
        public bool isAuthorized()
        {
            // Returns true exactly when GetUserLogin yields a non-null value.
            if (app.GetUserLogin() != null) return true; else return false;
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
        public bool CheckPermissionsBluetooth()
        {
            // The return value of CheckLocation is discarded, so the result depends only on
            // CheckBluetooth.
            CheckPermissions.CheckLocation(this);
            if (CheckPermissions.CheckBluetooth(this))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        void SetLanguage()
        {
            // The locale's language code, such as "en", is passed to the translator.
            string locale = Java.Util.Locale.Default.Language;
            new StringsTranslator().SetLanguage(locale);
        }
    }
}
