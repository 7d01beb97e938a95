/*
 * Application object that starts the shared AppController and supplies the Android-specific side
 * of it. OnCreate builds the controller, subscribes this object to activity lifecycle events, and
 * registers which activity type displays each screen controller type. The remaining members are
 * factories and platform helpers: Bluetooth and radio-set hardware, sounds, socket clients, a
 * login built from the device ID, settings kept in shared preferences under a single key, and the
 * store rating page.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using RenvaLia.CrossGUI;
using RenvaLia.Droid.CrossGUI;
using RenvaLia.HardwareClasses;
using RenvaLia.HardwareInterfaces;
using RenvaLia.ScreenControllerListeners;
using RenvaLia.ScreenControllers;
using RenvaLia.SocketAPI;
using Plugin.StoreReview;

namespace RenvaLia.Droid.Core
{
    [Application]
    internal sealed class AppGarriren : AppDroid, IAppListener, NativwApp
    {
        /// <summary>
        /// Each read loads the font asset again and returns a new Typeface; no instance is cached.
        /// </summary>
        public Typeface myTypeface { get { return Typeface.CreateFromAsset(base.Assets, "fonts/GOST_2.304-81_type_B.ttf"); } }

        /// <summary>
        /// Constructor used by the Android runtime to wrap an existing native instance.
        /// </summary>
        public AppGarriren(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
        public AppGarriren() : base() {}

        /// <summary>
        /// Только в этой функции можно создавать новые экземпляры контроллера
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            // The controller is stored in the static AppDroid.controller field, which other
            // methods here read.
            controller = new AppController(this);
            // Registering this object makes OnActivityCreated run for every activity the app
            // creates.
            RegisterActivityLifecycleCallbacks(this);
            // Each call maps a screen controller type to the activity type that shows it. Seven
            // pairs are set up here.
            RenvaLia.CrossGUI.ControllersConnector.AddPaired(typeof(MainMenuSC), typeof(MainMenuActivity));
            RenvaLia.CrossGUI.ControllersConnector.AddPaired(typeof(StartGameSC), typeof(RenvaLia.Droid.AllActivity.StartGameActivity));
            RenvaLia.CrossGUI.ControllersConnector.AddPaired(typeof(CreateGameSC), typeof(RenvaLia.Droid.AllActivity.CreateGameActivity));
            RenvaLia.CrossGUI.ControllersConnector.AddPaired(typeof(ConnectToGameSC), typeof(RenvaLia.Droid.AllActivity.ConnectToGameActivity));
            RenvaLia.CrossGUI.ControllersConnector.AddPaired(typeof(ProfileSettingsSC), typeof(RenvaLia.Droid.AllActivity.ProfileSettingsActivity));
            RenvaLia.CrossGUI.ControllersConnector.AddPaired(typeof(ShopSC), typeof(RenvaLia.Droid.AllActivity.ShopActivity));//Настройка перехода на экран
            RenvaLia.CrossGUI.ControllersConnector.AddPaired(typeof(GameSC), typeof(RenvaLia.Droid.AllActivity.GameActivity));//Tиповые экраны
        }

        public IBluetoothGUN GetNewBluetoothGUN(ScreenController sc)
        {
            // Devices at API level 17 or lower get null, and so does a failing constructor, so
            // callers have to handle a null result.
            if ((int)Build.VERSION.SdkInt <= 17)
                return null;
            try
            {
                return new RenvaLia.Droid.HardwareClasses.BluetoothGUNDroid(this, sc, AppDroid.controller.UserSettings.ARPin);
            }
            catch (Exception) { return null; }
        }

        public String GetLocalSettings(String defaultSettings)
        {
            try
            {
                ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(this);
                // GetString returns defaultSettings when the key has never been written, and the
                // catch does the same when the read fails.
                return preferences.GetString("AppSettings3", defaultSettings);
            }
            catch (Exception)
            { return defaultSettings; }
        }

        public SoundHandler GetNewSoundManager() { return new SoundHandler(new Droid.HardwareClasses.SoundPoolDroid());}

        public void LoadAndStartMusic() { 
        }

        public void SaveLocalSettings(String settingsJson)
        {
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            ISharedPreferencesEditor editor = preferences.Edit();
            editor.PutString("AppSettings3", settingsJson);
            // Apply updates the in-memory preferences at once and writes to disk in the
            // background, so no failure is reported. It writes the same key that GetLocalSettings
            // reads.
            editor.Apply();
        }

        public void StopMusic() {
        }

        /// <summary>
        /// Explicit interface implementation, so it can only be reached through an IAppListener
        /// reference.
        /// </summary>
        IRadioSetManager IAppListener.GetNewRadioSetManager(GameSC controller)
        {
            return new RenvaLia.Droid.HardwareClasses.RadioSetDroid(controller);
        }

        public string GetUserLogin()
        {
            try {
                // The secure Android ID gets a "Droid-" prefix; any failure returns an empty
                // string instead.
                string deviceID = Settings.Secure.GetString(ContentResolver, Android.Provider.Settings.Secure.AndroidId);
                return "Droid-" + deviceID;
            }
            catch { return ""; }
        }

        public void ShowMessage(int resId)
        {
            ShowMessage(Resources.GetText(resId).ToString());
        }

        public SocketClient GetSocketClient(String ServerURL)
        {
            // The login is filled in lazily on the first client request. If GetUserLogin returns
            // an empty string, the check runs again on the next call.
            if (AppDroid.controller.UserSettings.Login.Equals(""))
            {
                AppDroid.controller.UserSettings.Login = GetUserLogin();
            }
            // The port comes from a constant, and only the server URL is taken from the caller.
            return new SocketClientDroid(UrlConst.SOCKET_PORT, ServerURL);
        }

        public override void OnTerminate()
        {
            base.OnTerminate();
            // Removes the lifecycle registration made in OnCreate.
            this.UnregisterActivityLifecycleCallbacks(this);
        }

        public void OnActivityCreated(Android.App.Activity activity, Android.OS.Bundle savedInstanceState)
        {
            // Keeps the current-activity plugin pointing at the most recently created activity,
            // where other plugins can read it.
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
        }

        public void OpenAppRating()
        {
            // The string is passed as the app's identifier in the store.
            CrossStoreReview.Current.OpenStoreReviewPage("garriren.renvalia");
        }
    }
}
