/*
 * Shows and edits the player's local settings: name, default game name, barcode, server, pin,
 * weapon display, autofocus, effects volume, avatar and the key bound to each of five game
 * actions. The controller passes a LocalSettings object in through SetViewModel, which fills the
 * widgets. SaveSettings copies the widgets back into that same object and hands it to
 * ProfileSettingsSC; it runs on back, when going to the main menu and after every key binding.
 * Binding a key takes two steps: tapping an action's label arms buttonBeingSet, and the next key
 * press, hardware or Bluetooth, is stored for that action.
 */
using System;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Runtime;
using RenvaLia.Droid.HardwareClasses;
using RenvaLia.Сonstants;
using RenvaLia.CrossGUI;
using RenvaLia.Bean;
using RenvaLia.Droid.Helpers;
using Android.Views.InputMethods;
using RenvaLia.SocketAPI;
using Android.Support.V4.Content;
using Android;
using Android.Content.PM;
using Plugin.Media;
using RenvaLia.ScreenControllers;
using Plugin.CurrentActivity;
using Android.Content;
using RenvaLia.ScreenControllerListeners;

namespace RenvaLia.Droid.AllActivity
{
    [Activity(Label = "ProfileSettingsActivity", ScreenOrientation = ScreenOrientation.Landscape, LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    class ProfileSettingsActivity : CrossAct, ProfilteSettingsListener
    {

        ImageButton BtnBack;
        EditText EtName, EtGameName, EtBarcode, EtServer, EtPin;
        CheckBox CbShowWeapon, CbAutofocus, CbAutoWhite, CbShowHints;

        TextView TvShotBtn, TvReloadBtn, TvZoomBtn, TvChangeBtn, TvRediosetBtn, TvToolsBtn;
        SeekBar SbVolume;

        Button bServer;
        ImageButton bAvatar;

        /// <summary>
        /// Selects the action the next key press binds to: 0 none, 1 shot, 2 change weapon, 3 the
        /// reload label (stored as ShotModeButtonCode), 4 zoom, 5 radio set.
        /// </summary>
        int buttonBeingSet = 0;


        /// <summary>
        /// Assigned only in SetViewModel. SaveSettings, OnKeyDown and GetAvatar read it, so
        /// SetViewModel must have run before any of them.
        /// </summary>
        LocalSettings settings;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Window flags and the no-title feature are set before base.OnCreate, because Android
            // requires feature requests before content is set. The view lookups come after it,
            // once the ContentViewId layout is in place.
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            RequestWindowFeature(WindowFeatures.NoTitle);
            ContentViewId = Resource.Layout.ProfileSettings;
            base.OnCreate(savedInstanceState);
            BtnBack = FindViewById<ImageButton>(Resource.Id.BtnBack);

            EtServer = FindViewById<EditText>(Resource.Id.EtServer);
            EtName = FindViewById<EditText>(Resource.Id.EtName);
            EtGameName = FindViewById<EditText>(Resource.Id.EtGameName);
            EtBarcode = FindViewById<EditText>(Resource.Id.EtBarcode);
            EtPin = FindViewById<EditText>(Resource.Id.EtPin);
            CbShowWeapon = FindViewById<CheckBox>(Resource.Id.CbShowWeapon);
            CbAutofocus = FindViewById<CheckBox>(Resource.Id.CbAutofocus);
            CbShowWeapon.Click += delegate
            {
                // Turning weapon display on while LowMemory holds only shows a warning. The box
                // stays checked and is saved that way.
                if (CbShowWeapon.Checked && LowMemory)
                {
                    ((NativwApp)controller.GetApp.NativeApp).ShowMessage(Strings.WeaponAnimation);
                }
            };

            TvShotBtn = FindViewById<TextView>(Resource.Id.TvShotBtn);
            TvChangeBtn = FindViewById<TextView>(Resource.Id.TvChangeBtn);
            TvReloadBtn = FindViewById<TextView>(Resource.Id.TvReloadBtn);
            TvZoomBtn = FindViewById<TextView>(Resource.Id.TvZoomBtn);
            TvRediosetBtn = FindViewById<TextView>(Resource.Id.TvRediosetBtn);
            SbVolume = FindViewById<SeekBar>(Resource.Id.SbVolume);

            bServer = FindViewById<Button>(Resource.Id.bServer);
            bAvatar = FindViewById<ImageButton>(Resource.Id.bAvatar);


            BtnBack.Click += delegate { controller.ButtonDown(ButtonID.TO_BACK); };


            TvShotBtn.Click += delegate
            {
                // Runs first to close any binding still pending from an earlier tap. That action
                // gets Keycode.Unknown, the settings are saved and all labels are redrawn at once,
                // and only then does this label switch to the waiting text and arm its own
                // binding. With nothing pending, the call only reaches base.OnKeyDown.
                OnKeyDown(Keycode.Unknown, null);
                TvShotBtn.Text = Resources.GetText(Resource.String.WaitingForKeHit);
                buttonBeingSet = 1;
            };

            TvChangeBtn.Click += delegate
            {
                OnKeyDown(Keycode.Unknown, null);
                TvChangeBtn.Text = Resources.GetText(Resource.String.WaitingForKeHit);
                buttonBeingSet = 2;
            };

            TvReloadBtn.Click += delegate
            {
                OnKeyDown(Keycode.Unknown, null);
                TvReloadBtn.Text = Resources.GetText(Resource.String.WaitingForKeHit);
                buttonBeingSet = 3;
            };

            TvZoomBtn.Click += delegate
            {
                OnKeyDown(Keycode.Unknown, null);
                TvZoomBtn.Text = Resources.GetText(Resource.String.WaitingForKeHit);
                buttonBeingSet = 4;
            };

            TvRediosetBtn.Click += delegate
            {
                OnKeyDown(Keycode.Unknown, null);
                TvRediosetBtn.Text = Resources.GetText(Resource.String.WaitingForKeHit);
                buttonBeingSet = 5;
            };


            bServer.Click += delegate
            {
                // Moves to the next server location, shows its name on the button and copies that
                // location's address into EtServer, which is the value SaveSettings stores.
                bServer.Text = UrlConst.NextServerLocation();
                EtServer.Text = UrlConst.GetCurrServerIP();
            };

            bAvatar.Click += delegate
            {
                GetAvatar();
            };

            SbVolume.ProgressChanged += SbVolume_ProgressChanged;


            SetTranslate();

        }
        public override void OnBackPressed()
        {
            SaveSettings();
            base.OnBackPressed();
        }

        /// <summary>
        /// Plays a sample sound at the new level so the user can hear the volume while dragging.
        /// Progress is divided by 100, so 60 plays at 0.6.
        /// </summary>
        private void SbVolume_ProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            controller.GetApp.Sound.Play(HardwareInterfaces.SoundHandler.next_equip, SbVolume.Progress / 100.0f);
        }

        /// <summary>
        /// For non-VIP users it offers VIP (purchase item 100), plays an error sound and stops
        /// there. Otherwise, after the camera permission check, the user picks a photo. The photo
        /// is shrunk to 32 by 48 and stored as Base64 PNG under avatarimg, which SetViewModel reads
        /// back.
        /// </summary>
        public async void GetAvatar()
        {
            if (!controller.GetApp.UserSettings.VIP)
            {
                Action actionYes = new Action(() => {

                    PurchaseItem(100);

                });

                ((NativwApp)controller.GetApp.NativeApp).ShowMessage(Strings.Edit_avatar_only_for_VIP 
                    + " " + Strings.Do_you_want_VIP, actionYes, null, "vip");
                controller.GetApp.Sound.Play(HardwareInterfaces.SoundHandler.error, settings.FxVolume);
                return;
            }

            if (!Helpers.CheckPermissions.CheckCamera(this))
            {
                controller.GetApp.ShowMessage(Strings.You_need_permissions);
                return;
            }


            // The stored avatar is cleared before picking. A cancelled pick therefore leaves no
            // avatar, and the default soldier image is shown.
            CrossApp.SaveString("", "avatarimg");

            var file = await CrossMedia.Current.PickPhotoAsync(null);

            if(file==null || file.Path==null)
            {
                bAvatar.SetBackgroundDrawable(new Android.Graphics.Drawables.BitmapDrawable(ImgConverter.GetBitmapByName("n_cto_soldier")));
                return;
            }


            var full = Android.Graphics.BitmapFactory.DecodeFile(file.Path);
            var scaled = Android.Graphics.Bitmap.CreateScaledBitmap(full, 32, 48, true);
            // CreateScaledBitmap can return the source itself when no scaling is needed, so the
            // original is recycled only when it is a different bitmap.
            if (full != scaled) full.Recycle();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            scaled.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 20, ms);

            CrossApp.SaveString(System.Convert.ToBase64String(ms.ToArray()), "avatarimg");


            // The button shows the picked file loaded by its path, while the stored value is the
            // 32 by 48 copy.
            bAvatar.SetBackgroundDrawable(new Android.Graphics.Drawables.BitmapDrawable(ImgConverter.GetBitmapByURL(file.Path)));           
        }

