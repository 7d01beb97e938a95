/*
 * Base activity that links an Android screen to a cross-platform ScreenController and acts as that
 * controller's native GUI. OnCreate registers the activity globally, loads the subclass's layout,
 * and then creates or reuses the controller; the lifecycle overrides forward resume, pause,
 * new-intent and destroy to it. The Find* methods turn resource names into wrapped views, and the
 * other members expose platform services such as alerts, images, billing and memory checks.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using RenvaLia.ScreenControllers;
using RenvaLia.Droid.CrossGUI;

namespace RenvaLia.CrossGUI
{
    [Activity(ScreenOrientation = ScreenOrientation.Landscape)]
    class CrossAct : Activity, NativeGUI
    {
        /// <summary>
        /// May be assigned before OnCreate runs; otherwise OnCreate builds one from the type
        /// registered for this activity's class.
        /// </summary>
        public ScreenController controller;
        protected AppDroid CrossApp;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Set before base.OnCreate so that code reached during creation already sees this
            // activity as current; OnNewIntent and OnResume set it again because another activity
            // may have taken the slot in between.
            AppDroid.Activity = this;
            base.OnCreate(savedInstanceState);
            CrossApp = (AppDroid)Application;

            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = this;

            // Subclasses must set ContentViewId before this runs; while it is 0 no layout is
            // loaded, and the Find* methods have nothing to find.
            if (ContentViewId != 0) SetContentView(ContentViewId);

            if (controller == null)
            {
                // The connector maps this activity class to a controller type, which Activator can
                // only create if it has a public parameterless constructor; a null result leaves
                // the screen without a controller, and every forwarding call below is then
                // skipped.
                Type scType = ControllersConnector.GetSCType(GetType());
                if (scType != null)
                {
                    controller = (ScreenController)Activator.CreateInstance(scType);
                    controller.OnCreate(AppDroid.controller);
                }
            }
            else controller.OnCreate(AppDroid.controller);
        }

        protected void StartActivity(CrossAct act, System.Type type)
        {
            Intent intent = new Intent(this, type);
            StartActivity(intent);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            AppDroid.Activity = this;
            // The parameterless OnCreate lets the controller refresh when an existing instance of
            // this activity is brought back with a new intent.
            if (controller != null) controller.OnCreate();
        }

        protected override void OnStart() => base.OnStart();

        protected bool isActive = false;
        protected int ContentViewId = 0;

        protected override void OnResume()
        {
            base.OnResume();
            isActive = true;
            AppDroid.Activity = this;
            if (controller != null) controller.OnUpdate();
        }

        protected override void OnPause()
        {
            base.OnPause();
            isActive = false;
            if (controller != null) controller.OnPause();
        }

        protected override void OnStop() => base.OnStop();

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (controller != null) controller.OnExit();
        }

        public static bool LowMemory = false;

        /// <summary>
        /// Looks the name up as a layout resource, not a view id, and inflates a fresh copy; with
        /// attachToRoot false the parent only supplies layout parameters, so the caller must add
        /// the result itself.
        /// </summary>
        public View FindNativeView(string name, ViewGroup parent)
        {
            int id = Resources.GetIdentifier(name, "layout", BaseContext.PackageName);
            LayoutInflater linflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
            return linflater.Inflate(id, parent, false);
        }

        public View FindNativeView(int id, ViewGroup parent)
        {
            LayoutInflater linflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
            return linflater.Inflate(id, parent, false);
        }

        /// <summary>
        /// Each Find* call builds a new wrapper. The wrapper's constructor installs itself as the
        /// view's touch listener with no handlers, so finding the same view again drops handlers
        /// that were set through an earlier wrapper.
        /// </summary>
        public CrossButton FindButton(string name)
        {
            int id = Resources.GetIdentifier(name, "id", BaseContext.PackageName);
            Button but = FindViewById<Button>(id);
            return new ButtonDroid(this, but, name);
        }

        public CrossCheckBox FindCheckBox(string name)
        {
            int id = Resources.GetIdentifier(name, "id", BaseContext.PackageName);
            CheckBox checkBox = FindViewById<CheckBox>(id);
            return new CheckBoxDroid(this, checkBox, name);
        }

        public CrossImageButton FindImageButton(string name)
        {
            int id = Resources.GetIdentifier(name, "id", BaseContext.PackageName);
            ImageButton but = FindViewById<ImageButton>(id);
            return new ImageButtonDroid(this, but, name);
        }

        public CrossImageView FindImageView(string name)
        {
            int id = Resources.GetIdentifier(name, "id", BaseContext.PackageName);
            ImageView img = FindViewById<ImageView>(id);
            return new ImageViewDroid(this, img, name);
        }

        public CrossTable FindTable(string name)
        {
            int id = Resources.GetIdentifier(name, "id", BaseContext.PackageName);
            ListView tab = FindViewById<ListView>(id);
            return new TableDroid(this, name, tab);
        }

        public CrossTextLabel FindTextLabel(string name)
        {
            int id = Resources.GetIdentifier(name, "id", BaseContext.PackageName);
            TextView textView = FindViewById<TextView>(id);
            return new TextLabelDroid(this, textView, name);
        }

        public CrossTextField FindTextField(string name)
        {
            int id = Resources.GetIdentifier(name, "id", BaseContext.PackageName);
            EditText editText = FindViewById<EditText>(id);
            return new TextFieldDroid(this, editText, name);
        }

        public CrossView FindView(string name)
        {
            int id = Resources.GetIdentifier(name, "id", BaseContext.PackageName);
            View view = FindViewById(id);
            return new ViewDroid(this, view, name);
        }

        /// <summary>
        /// url is passed to BitmapFactory.DecodeFile as a file path. The picture is scaled to 48 by
        /// 64 pixels and encoded as PNG, for which the quality argument has no effect; any failure
        /// returns null.
        /// </summary>
        public byte[] GetImageData(string url)
        {
            try
            {
                var bitmap = Bitmap.CreateScaledBitmap(BitmapFactory.DecodeFile(url), 48, 64, true);
                MemoryStream stream = new MemoryStream();
                bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                return stream.ToArray();
            }
            catch { return null; }
        }

        public void StartTaskOnMainThred(Action action) => RunOnUiThread(action);

        public void OpenURL(string url)
        {
            Android.Net.Uri webpage = Android.Net.Uri.Parse(url);
            Intent intent = new Intent(Intent.ActionView, webpage);
            StartActivity(intent);
        }

        public bool IsActive() => isActive;

        public byte[] LoadData(string url) => null;

        public void ToBack() => OnBackPressed();

        /// <summary>
        /// Returns null when the helper finds no drawable for the name, so callers must check the
        /// result.
        /// </summary>
        public CrossImage LoadImage(string name)
        {
            Drawable dr = Droid.Helpers.ImgConverter.GetDrawable(name);
            if (dr != null) return new CrossImageDroid(dr);
            else return null;
        }

        public void PurchaseItem(int productId)
        {
            Droid.Helpers.BillingHelper.MakePurchase(controller, productId);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Passes every activity result to the in-app billing plugin, which needs it to finish
            // purchase flows started from this activity.
            Plugin.InAppBilling.InAppBillingImplementation.HandleActivityResult(requestCode, resultCode, data);
        }

        public void ShowAlert(string Header, string MsgText, Action<string> resultAct, bool isNumber = false)
        {
            // Dialogs must be created on the UI thread, and callers may be running on a background
            // task.
            RunOnUiThread(() =>
            {
                Droid.Helpers.AlertHelper.ShowAlertQuestion(this, Header, MsgText, resultAct, isNumber);
            });
        }

        /// <summary>
        /// Returns the language code of the device's default locale, for example "en".
        /// </summary>
        public string GetLanguage() => Java.Util.Locale.Default.Language;

        long GetMemoriSize()
        {

            ActivityManager am = GetSystemService(Context.ActivityService) as ActivityManager;
            ActivityManager.MemoryInfo outInfo = new ActivityManager.MemoryInfo();
            am.GetMemoryInfo(outInfo);

            return outInfo.TotalMem;
        }

        public bool IsLowMemory()
        {
            // TotalMem is total RAM in bytes; at most 4000000000 counts as low memory. The result
            // is also stored in the static LowMemory for code that reads it without calling this
            // method.
            LowMemory = GetMemoriSize() <= 4000000000L;
            return LowMemory;
        }
    }
}
