// Stand-in's link between the host and Android's devices (camera, mic, GPS, sensors, Bluetooth gun, reports), for running the app here.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    public static class HostDevices
    {
        static readonly List<string> reports = new List<string>();

        public static string CameraFile { get; set; }
        public static string MicFile { get; set; }
        public static string PhotoFile { get; set; }

        public static void SetLocation(double lat, double lon) => Android.Locations.LocationManager.Default.Deliver(lat, lon);
        public static void SetSensor(string type, float[] values) => Android.Hardware.SensorManager.Default.Deliver(type, values);
        public static void DeclareGun(string address) => Android.Bluetooth.BluetoothAdapter.DefaultAdapter.Declare(address);
        public static void GunButton(string button, bool down) => Android.Bluetooth.BluetoothAdapter.DefaultAdapter.Button(button, down);

        public static void Report(string line) { lock (reports) reports.Add(line); }

        public static List<string> TakeReports()
        {
            lock (reports) { var r = new List<string>(reports); reports.Clear(); return r; }
        }

        internal static void Post(Action a) => new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(a);
    }
}
