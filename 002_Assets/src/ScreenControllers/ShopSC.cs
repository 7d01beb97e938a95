/*
 * Shows the shop's products and sends purchases for the current user. OnUpdate builds the product
 * list from the cached user and settings, draws it, and passes a price-list request to
 * CheckConnection. RecievePrice stores the prices and rebuilds the list, and RecieveUser rebuilds
 * it the same way after a new user arrives. ProductList holds the last built list, and BuyItem
 * looks up products in it by id.
 */
using System;
using System.Collections.Generic;
using RenvaLia.Bean;
using RenvaLia.Сonstants;
using RenvaLia.Shop;
using RenvaLia.CrossGUI;
using RenvaLia.SocketAPI;
using RenvaLia.SocketPaskages;
using RenvaLia.ScreenControllerListeners;
using RenvaLia.HardwareInterfaces;

namespace RenvaLia.ScreenControllers
{
    public sealed class ShopSC : ScreenController
    {

        private ShopListener ShopGUI;

        private List<Product> ProductList;

        public ShopSC() { }
        public ShopSC(AppController application, ShopListener listener) : base(application)
        {
            ShopGUI = listener;
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            // The GUI is fetched again on each update, replacing any listener given to the
            // constructor.
            ShopGUI = (ShopListener)App.NativeApp.GetGUIcontroller();
            ProductList = ShopHelper.GetList(App.ThisUser, App.UserSettings);
            ShopGUI.SetViewModel(ProductList, App.ThisUser);
            Action act = new Action(() =>
            {
                App.SocketManager.GetPriceList(this);
            }
            );
            // The price request is handed to CheckConnection as its action rather than sent here
            // directly.
            App.SocketManager.CheckConnection(this, act);
        }

        public override void RecieveGame(GamePack pack)
        {
            App.GameState = pack;
            App.Offline = false;
            // Stores the game and reports it but stays on the shop screen.
            App.ShowMessage(Strings.You_in_game);
        }

        public override void RecievePrice(PriceList pack)
        {
            // Stores the received prices through PriceList.set, then rebuilds and redraws the
            // product list.
            PriceList.set(pack);
            ProductList = ShopHelper.GetList(App.ThisUser, App.UserSettings);
            ShopGUI.SetViewModel(ProductList, App.ThisUser);
        }

        public override void RecieveUser(UserPack pack)
        {
            try
            {
                base.RecieveUser(pack);
                ProductList = ShopHelper.GetList(App.ThisUser, App.UserSettings);
                ShopGUI.SetViewModel(ProductList, App.ThisUser);
            }
            catch (Exception e)
            {
                App.NativeApp.LogErrors(GetType().Name,e.Message);
            }
        }

        public void BuyItem(int id)
        {
            Product product = GetProduct(id);
            // A purchase is blocked only when the price is strictly above the coins: price 50 with
            // 30 coins offers buying coins, while 50 with 50 goes ahead. An id missing from
            // ProductList skips this check, and the request is still sent.
            if (product != null && product.Price > App.UserSettings.Coins)
            {
                App.Sound.Play(SoundHandler.error, App.UserSettings.FxVolume);
                Action act = new Action(() =>
                {
                    ShopGUI.PurchaseItem(102);
                }
                );
                ((NativwApp)App.NativeApp).ShowMessage(Strings.Not_have_enough_coins, act, null, "coins_add");
                return;
            }
            App.SocketManager.MakePurchase(this, new PurchasePack(App.ThisUser.Login, id, ""));
            App.Sound.Play(SoundHandler.next_equip, App.UserSettings.FxVolume);
        }


        /// <summary>
        /// Returns a new list with the same elements in the same order, or an empty list for null.
        /// </summary>
        public static List<Product> Clone(List<Product> listToClone)
        {
            List<Product> cloned = new List<Product>();
            if (listToClone == null)
            {
                return cloned;
            }
            foreach (Product p in listToClone)
            {
                cloned.Add(p);
            }
            return cloned;
        }

        public override void ButtonDown(int ButonId)
        {
            switch (ButonId)
            {
                case ButtonID.TO_BACK:
                    ShopGUI.ToBack();
                    return;
            }
        }

        /// <summary>
        /// Linear search that returns the first product with the id, or null if none matches.
        /// </summary>
        private Product GetProduct(int id)
        {
            foreach (Product item in ProductList)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }
            return null;
        }

        public override void ConnectionState(bool state)
        {
            // Only a lost connection is reported; a restored one shows nothing.
            if (!state)
            {
                App.ShowMessage(Strings.No_connection_to_server);
            }
        }
    }
}
