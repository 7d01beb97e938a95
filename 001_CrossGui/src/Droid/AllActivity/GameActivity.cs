/*
 * Runs the game screen as a full-screen landscape activity over a live camera preview. Touch,
 * click and hardware-key input is forwarded to the GameSC controller as ButtonID codes or key
 * codes. The GameListener and NativeGUI methods (SetViewModel, SetWeapons, ShowHit, ShowHitInMy
 * and the rest) refresh the HUD, and they move their view changes onto the UI thread. The camera
 * preview is rebuilt in every OnResume and closed in OnPause. The static GravityController and
 * GPSmanager outlive each instance: OnResume rebinds them to the current controller, and only
 * ClearMemory stops and clears them. SetViewModel sets the scanner flags that ScanScreen reads.
 */
using System;
using Android;
using Android.Annotation;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RenvaLia.Bean;
using RenvaLia.CrossGUI;
using RenvaLia.Droid.AllActivity;
using RenvaLia.Droid.CrossGUI;
using RenvaLia.Droid.Helpers;
using RenvaLia.Droid.HardwareClasses;
using RenvaLia.PCLHelpers;
using RenvaLia.ScreenControllers;
using RenvaLia.ScreenControllerListeners;
using RenvaLia.SocketPaskages;
using RenvaLia.WeaponAndTools;
using RenvaLia.Сonstants;
using Plugin.CurrentActivity;
using Xamarin.TensorFlow.Lite;

