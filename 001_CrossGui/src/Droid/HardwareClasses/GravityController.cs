/*
 * Reads the gravity and rotation-vector sensors. On every event from either sensor, it sends the
 * game controller a GravityPosition holding the latest values of both. Start must run before Stop,
 * because Stop unregisters through the sensor manager that Start obtains.
 */
using Android.App;
using Android.Content;
using Android.Hardware;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RenvaLia.Bean;
using RenvaLia.Droid.AllActivity;
using RenvaLia.PCLHelpers;
using RenvaLia.ScreenControllers;
using System;
using System.Linq;

namespace RenvaLia.Droid.HardwareClasses
{
    sealed class GravityController : Java.Lang.Object, ISensorEventListener
    {
        SensorManager sensorManager;
        Sensor sensorPosition;
        Sensor sensorGravity;

        int azimuthFrom = 0;
        int azimuthTo = 0;

        double myAzimuth;
        public float x_angle;
        public float y_angle;
        public float z_angle;
        long lastTimeStamp = 0;

        GameSC controller;
        GameActivity activity;
        
        public GravityController(GameActivity activity, GameSC controller)
        {
            this.activity = activity;
            this.controller = controller;
		}

        /// <summary>
        /// Maps the z gravity component from the range -10..10 to 1..0. Lying flat face up (about
        /// 9.81) gives about 0.01, and a z of 0 gives 0.5.
        /// </summary>
        public float getZ_angle()
        {
            return 1f - (z_angle + 10) / 20f;
        }

        public void Start()
        {
            Display display = activity.WindowManager.DefaultDisplay;
            int rotationIndex = (int)display.Rotation;

            sensorManager = (SensorManager)activity.GetSystemService(Context.SensorService);
            sensorPosition = sensorManager.GetDefaultSensor(SensorType.RotationVector);
            sensorGravity = sensorManager.GetDefaultSensor(SensorType.Gravity);
            // Each sensor is registered at game rate only if the device has it. A missing sensor
            // leaves its fields at zero, and those zeros are still sent.
            if (sensorPosition != null)
                sensorManager.RegisterListener(this, sensorPosition, SensorDelay.Game);
            if (sensorGravity != null)
                sensorManager.RegisterListener(this, sensorGravity, SensorDelay.Game);
        }

        public void SetController(GameSC controller)
        {
            this.controller = controller;
        }

        public void Stop()
        {
            sensorManager.UnregisterListener(this);
        }

        public void OnAccuracyChanged(Sensor sensor, [GeneratedEnum] SensorStatus accuracy)
        {

        }

        public void OnSensorChanged(SensorEvent e)
        {
            lastTimeStamp = Timer.GetCurrTime();

            GravityPosition grav;
            switch (e.Sensor.Type)
            {
                case SensorType.Gravity:
                    // Gravity values are the raw x, y and z components in m/s².
                    x_angle = e.Values[0];
                    y_angle = e.Values[1];
                    z_angle = e.Values[2];
                    break;

                case SensorType.RotationVector:
                    azimuthFrom = azimuthTo;
                    float[] orientation = new float[3];
                    float[] rMat = new float[9];
                    // Builds a rotation matrix from the vector. Element 0 of GetOrientation is the
                    // azimuth in radians, which is converted to degrees.
                    SensorManager.GetRotationMatrixFromVector(rMat, e.Values.ToArray());
                    // myAzimuth, the value sent to the controller, is offset by 90 degrees and not
                    // wrapped. azimuthTo holds the same angle wrapped to 0..359, and azimuthFrom
                    // holds the previous one. Example: -30 degrees gives myAzimuth 60 and
                    // azimuthTo 330.
                    myAzimuth = GeoHelper.rad2deg(SensorManager.GetOrientation(rMat, orientation)[0])+90;
                    azimuthTo = (int)(GeoHelper.rad2deg(SensorManager.GetOrientation(rMat, orientation)[0]) + 360) % 360;
                    break;
            }

            grav = new GravityPosition();

            grav.XY_angle = x_angle;
            grav.XZ_angle = y_angle;
            grav.ZY_angle = z_angle;

            grav.Azimuth = myAzimuth;

            // controller must be set, since every event calls it.
            controller.OnGravityChanged(grav);

        }
    }
}
