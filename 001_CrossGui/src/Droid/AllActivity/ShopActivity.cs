/*
 * Shows the shop: the player's name, coins, points and rank badge above a product list whose buy
 * buttons reach ShopSC.BuyItem through ProductsAdapter. OnCreate finds the views, builds the
 * ShopSC controller with this activity as its listener, and then builds the adapter with an empty
 * list. The controller later calls SetViewModel, which fills the header and refills the list on
 * the UI thread. Buying coins is offered through a message whose yes action starts purchase item
 * 102.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using RenvaLia.Droid.Adapters;
using RenvaLia.Shop;
using RenvaLia.Сonstants;
using RenvaLia.CrossGUI;
using RenvaLia.Bean;
using RenvaLia.ScreenControllers;
using RenvaLia.SocketAPI;
using RenvaLia.SocketPaskages;
using RenvaLia.ScreenControllerListeners;
using Plugin.CurrentActivity;
using RenvaLia.Droid.CrossGUI;
using Android.Graphics.Drawables;
using RenvaLia.Droid.Helpers;
using System;

namespace RenvaLia.Droid.AllActivity
{
    [Activity(Label = "ShopActivity", ScreenOrientation = ScreenOrientation.Landscape, LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    class ShopActivity : CrossAct, ShopListener, NativeGUI
    {
        ProductsAdapter Adapter;
        ListView listViewProducts;
        ImageButton buttonBack;
        ImageButton buttonAddCoins;
        ImageButton ibRank;
        TextView tvName;
        TextView tvCoins;
        TextView tvPoints;

        public static bool ReturnToMainMenu = true;


        /// <summary>
        /// Passes item id 100 to the shop controller's BuyItem.
        /// </summary>
        public void BuyCoins()
        {
            ((ShopSC)controller).BuyItem(100);
        }

        public void GoToMainMenu()
        {
            // Leaves through the normal back handling.
            OnBackPressed();
        }

        public void SetViewModel(List<Product> list, UserPack user)
        {
            RunOnUiThread(delegate
            {
                tvName.Text = user.Name;
                tvCoins.Text = user.Money.ToString();
                tvPoints.Text = user.Points.ToString();
                ibRank.SetImageBitmap(ImgConverter.GetBitmapByName(RankImages.GetImageName(user.Rank)));

                // Replaces the whole product list and redraws it.
                Adapter.AddDataInList(list);
            });
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            RequestWindowFeature(WindowFeatures.NoTitle);
            ContentViewId = Resource.Layout.Shop;
            base.OnCreate(savedInstanceState);

            
            listViewProducts = FindViewById<ListView>(Resource.Id.listViewProducts);
            ibRank = FindViewById<ImageButton>(Resource.Id.ibRank);
            tvName = FindViewById<TextView>(Resource.Id.tvName);
            tvCoins = FindViewById<TextView>(Resource.Id.tvCoins);
            tvPoints = FindViewById<TextView>(Resource.Id.tvPoints);

            buttonBack = FindViewById<ImageButton>(Resource.Id.BtnBack);
            buttonBack.Click += delegate { controller.ButtonDown(ButtonID.TO_BACK); };
           
            buttonAddCoins = FindViewById<ImageButton>(Resource.Id.ibAddCoins);
            buttonAddCoins.Click += delegate 
            {
                Action actionYes = new Action(() =>
                {
                    PurchaseItem(102);
                });
                CrossApp.ShowMessage(Strings.Not_have_enough_coins, actionYes, null, "coins_add");
            };

            // Registers this activity with Plugin.CurrentActivity so plugins that need the
            // foreground activity can find it. This happens before the controller is created.
            CrossCurrentActivity.Current.Activity = this;

            controller = new ShopSC(AppDroid.controller, this);
                       

            // The adapter is built after the controller because it needs ShopSC to forward buy
            // taps. It stays empty until SetViewModel supplies products.
            Adapter = new ProductsAdapter(this, new List<Product>(), (ShopSC)controller);
            listViewProducts.SetAdapter(Adapter);
        }

        protected override void OnResume()
        {
            base.OnResume();
        }
    }
}
