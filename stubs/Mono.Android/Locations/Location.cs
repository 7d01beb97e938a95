// Stand-in for Android's Android.Locations (LocationManager, Location, ILocationListener): positions only from the host (HostDevices.SetLocation), for running the app here.
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;

namespace Android.Locations
{
    public enum Availability { }

    public class Location : Java.Lang.Object
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        internal static readonly LocationManager Default = new LocationManager();
        static readonly List<ILocationListener> listeners = new List<ILocationListener>();

        LocationManager() { }

        public IList<string> AllProviders => new List<string> { GpsProvider, "passive" };
        public bool IsProviderEnabled(string provider) => provider == GpsProvider || provider == "passive";

        /// <summary>
        /// Provider, minTime and minDistance are ignored here, unlike Android, which filters and
        /// throttles updates by them; every listener gets each position the host sends.
        /// </summary>
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            lock (listeners) listeners.Add(listener);
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (listeners) listeners.Remove(listener);
        }

        internal void Deliver(double lat, double lon) => HostDevices.Post(() =>
        {
            List<ILocationListener> ls;
            lock (listeners) ls = new List<ILocationListener>(listeners);
            foreach (var l in ls) l.OnLocationChanged(new Location { Latitude = lat, Longitude = lon });
        });
    }
}