namespace RenvaLia.Droid.AllActivity
{
    /// <summary>
    /// SingleTask means the task keeps at most one instance of this activity, and relaunching it
    /// brings that instance forward.
    /// </summary>
    [Activity(Label = "GameActivity",
         ScreenOrientation = ScreenOrientation.Landscape,
         LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    internal sealed class GameActivity : CrossAct, GameListener, NativeGUI
    {
        /// <summary>
        /// These drawables are loaded once in OnCreate; myBlow is the overlay that ShowHitInMy puts
        /// on llEfects when the player is hit.
        /// </summary>
        Android.Graphics.Drawables.Drawable myBlow = null;
        Android.Graphics.Drawables.Drawable aimBlack = null;
        Android.Graphics.Drawables.Drawable aimRed = null;
        Android.Graphics.Drawables.Drawable dangerArrowRed = null;
        Android.Graphics.Drawables.Drawable dangerArrowYelow = null;
        Android.Graphics.Drawables.Drawable ctoIcon = null;
        Android.Graphics.Drawables.Drawable terrorIcon = null;

        /// <summary>
        /// The base controller cast to GameSC; OnResume hands it to the gravity and GPS helpers.
        /// </summary>
        private GameSC contr;
        /// <summary>
        /// Not null only between useCamera in OnResume and stopCamera in OnPause; ScanScreen and
        /// the particle branch of ShowHit dereference it, so they must run only while the activity
        /// is resumed.
        /// </summary>
        private CaptureCameraPreview myCamera;

        private LatLong CurrPosition;
        /// <summary>
        /// Static, so one instance of each survives activity recreation until ClearMemory sets them
        /// back to null.
        /// </summary>
        private static GravityController Gravity;
        /// <summary>
        /// ScanScreen reads these flags and SetScanerType rewrites both on every SetViewModel;
        /// until then only barcode scanning is enabled.
        /// </summary>
        private static GPSmanager GPS; private bool ScanBarcodes = true; private bool ScanTF = false;

        /// <summary>
        /// Holds the last weapon reference shown, so SetWeapons reloads the name and icon only when
        /// CurrWeapon becomes a different object.
        /// </summary>
        private Weapon lastWeapon;
        private String lastAlarmImg;

        /// <summary>
        /// Works the same way for equipment: the button image is reloaded only when CurrEquip
        /// changes reference.
        /// </summary>
        private Equipment lastEqip;

        private FrameLayout camView;

        /// <summary>
        /// Holds the last Base64 avatars shown, so an unchanged avatar string is not decoded into a
        /// drawable again.
        /// </summary>
        private String myAvatar = null;
        private String enemyAvatar = null;
        /// <summary>
        /// Created only when ShowWeapon is true, and set to null again by OnLowMemory.
        /// </summary>
        private ParticleEffectDroid particle;

        TextView pbEnemyLife;
        ImageButton buttonBack;
        ImageButton buttonLocator;
        ImageButton buttonPrevTool;
        ImageButton buttonUseEquip;
        ImageButton buttonNextEquip;
        ImageButton buttonRadio;
        ImageButton buttonGPS;
        ImageButton buttonAlarm;
        ImageButton buttonReturnWeapon;
        ImageButton buttonChangeWeapon;
        ImageButton buttonChangeZoom;
        ImageButton buttonReloadAmmo;
        ImageButton ibEnemy;
        ImageButton ibFrends;
        ImageButton ibInternet;
        ImageView ivBloow;
        ImageView ivShot;
        ImageView ivUseEquip;
        ImageView ivDangerArrow;
        ImageView ivDetector;
        TextView tvMyName;
        TextView tvEnemyName;
        TextView tvEnemyCount;
        TextView tvFriendCount;
        TextView tvMyLife;
        TextView tvWeaponName;
        TextView tvAmmoCount;
        TextView tvLog;
        TextView tvToolsCount;
        TextView tvDangerDist;
        LinearLayout llEfects;
        /// <summary>
        /// Assigned only when ShowWeapon is false or after OnLowMemory, which are the cases in
        /// which ShowHit falls to its animation branch.
        /// </summary>
        private Android.Graphics.Drawables.AnimationDrawable animationBloow;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Android requires window features to be requested before the content view is set, so
            // this line and the flag lines must stay ahead of base.OnCreate.
            this.RequestWindowFeature(WindowFeatures.NoTitle);
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
            // ContentViewId is set before base.OnCreate is called, and every FindViewById lookup
            // below comes after that call.
            ContentViewId = Resource.Layout.game_layout;
            base.OnCreate(savedInstanceState);

            ivBloow = FindViewById<ImageView>(Resource.Id.ivHit);
            ivShot = FindViewById<ImageView>(Resource.Id.ivShot);
            ivUseEquip = FindViewById<ImageView>(Resource.Id.ivUseEquipB);
            llEfects = FindViewById<LinearLayout>(Resource.Id.llEfects);

            ibInternet = FindViewById<ImageButton>(Resource.Id.ibInternet);
            buttonGPS = FindViewById<ImageButton>(Resource.Id.buttonGPS);
            
            buttonNextEquip = FindViewById<ImageButton>(Resource.Id.buttonNextEquip);
            buttonRadio = FindViewById<ImageButton>(Resource.Id.buttonRadio);
            buttonChangeWeapon = FindViewById<ImageButton>(Resource.Id.buttonChangeWeapon);
            buttonReloadAmmo = FindViewById<ImageButton>(Resource.Id.buttonReloadAmmo);
            buttonChangeZoom = FindViewById<ImageButton>(Resource.Id.buttonChangeZoom);
            buttonBack = FindViewById<ImageButton>(Resource.Id.buttonBack);
            ibEnemy = FindViewById<ImageButton>(Resource.Id.ibEnemy);
            ibFrends = FindViewById<ImageButton>(Resource.Id.ibFrends);

            tvEnemyName = FindViewById<TextView>(Resource.Id.tvName);
            tvMyName = FindViewById<TextView>(Resource.Id.tvPlayerName);
            tvEnemyCount = FindViewById<TextView>(Resource.Id.tvEnemyCount);
            tvFriendCount = FindViewById<TextView>(Resource.Id.tvFriendCount);
            tvMyLife = FindViewById<TextView>(Resource.Id.tvMyLife);
            tvWeaponName = FindViewById<TextView>(Resource.Id.tvWeaponName);
            tvAmmoCount = FindViewById<TextView>(Resource.Id.tvAmmoCount);
            tvLog = FindViewById<TextView>(Resource.Id.tvLog);
            tvToolsCount = FindViewById<TextView>(Resource.Id.tvNextEquipCount);
            // This is a TextView; SetViewModel fills it with the text from Strings.GetProgressText
            // instead of a progress bar.
            pbEnemyLife = FindViewById<TextView>(Resource.Id.pbOtherLife);

            ivDetector = FindViewById<ImageView>(Resource.Id.ivDetector);

            contr = (GameSC)this.controller;

            // Chooses the hit effect once: with ShowWeapon off, ivBloow gets the frame animation;
            // with it on, a particle effect is drawn on ivDetector.
            if (!this.controller.GetApp.UserSettings.ShowWeapon)
            {
                ivBloow.SetBackgroundResource(Resource.Drawable.animation_blow);
                animationBloow = (Android.Graphics.Drawables.AnimationDrawable)ivBloow.Background;
            }
            else 
                    particle = new ParticleEffectDroid(this, ivDetector);
            // Radio, shot and equipment use Touch handlers so the controller gets separate press
            // and release codes; every other control sends one code per click.
            buttonRadio.Touch += ButtonRadio_Touch;
            buttonBack.Click += (a, b) => { controller.ButtonDown(ButtonID.TO_BACK); };
            ivShot.Touch += IvShot_Touch;
            ivUseEquip.Touch += IvUseEquip_Touch;
            buttonChangeWeapon.Click += (a, b) => { controller.ButtonDown(ButtonID.NEXT_WEAPON); };
            // Tapping the weapon name steps back to the previous weapon, while the weapon button
            // steps forward.
            tvWeaponName.Click += (a, b) => { controller.ButtonDown(ButtonID.PREV_WEAPON); };
            buttonReloadAmmo.Click += (a, b) => { controller.ButtonDown(ButtonID.RELOAD); };
            buttonChangeZoom.Click += (a, b) => { controller.ButtonDown(ButtonID.ZOOM); };
            buttonNextEquip.Click += (a, b) => { controller.ButtonDown(ButtonID.NEXT_EQUIP); };
            buttonGPS.Click += (a, b) => { controller.ButtonDown(ButtonID.MAP_OPEN); };
            // The final overlay depends on ShowWeapon, read here through AppDroid.controller:
            // prorez when it is on, the bloody border when it is off.
            myBlow = Resources.GetDrawable(Resource.Drawable.prorez);
            if (AppDroid.controller.UserSettings.ShowWeapon)
                myBlow = Resources.GetDrawable(Resource.Drawable.prorez);
            else
                myBlow = Resources.GetDrawable(Resource.Drawable.bloody_border_1280);

            aimBlack = Resources.GetDrawable(Resource.Drawable.aim_4);
            aimRed = Resources.GetDrawable(Resource.Drawable.aim_4_red);
            dangerArrowRed = Resources.GetDrawable(Resource.Drawable.arrowR);
            dangerArrowYelow = Resources.GetDrawable(Resource.Drawable.arrowY);
            ctoIcon = Resources.GetDrawable(Resource.Drawable.cto);
            terrorIcon = Resources.GetDrawable(Resource.Drawable.terrorist);

            this.contr = (GameSC)this.controller;
            // The returned bool is not used here; a permission answer that arrives later goes
            // through OnRequestPermissionsResult.
            CheckPermission();
        }

       
        /// <summary>
        /// Down sends USE_EQUIP_DOWN and Up sends USE_EQUIP_UP; any other action, such as Move or
        /// Cancel, sends nothing.
        /// </summary>
        private void IvUseEquip_Touch(object sender, View.TouchEventArgs e)
        {
            switch (e.Event.Action)
            {
                case MotionEventActions.Down:
                    controller.ButtonDown(ButtonID.USE_EQUIP_DOWN);
                    break;
                case MotionEventActions.Up:
                    controller.ButtonDown(ButtonID.USE_EQUIP_UP);
                    break;
            }
        }

        private void ButtonRadio_Touch(object sender, View.TouchEventArgs e)
        {
            switch (e.Event.Action)
            {
                case MotionEventActions.Down:
                    controller.ButtonDown(ButtonID.RADIO_SET_DOWD);
                    break;
                case MotionEventActions.Up:
                    controller.ButtonDown(ButtonID.RADIO_SET_UP);
                    break;
            }
        }

        /// <summary>
        /// Move is ignored on purpose, so dragging a finger across the shot area never adds events
        /// between SHOT_DOWN and SHOT_UP.
        /// </summary>
        private void IvShot_Touch(object sender, View.TouchEventArgs e)
        {
            switch (e.Event.Action)
            {
                case MotionEventActions.Down:
                    controller.ButtonDown(ButtonID.SHOT_DOWN);
                    break;

                case MotionEventActions.Move:
                    break;

                case MotionEventActions.Up:
                    controller.ButtonDown(ButtonID.SHOT_UP);
                    break;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// A fresh camera preview is added on each resume, and particle, if present, is sized here.
        /// The static sensor helpers are then created once or pointed at the current controller;
        /// GPSmanager is only rebound, not started, here.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            useCamera();
            if (Gravity == null)
                Gravity = new GravityController(this, contr);
            else
                Gravity.SetController(contr);
            Gravity.Start();


            if (GPS == null)
                GPS = new GPSmanager(contr);
            else
                GPS.SetController(contr);
        }

        /// <summary>
        /// Closing the camera and removing its view here lets the next OnResume add a new preview
        /// without stacking views in the frame.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            stopCamera();
        }

        protected override void OnStop()
        {
            base.OnStop();
        }


        /// <summary>
        /// Closes a camera that is still open. Any exception, including one from base.OnDestroy, is
        /// swallowed.
        /// </summary>
        protected override void OnDestroy()
        {
            try
            {
                if (this.myCamera != null)
                {
                    this.myCamera.closeCamera();
                    myCamera = null;
                }
                base.OnDestroy();
            }
            catch (Exception) { }

        }



        public void GoToGame()
        {
        }

        public void GoToMainMenu()
        {
            StartActivity(null, typeof(MainMenuActivity));
        }

        public void GoToStartGame()
        {
            StartActivity(null, typeof(StartGameActivity));
        }

        /// <summary>
        /// Static teardown: stops the shared camera preview, then stops and clears GPS and Gravity
        /// so the next OnResume builds new ones, then asks the runtime to collect.
        /// </summary>
        public static void ClearMemory()
        {
            CaptureCameraPreview.Stop();
            if (GPS != null)
            {
                GPS.Stop();
                GPS = null;
            }
            if (Gravity != null)
            {
                Gravity.Stop();
                Gravity = null;
            }
            System.GC.Collect();
        }

        /// <summary>
        /// Returns without calling onScan when the camera already holds a LastShot. Otherwise the
        /// barcode scanner runs if ScanBarcodes is set, and the TensorFlow scanner runs only when
        /// the result still has Barcode 0 and ScanTF is set. For example, with both flags on and a
        /// frame with no barcode, the second scanner decides the result. With both flags off, the
        /// default ShotResult built here is passed on.
        /// </summary>
        public void ScanScreen(int accuracy, ShotResult.OnScanResult onScan)
        {
            ShotResult barcode = myCamera.LastShot;
            if (barcode != null)
                return;
            barcode = new ShotResult(0, 0, 1,null,null);
            if (ScanBarcodes)
                barcode = ScreenScanner.StaticScan(myCamera.frame,  CaptureCameraPreview.mCurrentSize.Width, CaptureCameraPreview.mCurrentSize.Height, accuracy);
            if (barcode.Barcode == 0 & ScanTF)
                barcode = ScreenScannerTF.StaticScan(myCamera.frame,  CaptureCameraPreview.mCurrentSize.Width, CaptureCameraPreview.mCurrentSize.Height, accuracy,null);
            onScan.Invoke(barcode);
        }

        /// <summary>
        /// The lock covers only the scheduling of the UI lambda and the SetScanerType call on the
        /// calling thread. When the caller is not on the UI thread, the lambda runs later and
        /// outside the lock. Exceptions thrown on the calling thread are swallowed.
        /// </summary>
        public void SetViewModel(GamePack game, PlayerPack myPlayer, PlayerPack currEnemy, bool isOffline)
        {
            try {
                lock (game)
                {
                    RunOnUiThread(() =>
                    {
                        ScreenScanner.SetPlayersList(game.Players);
                        ScreenScannerTF.SetPlayersList(game.Players);
                        if (currEnemy != null)
                        {
                            string name;
                            // Names are cut to 10 characters, so a 13-character name shows only
                            // its first 10.
                            if (currEnemy.Name.Length > 10)
                                name = currEnemy.Name.Substring(0, 10);
                            else
                                name = currEnemy.Name;
                            tvEnemyName.Text = name;
                            pbEnemyLife.Text = Strings.GetProgressText(currEnemy.LifeLevel);
                            tvEnemyCount.Text = game.GetTeamAlivePlayers(currEnemy.isCTOteam).Count.ToString();
                            // The avatar is decoded only when the Base64 text differs from the
                            // cached one. A null avatar shows the team icon instead, and an
                            // unchanged one leaves the button as it is.
                            if (currEnemy.AvatarB64 != null && !currEnemy.AvatarB64.Equals(enemyAvatar))
                            {
                                enemyAvatar = currEnemy.AvatarB64;
                                ibEnemy.SetImageDrawable(ImgConverter.GetDrawableB64(enemyAvatar));
                            }
                            else if (currEnemy.AvatarB64 == null)
                            {
                                ibEnemy.SetImageDrawable((currEnemy.isCTOteam ? ctoIcon : terrorIcon));
                            }
                        }
                        else
                        {
                            // With no current enemy, the enemy count and icon come from the team
                            // opposite to myPlayer, which is why isCTOteam is negated.
                            tvEnemyName.Text = "-----";
                            pbEnemyLife.Text = "";
                            tvEnemyCount.Text = game.GetTeamAlivePlayers(!myPlayer.isCTOteam).Count.ToString();
                            ibEnemy.SetImageDrawable((!myPlayer.isCTOteam ? ctoIcon : terrorIcon));
                        }

                        tvFriendCount.Text = game.GetTeamAlivePlayers(myPlayer.isCTOteam).Count.ToString();
                        tvMyName.Text = myPlayer.Name;
                        tvMyLife.Text = Strings.GetProgressText(myPlayer.LifeLevel);
                        if (myPlayer.AvatarB64 != null && !myPlayer.AvatarB64.Equals(myAvatar))
                        {
                            myAvatar = myPlayer.AvatarB64;
                            ibFrends.SetImageDrawable(ImgConverter.GetDrawableB64(myAvatar));
                        }
                        else if (myPlayer.AvatarB64 == null)
                        {
                            ibFrends.SetImageDrawable((myPlayer.isCTOteam ? ctoIcon : terrorIcon));
                        }
                    }
                    );

                    SetScanerType(game, myPlayer);
                }
            } catch  {

            }
        }

        /// <summary>
        /// Looks at every player except the local one, matched by Login. A BarCode above 99 enables
        /// the TensorFlow scanner and a BarCode of 99 or less enables barcode scanning. For
        /// example, opponents with codes 5 and 150 turn on both. With no other players, both flags
        /// stay false. Prepare runs on each call that leaves ScanTF set.
        /// </summary>
        private void SetScanerType( GamePack game, PlayerPack myPlayer)
        {
            ScanBarcodes = false;
            ScanTF = false;
            foreach (PlayerPack player in game.Players)
            {
                if (player.Login.Equals(myPlayer.Login))
                    continue;
                if (player.BarCode > 99)
                    ScanTF = true;
                if (player.BarCode <= 99)
                    ScanBarcodes = true;
            }
            if (ScanTF)
                ScreenScannerTF.Prepare(this);
        }

        /// <summary>
        /// The lock on buttonChangeWeapon covers only the scheduling. Icons are reloaded only when
        /// a reference changes, but the counts are reposted on every call. Any exception inside,
        /// such as from a null CurrEquip, is swallowed.
        /// </summary>
        public void SetWeapons(WeaponAndToolsControll weapons)
        {
            lock (buttonChangeWeapon)
            {
                RunOnUiThread(() =>
                {
                    try
                    {
                        
                        if (lastWeapon != weapons.CurrWeapon)
                        {
                            lastWeapon = weapons.CurrWeapon;
                            tvWeaponName.Text = weapons.CurrWeapon.Name;
                            buttonChangeWeapon.SetImageDrawable(ImgConverter.GetDrawable(weapons.CurrWeapon.IconName));
                        }
                        if (lastEqip != weapons.CurrEquip)
                        {
                            lastEqip = weapons.CurrEquip;
                            buttonNextEquip.SetImageDrawable(ImgConverter.GetDrawable(weapons.CurrEquip.BtnImageName));
                        }

                        tvToolsCount.Post(new Action(() =>
                        {
                            tvToolsCount.Text = weapons.CurrEquip.Count.ToString();
                            tvToolsCount.RefreshDrawableState();
                        }
                        ));

                        tvAmmoCount.Post(new Action(() =>
                        {
                            int bulletsLeft = weapons.CurrWeapon.BulletLeft;
                            int current = weapons.CurrWeapon.BulletLeftinMagazine;
                            // Shows the total bullets left, then the bullets in the magazine:
                            // BulletLeft 90 and BulletLeftinMagazine 30 show "90/30".
                            tvAmmoCount.Text = bulletsLeft.ToString()+"/"+current.ToString();
                            tvAmmoCount.Visibility = ViewStates.Visible;
                            tvAmmoCount.RefreshDrawableState();
                        }
                        ));
                    }
                    catch (System.Exception e)
                    {
                    }


                }
                 );
            }
        }


        /// <summary>
        /// Each call builds a new preview and adds it to the GameCamera frame. Particles are sized
        /// here only when the static preview width is already known (above 0); otherwise ShowHit
        /// sizes them on first use.
        /// </summary>
        public void useCamera()
        {
            camView = (FrameLayout)FindViewById(Resource.Id.GameCamera);
            myCamera = new CaptureCameraPreview(this, null);
            camView.AddView(myCamera);
            if (CaptureCameraPreview.WIDTH > 0 && particle != null)
                particle.SetSize(CaptureCameraPreview.WIDTH, CaptureCameraPreview.HEIGHT);
        }
        private void stopCamera()
        {
            myCamera.closeCamera();
            myCamera = null;
            FrameLayout camView = (FrameLayout)FindViewById(Resource.Id.GameCamera);
            camView.RemoveAllViews();
        }

        /// <summary>
        /// Does nothing when no camera is open, for example after OnPause.
        /// </summary>
        public void SetZoom(float zoom)
        {
            RunOnUiThread(() =>
            {
                if (myCamera != null)
                    myCamera.changeZoom(zoom);
            });
        }

        /// <summary>
        /// The particle branch runs only when ShowWeapon is on and particle exists; after
        /// OnLowMemory, the animation branch is used instead.
        /// </summary>
        public void ShowHit(int size)
        {
            if (this.contr.GetApp.UserSettings.ShowWeapon && particle != null)
            {
                // Clamps size to the range 40 to 100, so 25 becomes 40 and 130 becomes 100.
                if (size < 40)
                    size = 40;
                if (size > 100)
                    size = 100;
                if (particle.Widht == 0)
                    particle.SetSize(CaptureCameraPreview.WIDTH, CaptureCameraPreview.HEIGHT);
                // A hit that arrives while the effect is still running is dropped, not queued.
                if (particle.isStarted)
                    return;
                // Uses integer division for the triangle size: a size of 60 gives 15.
                particle.SetParticles(myCamera.GetCenterImagesTriagles(size / 4,2, 1f));
                particle.Start(8, 1f);
            }
            else
            {
                // Turns the hit size into a whole percentage of the preview width and divides by
                // 20. With WIDTH 1280 and size 128, that is 10 percent, a scale of 0.5, and an
                // ivBloow drawn at 1.5 times its size.
                int sizePercent = size * 100 / CaptureCameraPreview.WIDTH;
                var scale = sizePercent / 20f;
                lock (ivBloow)
                {
                    ivBloow.Post(new Action(() =>
                    {
                        ivBloow.ScaleX = 1 + scale;
                        ivBloow.ScaleY = 1 + scale;
                        ivBloow.RefreshDrawableState();
                        // Stopping before starting restarts the frame animation from its first
                        // frame, even when a previous hit is still playing.
                        animationBloow.Stop();
                        animationBloow.Start();
                    }
                    ));
                }
            }

        }

        /// <summary>
        /// An alpha of 0 or less clears the overlay background and returns early. Any other alpha
        /// shows myBlow at that opacity, so 0.5 shows a half-transparent border. The work is posted
        /// to llEfects from inside RunOnUiThread, so it runs on a later pass of the UI message
        /// loop.
        /// </summary>
        public void ShowHitInMy(float alpha)
        {
            lock (llEfects)
            {
                RunOnUiThread(() =>
                {
                    try
                    {
                        if (alpha <= 0)
                        {
                            llEfects.Post(new Action(() =>
                            {
                                llEfects.Background = null;
                                llEfects.Visibility = ViewStates.Visible;
                                llEfects.Invalidate();
                                ivShot.RefreshDrawableState();
                            }
                             ));
                            return;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        llEfects.Post(new Action(() =>
                        {
                            llEfects.Background = myBlow;
                            llEfects.Alpha = alpha;
                            llEfects.Visibility = ViewStates.Visible;
                        }
                        ));
                        

                    }
                    catch (System.Exception ee)
                    {
                    }
                });
            }
        }

        public void SetGameLog(string log)
        {
            RunOnUiThread(() =>
            {
                tvLog.Text = log;
            });
    }

        /// <summary>
        /// Sends both the key name, such as "VolumeUp", and its numeric code. Returning true for
        /// every key consumes it, so the system default actions such as back and volume do not run.
        /// </summary>
        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            controller.GamePadButtonEvent(keyCode.ToString());
            controller.HardwareButtonDown((int)keyCode);
            return true;
        }
        /// <summary>
        /// Release events send only the numeric code, and they are consumed too.
        /// </summary>
        public override bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            controller.HardwareButtonUP((int)keyCode);
            return true;
        }

        /// <summary>
        /// The base class handles the result first, and then CheckPermissions gets the same
        /// arguments and this activity.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            CheckPermissions.onRequestPermissionsResult(requestCode, permissions, grantResults,this);
        }

