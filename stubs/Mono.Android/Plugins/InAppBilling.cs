// Stand-in for the Plugin.InAppBilling 2.x plug-in: billing always answers unpaid, for running the app here.
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling.Abstractions
{
    public enum ItemType { InAppPurchase }
    public enum PurchaseState { Purchased }

    public class InAppBillingPurchase
    {
        public string PurchaseToken { get; }
        public PurchaseState State { get; }
    }

    public interface IInAppBilling
    {
        Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase);
        Task DisconnectAsync();
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload);
    }
}

namespace Plugin.InAppBilling
{
    public class InAppBillingImplementation : IInAppBilling
    {
        public static void HandleActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data) { }

        /// <summary>
        /// Always reports success, where the plug-in can report false when the billing service
        /// can't be reached.
        /// </summary>
        public Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase) => Task.FromResult(true);
        public Task DisconnectAsync() => Task.CompletedTask;

        // Always unpaid: null, as a cancelled purchase.
        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload) => Task.FromResult<InAppBillingPurchase>(null);
    }

    public static class CrossInAppBilling
    {
        public static IInAppBilling Current { get; } = new InAppBillingImplementation();
    }
}
