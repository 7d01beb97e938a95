// Stand-in for the Plugin.InAppBilling 2.x plug-in: billing always answers unpaid (a purchase only when a test's own call set one), for running the app here.
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling.Abstractions
{
    public enum ItemType { InAppPurchase, Subscription }
    public enum PurchaseState { Purchased, Canceled, Refunded, Purchasing, Failed, Restored, Deferred, FreeTrial, PaymentPending, Unknown }

    public class InAppBillingPurchase
    {
        public string Id { get; set; }
        public string ProductId { get; set; }
        public string PurchaseToken { get; set; }
        public PurchaseState State { get; set; }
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
        // Not the plug-in's: a test sets the purchase the next PurchaseAsync answers (once); otherwise null, as a cancelled purchase.
        public static InAppBillingPurchase TestPurchase;

        public static void HandleActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data) { }

        public Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase) => Task.FromResult(true);
        public Task DisconnectAsync() => Task.CompletedTask;

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload)
        {
            var p = TestPurchase;
            TestPurchase = null;
            return Task.FromResult(p);
        }
    }

    public static class CrossInAppBilling
    {
        public static IInAppBilling Current { get; } = new InAppBillingImplementation();
    }
}