        public void SetTranslate()
        {
            FindViewById<TextView>(Resource.Id.TvName).Text = Strings.Name.ToUpper();
            FindViewById<TextView>(Resource.Id.TvGameName).Text = Strings.GameName.ToUpper();
            FindViewById<TextView>(Resource.Id.TvBarcode).Text = Strings.Barcode.ToUpper();
            FindViewById<TextView>(Resource.Id.TvAutofocus).Text = Strings.AutoFocus.ToUpper();
            FindViewById<TextView>(Resource.Id.TvShowWeapon).Text = Strings.ShowWeapon.ToUpper();
            FindViewById<TextView>(Resource.Id.TvVolume).Text = Strings.Volume.ToUpper();


            FindViewById<TextView>(Resource.Id.TvShot).Text = Strings.ButtonShot.ToUpper();
            FindViewById<TextView>(Resource.Id.TvReload).Text = Strings.ButtonReload.ToUpper();
            FindViewById<TextView>(Resource.Id.TvZoom).Text = Strings.ButtonZoom.ToUpper();
            FindViewById<TextView>(Resource.Id.TextView18).Text = Strings.ChangeWeapon.ToUpper();
            FindViewById<TextView>(Resource.Id.TvRadio).Text = Strings.ButtonRadio.ToUpper();

            FindViewById<TextView>(Resource.Id.TvServer).Text = Strings.Server.ToUpper();


            FindViewById<TextView>(Resource.Id.TvSettings).Text = Strings.SettingsBtn.ToUpper();
        }

