// Stand-in for the Plugin.CurrentActivity plug-in (CrossCurrentActivity), for running the app here.
namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Android.App.Activity Activity { get; set; }
    }

    public static class CrossCurrentActivity
    {
        /// <summary>
        /// Holds only what is assigned here; after Init, the plug-in also sets it itself as
        /// activities change.
        /// </summary>
        class Impl : ICurrentActivity { public Android.App.Activity Activity { get; set; } }

        public static ICurrentActivity Current { get; } = new Impl();
    }
}
