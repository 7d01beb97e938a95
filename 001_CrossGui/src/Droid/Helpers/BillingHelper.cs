/*
 * Buys a product from the store through the in-app billing plugin and, when the store reports it
 * paid, sends its token with the login and product id to the server. A failed connection, an
 * unpaid or null purchase, or a thrown exception all end in the error message; an unknown product
 * id returns with no message.
 */
using System;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using RenvaLia.ScreenControllers;
using RenvaLia.Shop;
using RenvaLia.SocketPaskages;
using RenvaLia.Сonstants;

namespace RenvaLia.Droid.Helpers
{
    internal static class BillingHelper
    {
        // Покупка в Google Play; сервер узнаёт только об оплаченной покупке
        public static async void MakePurchase(ScreenController controller, int productId)
        {
            string sku = productId == ShopProducts.VIP ? Product.VIP : productId == ShopProducts.COINS_1000 ? Product.Coins1000 : null;
            if (sku == null) return;
            var billing = CrossInAppBilling.Current;
            try
            {
                if (await billing.ConnectAsync())
                {
                    string login = controller.GetApp.UserSettings.Login;
                    var purchase = await billing.PurchaseAsync(sku, ItemType.InAppPurchase, login);
                    if (purchase != null && purchase.State == PurchaseState.Purchased)
                    {
                        controller.GetApp.SocketManager.MakePurchase(controller, new PurchasePack(login, productId, purchase.PurchaseToken));
                        // This return skips the error message, but finally still disconnects
                        // first.
                        return;
                    }
                }
            }
            catch (Exception) { }
            finally { await billing.DisconnectAsync(); }
            controller.GetApp.ShowMessage(Strings.Error);
        }
    }
}
