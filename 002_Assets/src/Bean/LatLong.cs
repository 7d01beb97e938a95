/*
 * Holds a mutable latitude and longitude pair, with an emptiness test on the exact 0,0 point and
 * an equality test that defers to GeoHelper.Distance.
 */
using RenvaLia.PCLHelpers;


namespace RenvaLia.Bean
{
    public class LatLong
    {
        private double latitude;
        private double longitude;

        public double Latitude
        {
            get
            {
                return latitude;
            }
        }

        public double Longitude
        {
            get
            {
                return longitude;
            }
        }

        public LatLong(double latitude, double longitude)
        {
            this.latitude = latitude;
            this.longitude = longitude;
        }

        /// <summary>
        /// Copies both coordinates in place, so every holder of this instance sees the new
        /// position; a null argument throws.
        /// </summary>
        public void Update(LatLong newPosit)
        {
            latitude = newPosit.Latitude;
            longitude = newPosit.Longitude;
        }

        /// <summary>
        /// True only when both values are exactly 0, so a point on the equator alone is not empty.
        /// </summary>
        public bool isEmty
        {
            get
            {
                if (latitude == 0 && longitude == 0) { return true; }
                return false;
            }
        }

        /// <summary>
        /// Equal when GeoHelper.Distance is below 1; this overloads rather than overrides
        /// object.Equals, so collections ignore it.
        /// </summary>
        public bool Equals(LatLong obj)
        {
            return GeoHelper.Distance(this, obj) < 1;
        }


    }
}
