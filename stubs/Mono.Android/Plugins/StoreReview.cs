// Stand-in for the Plugin.StoreReview plug-in: opening the store page is reported as its URL, for running the app here.
namespace Plugin.StoreReview
{
    public interface IStoreReview
    {
        void OpenStoreReviewPage(string appId);
    }

    public static class CrossStoreReview
    {
        class Impl : IStoreReview
        {
            public void OpenStoreReviewPage(string appId) => Android.Runtime.HostDevices.Report("url market://details?id=" + appId);
        }

        public static IStoreReview Current { get; } = new Impl();
    }
}
