/*
 * Android application object that backs the cross-platform NativwApp contract. It stores settings
 * in the default shared preferences, shows toasts and confirm dialogs, starts native activities
 * for screen controllers and reads the first account name. Dialogs, screen starts and StopApp all
 * go through the static Activity field, so that field must be set before those calls. The static
 * controller field is shared with the hardware classes. The lifecycle callbacks copy each created,
 * started or resumed activity into CrossCurrentActivity, which other classes read to get a
 * Context.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Plugin.CurrentActivity;
using RenvaLia.CrossGUI;
using Android.Provider;
using Android.Content.PM;
using RenvaLia.Droid.HardwareClasses;
using Android.Widget;
using RenvaLia.Droid.Helpers;
using RenvaLia.PCLHelpers;
using static RenvaLia.PCLHelpers.Timer;
using Android.Accounts;
using RenvaLia.ScreenControllers;

namespace RenvaLia.Droid.CrossGUI
{
    class AppDroid : Android.App.Application, NativwApp, Android.App.Application.IActivityLifecycleCallbacks
    {
        public static volatile CrossAct Activity;

        public static AppController controller;
        protected Toast toast;

        /// <summary>
        /// The Xamarin runtime uses this constructor when it wraps an existing Java instance. Both
        /// constructors set the platform flag, so the flag holds whichever way the object is built.
        /// </summary>
        public AppDroid(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
            Сonstants.DeviceInfo.IsAndroid = true;
        }

        public AppDroid()
        {
            Сonstants.DeviceInfo.IsAndroid = true;
        }

        public NativeGUI GetGUIcontroller()
        {
            return Activity;
        }

        /// <summary>
        /// An empty stored value, a missing key (which reads back as the "" default) and any
        /// exception from the preferences all return null, so callers can't tell these cases apart.
        /// </summary>
        public string GetString(string key)
        {
            try
            {
                ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(this);
                string value = preferences.GetString(key, "");
                if (value.Length > 0) return value;
                return null;
            }
            catch (Exception e) { return null; }
        }

        public void LogErrors(string sc, string error)
        {
        }

        public void SaveString(string text, string key)
        {
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            ISharedPreferencesEditor editor = preferences.Edit();
            editor.PutString(key, text);
            // Apply commits to memory at once and writes to disk in the background, so this method
            // returns without waiting for the write.
            editor.Apply();
        }

        public void ShowMessage(string text)
        {
            // Posting to the main looper lets callers on any thread show a toast. The toast field
            // keeps the last toast made.
            Handler h = new Handler(Looper.MainLooper);

            h.Post(() =>
            {
                toast = Toast.MakeText(this, text, ToastLength.Short);
                toast.Show();
            });
        }

        public void ShowMessage(string message, Action OnOK, Action OnCancel)
        {
            AlertHelper.ShowAlertConfirm(Activity, message, OnOK, OnCancel);
        }

        public void ShowMessage(string message, Action OnOK, Action OnCancel, string image)
        {
            AlertHelper.ShowAlertConfirm(Activity, message, OnOK, OnCancel, image);
        }

        public void StartScreenController(Type type, bool hardStart = false)
        {
            // If no native type is mapped for the controller type, nothing is started.
            var activityType = ControllersConnector.GetNativeType(type);
            if (activityType != null)
                Activity.StartActivity(activityType);
        }

        public void StopApp()
        {
            Activity.FinishAffinity();
		}




		public override void OnTerminate ()
		{
			base.OnTerminate ();
			// Stops the callbacks that keep CrossCurrentActivity pointing at the shown activity.
			UnregisterActivityLifecycleCallbacks (this);
		}


		//IActivityLifecycleCallbacks
		public void OnActivityCreated (Android.App.Activity activity, Bundle savedInstanceState)
		{
			// Created, started and resumed all update the current activity, so it follows
			// whichever activity comes to the front.
			CrossCurrentActivity.Current.Activity = activity;
		}

		public void OnActivityDestroyed (Android.App.Activity activity)
		{
			
		}

		public void OnActivityPaused (Android.App.Activity activity)
		{

		}

		public void OnActivityResumed (Android.App.Activity activity)
		{
			CrossCurrentActivity.Current.Activity = activity;
        }

		public void OnActivitySaveInstanceState (Android.App.Activity activity, Bundle outState)
		{

		}

		public void OnActivityStarted (Android.App.Activity activity)
		{
			CrossCurrentActivity.Current.Activity = activity;
		}

		public void OnActivityStopped (Android.App.Activity activity)
		{
		}

        public string GetEmail()
        {
            return GetEmail(this);
        }

        /// <summary>
        /// Returns an empty string rather than null when there is no account.
        /// </summary>
        string GetEmail(Context context)
        {
            AccountManager accountManager = AccountManager.Get(context);
            Account account = getAccount(accountManager);

            if (account == null)
            {
                return "";
            } else {
                return account.Name;
            }
        }



        private static Account getAccount(AccountManager accountManager) {
            try
            {
                // Only the first account of this type is used. An empty list or any exception from
                // the account manager yields null.
                Account[] accounts = accountManager.GetAccountsByType("com.google");
                Account account;
                if (accounts.Length > 0) {
                    account = accounts[0];
                } else {
                    account = null;
                }

                return account;
            } catch  {
                return null;
            }
        }
    }
}
