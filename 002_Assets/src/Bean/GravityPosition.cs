/*
 * Holds the device's angles in three planes plus an azimuth.
 */
namespace RenvaLia.Bean
{
    public class GravityPosition
    {

        public float XY_angle;
        public float XZ_angle;
        public float ZY_angle;
        public double Azimuth;
    }
}
