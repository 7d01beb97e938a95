/*
 * Shows the list of joinable games and passes the user's input to the screen controller, which it
 * reaches by casting the shared controller field to ConnectToGameSC. A tapped row reports only its
 * position, the search box reports its full text on every change, and the back arrow sends
 * TO_BACK. Data flows the other way through SetViewModel, which hands a new game list to the
 * adapter on the UI thread.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using RenvaLia.CrossGUI;
using RenvaLia.Droid.Adapters;
using RenvaLia.ScreenControllerListeners;
using RenvaLia.ScreenControllers;
using RenvaLia.SocketPaskages;
using Environment = Android.OS.Environment;
using Android.Content;

namespace RenvaLia.Droid.AllActivity
{
    /// <summary>
    /// SingleTask launch mode reuses an existing instance of this screen instead of stacking a new
    /// one, and the orientation is fixed to landscape.
    /// </summary>
    [Activity(Label = "ConnectToGameActivity",
              ScreenOrientation = ScreenOrientation.Landscape, LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    class ConnectToGameActivity : CrossAct, ConnectToGameListener, NativeGUI
    {
        TextView userName;
        EditText editTextSearch;
        Button buttonSearch, update;
        ImageButton buttonBack;
        ListView listViewGames;
        /// <summary>
        /// Starts with an empty list; SetViewModel fills it later.
        /// </summary>
        private GamesListAdapter GamesAdapter;
        

        protected override void OnCreate(Bundle savedInstanceState)
        {
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            // Window features must be requested before any content view is set, which is why these
            // calls come before base.OnCreate and the view lookups.
            RequestWindowFeature(WindowFeatures.NoTitle);
            ContentViewId = Resource.Layout.ConnectToGame;
            base.OnCreate(savedInstanceState);
            userName = FindViewById<TextView>(Resource.Id.textViewUserName);
            editTextSearch = FindViewById<EditText>(Resource.Id.editTextSearch);
            listViewGames = FindViewById<ListView>(Resource.Id.listViewGames);
            buttonBack = FindViewById<ImageButton>(Resource.Id.imageGoBack);
            GamesAdapter = new GamesListAdapter(this, new List<GameInfo>());
            //становить фокус на нужный виджет
            listViewGames.RequestFocus();

            listViewGames.Adapter = GamesAdapter;
            // The controller gets the row position, not the item, so it has to resolve the index
            // against its own game list.
            listViewGames.ItemClick += (object sender, Android.Widget.AdapterView.ItemClickEventArgs e) =>
            {
                ((ConnectToGameSC)controller).ClickAtGame(e.Position);
            };

            // This fires on every edit, so each keystroke sends the whole current text, including
            // an empty string when the box is cleared.
            editTextSearch.TextChanged += (object sender, Android.Text.TextChangedEventArgs e) =>
            {
                ((ConnectToGameSC)controller).SearchGame(e.Text.ToString());
            };

            buttonBack.Click += (object a, EventArgs b) =>
            {
                this.controller.ButtonDown(Сonstants.ButtonID.TO_BACK);
            };
            FindViewById<TextView>(Resource.Id.textTitle).Text = Сonstants.Strings.ConectToGameBtn.ToUpper();
        }

        protected override void OnStart()
        {
            base.OnStart();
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

        public void SetViewModel(List<GameInfo> list)
        {
            try
            {
                lock (list)
                {
                    // SetViewModel may be called from any thread, because the adapter update is
                    // posted to the UI thread. The empty catch drops any exception raised while
                    // posting.
                    RunOnUiThread(() =>
                    {
                        GamesAdapter.AddDataInList(list);
                    });
                }
            }
            catch { }
        }
    }
}
