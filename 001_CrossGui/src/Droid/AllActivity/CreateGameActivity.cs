/*
 * Lets the user set up a hosted game by wiring the screen's buttons and text fields to the
 * controller and redrawing the screen from the state the controller pushes back. Each button press
 * becomes a ButtonDown call with a ButtonID. The two text fields report every change to
 * CreateGameSC through a cast of the shared controller. SetViewModel is the return path: it takes
 * the current game, the local settings and the scene, and updates the views on the UI thread.
 * Because it rewrites the text fields, it also fires their change handlers, so the controller
 * receives its own values again.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using RenvaLia.Bean;
using RenvaLia.CrossGUI;
using RenvaLia.ScreenControllerListeners;
using RenvaLia.ScreenControllers;
using RenvaLia.SocketPaskages;
using RenvaLia.Сonstants;

namespace RenvaLia.Droid.AllActivity
{
    [Activity(Label = "CreateGameActivity",
              ScreenOrientation = ScreenOrientation.Landscape, LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    class CreateGameActivity : CrossAct, CreateGameListener, NativeGUI
    {
        EditText EditTextGameName, EditTextUserBarcode;
        TextView PlayersCount, Pincode, ScenaDisript;
        ImageButton buttonBack, buttonPlay;
        Button buttonStart, buttonStop, buttonScena;
        ImageView imScene;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            // The no-title request has to come before any content view is set, so it runs before
            // base.OnCreate.
            RequestWindowFeature(WindowFeatures.NoTitle);
            ContentViewId = Resource.Layout.CreateGame;
            base.OnCreate(savedInstanceState);

            buttonBack = FindViewById<ImageButton>(Resource.Id.imageGoBack);
            buttonPlay = FindViewById<ImageButton>(Resource.Id.imageButtonPlay);
            buttonStart = FindViewById<Button>(Resource.Id.buttonStart);
            buttonStop = FindViewById<Button>(Resource.Id.buttonStop);
            buttonScena = FindViewById<Button>(Resource.Id.buttonSceneType);
            imScene = FindViewById<ImageView>(Resource.Id.imScene);

            EditTextGameName = FindViewById<EditText>(Resource.Id.editTextGameName);
            EditTextUserBarcode = FindViewById<EditText>(Resource.Id.editTextUserBarcode);
            PlayersCount = FindViewById<TextView>(Resource.Id.textPlayerCount);
            Pincode = FindViewById<TextView>(Resource.Id.textPincode);
            ScenaDisript = FindViewById<TextView>(Resource.Id.textScenaDescript);
            //---------------------------------------------------------------------------
            buttonBack.Click += (object a, EventArgs b) =>
            {
                this.controller.ButtonDown(ButtonID.TO_BACK);
            };
            // SetViewModel enables Play only while a game exists and has at least one player.
            buttonPlay.Click += (object a, EventArgs b) => 
            {
                this.controller.ButtonDown(ButtonID.TO_PLAY);
            };
            buttonStart.Click += (object a, EventArgs b) => 
            {
                this.controller.ButtonDown(ButtonID.START_GAME);
            };
            buttonStop.Click += (object a, EventArgs b) => 
            {
                this.controller.ButtonDown(ButtonID.STOP_GAME);
            };
            buttonScena.Click += (object a, EventArgs b) =>
            {
                this.controller.ButtonDown(ButtonID.CHANGE_SCENE);
            };
            // Each keystroke sends the complete field text. SetViewModel's own assignments to this
            // field also end up here.
            EditTextGameName.TextChanged += (object sender, Android.Text.TextChangedEventArgs e) =>
                {
                    ((CreateGameSC)controller).GameNameChange(e.Text.ToString());
                };
            EditTextUserBarcode.TextChanged += (object sender, Android.Text.TextChangedEventArgs e) =>
                {
                    ((CreateGameSC)controller).UserBarodeChange(e.Text.ToString());
                };

            // Labels are taken from the Strings constants and upper-cased at runtime, not from
            // layout resources.
            SetTranslate();
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// ToUpper() with no arguments uses the current culture's casing rules for every label.
        /// </summary>
        public void SetTranslate()
        {
            buttonStart.Text = Strings.Create.ToUpper();
            buttonStop.Text = Strings.StopBtn.ToUpper();
            FindViewById<TextView>(Resource.Id.textTitle).Text = Strings.CreateGameBtn.ToUpper();
            FindViewById<TextView>(Resource.Id.textViewGameName).Text = Strings.GameName.ToUpper();
            FindViewById<TextView>(Resource.Id.textViewPincode).Text = Strings.PinCode.ToUpper();
            FindViewById<TextView>(Resource.Id.textViewBarcode).Text = Strings.Barcode.ToUpper();
            FindViewById<TextView>(Resource.Id.textViewPlayerCount).Text = Strings.PlayersCount.ToUpper();
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnStop()
        {
            GC.Collect();
            base.OnStop();
        }

        public void SetViewModel(GamePack game, LocalSettings settings, MatchScena scene)
        {
            // These fields stay null until OnCreate has looked them up, so a push that arrives
            // earlier is dropped instead of throwing.
            if (buttonBack == null || 
                buttonPlay == null || 
                buttonStop == null ||
                Pincode == null ||
                PlayersCount == null)
            { return; }
            // Every view write is posted to the UI thread, so this method may be called from a
            // background thread.
            RunOnUiThread(() =>
            {
                buttonScena.Text = scene.Name;
                ScenaDisript.Text = scene.Descript;
                imScene.SetImageDrawable(Helpers.ImgConverter.GetDrawable(scene.Image));
                // No game yet: Stop and Play are turned off, the PIN is blanked, the player count
                // shows a dash, and the name and barcode fields are filled from local settings.
                if(game == null)
                {
                    buttonStop.Enabled = false;
                    buttonPlay.Enabled = false;
                    Pincode.Text = String.Empty;
                    PlayersCount.Text = "-";
                    EditTextUserBarcode.Text = settings.MyBarCode.ToString();
                    EditTextGameName.Text = settings.DefaultGameName;
                }
                else
                {
                    buttonStop.Enabled = true;
                    buttonPlay.Enabled = true;
                    // This overrides the line above. With Players.Count 0, Play goes back to
                    // disabled; with 1 or more it stays on. Stop stays enabled either way.
                    if (game.Players.Count < 1) buttonPlay.Enabled = false;
                    else buttonPlay.Enabled = true;
                    EditTextGameName.Text = game.Name;
                    EditTextUserBarcode.Text = settings.MyBarCode.ToString();
                    Pincode.Text = game.PinCode;
                    PlayersCount.Text = game.Players.Count.ToString();
                }
            });
        }
    }
}