        public void GoToMainMenu()
        {
            SaveSettings();
            StartActivity(typeof(MainMenuActivity));
        }

        /// <summary>
        /// Keeps the settings reference for later saves and key bindings. Widget updates go through
        /// RunOnUiThread, which runs them at once when already on the UI thread, as happens when
        /// OnKeyDown calls this.
        /// </summary>
        public void SetViewModel(LocalSettings settings)
        {
            this.settings = settings;

            RunOnUiThread(delegate
            {
                string avatar = CrossApp.GetString("avatarimg");
                if (avatar != null && avatar.Length > 0)
                    bAvatar.SetBackgroundDrawable(ImgConverter.GetDrawableB64(avatar));
                else
                    bAvatar.SetBackgroundDrawable(new Android.Graphics.Drawables.BitmapDrawable(ImgConverter.GetBitmapByName("n_cto_soldier")));

                EtName.Text = settings.Name;
                EtGameName.Text = settings.DefaultGameName;
                EtBarcode.Text = settings.MyBarCode.ToString();
                EtServer.Text = settings.ServerURL;
                EtPin.Text = settings.ARPin;
                bServer.Text = UrlConst.GetLocationName(settings.ServerURL);



                CbShowWeapon.Checked = settings.ShowWeapon;
                CbAutofocus.Checked = settings.AutoFocus;
                // Volume is held as 0.0 to 1.0 and shown as a percentage. For example, 0.35
                // becomes progress 35, and because the cast truncates, 0.359 also gives 35.
                SbVolume.Progress = (int)(settings.FxVolume * 100.0f);

                TvShotBtn.Text = convertKeyToString(settings.ShotButtonCode);
                TvChangeBtn.Text = convertKeyToString(settings.ChangeWeaponsButtonCode);
                TvReloadBtn.Text = convertKeyToString(settings.ShotModeButtonCode);
                TvZoomBtn.Text = convertKeyToString(settings.ZoomButtonCode);
                TvRediosetBtn.Text = convertKeyToString(settings.RadioSetButtonCode);
            });


        }