        public bool CheckPermission()
        {
            return CheckPermissions.CheckCamera(this);
        }

        /// <summary>
        /// The internet and GPS states each choose one of two icons, and the update runs on the UI
        /// thread.
        /// </summary>
        public void ShowConnectionState(bool internet, bool gps)
        {
            RunOnUiThread(() =>
            {
                if (internet)
                    ibInternet.SetImageResource(Resource.Drawable.cell_tower);
                else
                    ibInternet.SetImageResource(Resource.Drawable.unlink);
                if (gps)
                    buttonGPS.SetImageResource(Resource.Drawable.map_1);
                else
                    buttonGPS.SetImageResource(Resource.Drawable.map);
            }
            );
        }

        /// <summary>
        /// Collects in both the .NET and Java runtimes and sets the shared CrossAct.LowMemory flag.
        /// It then switches the hit effect permanently to the frame animation: setting particle to
        /// null sends later ShowHit calls to the animation branch.
        /// </summary>
        public override void OnLowMemory()
        {
            base.OnLowMemory();
            System.GC.Collect();
            Java.Lang.JavaSystem.Gc();
            ((NativwApp)contr.GetApp.NativeApp).ShowMessage("Low memory!");
            CrossAct.LowMemory = true;
            ivBloow.SetBackgroundResource(Resource.Drawable.animation_blow);
            animationBloow = (Android.Graphics.Drawables.AnimationDrawable)ivBloow.Background;
            if (particle != null)
                this.particle.Clear();
            particle = null;
        }

        /// <summary>
        /// Each call builds a new MapBuilderDroid bound to the test_scan image view; no builder is
        /// cached.
        /// </summary>
        public MapBuilder GetMapBuilder()
        {
            var im = (ImageView)FindViewById(Resource.Id.test_scan);
            return new MapBuilderDroid(this,im);
        }
    }
}
