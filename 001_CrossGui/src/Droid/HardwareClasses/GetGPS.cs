/*
 * Listens for GPS fixes and forwards each position to the current game controller, keeping the
 * latest one in the static CurrPosition that all instances share. Updates are requested in the
 * constructor only when the GPS provider exists and is enabled. Stop removes the updates and
 * resets the position to (0, 0).
 */
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using RenvaLia.Bean;
using RenvaLia.PCLHelpers;
using RenvaLia.ScreenControllers;
using System;

namespace RenvaLia.Droid.HardwareClasses
{
    class GPSmanager : Java.Lang.Object, ILocationListener
    {
        public static LatLong CurrPosition = new LatLong(0, 0);

        LocationManager _locationManager;
        GameSC controller;

        public GPSmanager(GameSC controller)
        {
            this.controller = controller;

            _locationManager = (LocationManager)Application.Context.GetSystemService(Context.LocationService);

            // A minimum time of 0 and a minimum distance of 1 metre mean every fix after a move of
            // at least a metre is delivered.
            if (_locationManager.AllProviders.Contains(LocationManager.GpsProvider) &&
                _locationManager.IsProviderEnabled (LocationManager.GpsProvider)) {
                _locationManager.RequestLocationUpdates (LocationManager.GpsProvider, 0, 1f, this);
			}
        }

		public void Stop()
		{
			_locationManager.RemoveUpdates(this);
            _locationManager = null;
            CurrPosition = new LatLong(0, 0);
        }
		
		
        /// <summary>
        /// Pushes the stored position to the new controller at once instead of waiting for the next
        /// fix.
        /// </summary>
        public void SetController(GameSC controller)
        {
            this.controller = controller;
            if (controller != null) controller.OnPositionChanged(CurrPosition);
        }

        public void OnLocationChanged(Location location)
        {
            CurrPosition = new LatLong(location.Latitude, location.Longitude);
            if (controller != null)
                controller.OnPositionChanged(CurrPosition);
        }

        public void OnProviderDisabled(string provider)
		{
            // When GPS is switched off, the controller receives the last known position again.
            if (LocationManager.GpsProvider.Equals(provider))
            {
                if (controller != null) controller.OnPositionChanged(CurrPosition);
            }
		}

		public void OnProviderEnabled(string provider)
		{
		}
		

		public void OnStatusChanged(string provider, Availability status, Bundle extras)
		{
		}
	}
}