        /// <summary>
        /// Copies every widget back into the shared settings object and passes it to
        /// ProfileSettingsSC.SaveSettings.
        /// </summary>
        void SaveSettings()
        {
            settings.Name = EtName.Text;
            settings.DefaultGameName = EtGameName.Text;
            settings.ServerURL = EtServer.Text;
            settings.ARPin = EtPin.Text;

            UrlConst.GetLocationName(settings.ServerURL);
            // A barcode that is not a valid int, including an empty field, keeps the previous
            // MyBarCode instead of failing the save.
            try
            {
                settings.MyBarCode = int.Parse(EtBarcode.Text);
            }
            catch (Exception)
            {
            }

            settings.ShowWeapon = CbShowWeapon.Checked;

            settings.AutoFocus = CbAutofocus.Checked;

            float fxVol = (float)SbVolume.Progress;
            fxVol /= 100;
            settings.FxVolume = fxVol;

            ((ProfileSettingsSC)controller).SaveSettings(settings);
        }

        /// <summary>
        /// Gives the Keycode member name for a stored key, such as VolumeUp. A value with no named
        /// member would come out as plain digits, so three such codes get the AR-GUN button labels
        /// instead.
        /// </summary>
        string convertKeyToString(int key)
        {
            Keycode keycode = (Keycode)key;
            string keyName = keycode.ToString();
            if (key == 5555) keyName = "AR-GUN button A";
            if (key == 6666) keyName = "AR-GUN button B";
            if (key == 7777) keyName = "AR-GUN button C";

            return keyName;
        }

        /// <summary>
        /// While a binding is armed, any key is stored for that action, including the
        /// Keycode.Unknown sent by label taps and codes from OnBluetothKeyDown. The binding is then
        /// disarmed, saved and redrawn, and returning true marks the key as handled. With nothing
        /// armed, the key goes to the base handler as usual.
        /// </summary>
        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            int key = (int)keyCode;

            switch (buttonBeingSet)
            {
                case 1:
                    settings.ShotButtonCode = key;
                    break;
                case 2:
                    settings.ChangeWeaponsButtonCode = key;
                    break;
                case 3:
                    settings.ShotModeButtonCode = key;
                    break;
                case 4:
                    settings.ZoomButtonCode = key;
                    break;
                case 5:
                    settings.RadioSetButtonCode = key;
                    break;
                default:
                    return base.OnKeyDown(keyCode, e);
            }
            buttonBeingSet = 0;
            SaveSettings();
            SetViewModel(settings);
            return true;
        }

        public void OnBluetothKeyDown(int key)
        {
            // Sends an int key code through the same binding path with no KeyEvent. The null event
            // reaches base.OnKeyDown only when no binding is armed.
            OnKeyDown((Keycode)key, null);
        }

        protected override void OnResume()
        {
            base.OnResume();
        }
    }
}
