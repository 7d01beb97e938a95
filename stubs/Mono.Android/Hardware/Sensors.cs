// Stand-in for Android's Android.Hardware sensors (SensorManager, Sensor, SensorEvent): values only from the host (HostDevices.SetSensor), for running the app here.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Hardware
{
    public enum SensorType { Gravity = 9, RotationVector = 11 }
    public enum SensorDelay { Game = 1 }
    public enum SensorStatus { }

    public class Sensor : Java.Lang.Object
    {
        public SensorType Type { get; internal set; }
    }

    public class SensorEvent : Java.Lang.Object
    {
        public Sensor Sensor { get; internal set; }
        public IList<float> Values { get; internal set; }
    }

    public interface ISensorEventListener
    {
        void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy);
        void OnSensorChanged(SensorEvent e);
    }

    public class SensorManager : Java.Lang.Object
    {
        internal static readonly SensorManager Default = new SensorManager();
        static readonly Dictionary<SensorType, Sensor> sensors = new Dictionary<SensorType, Sensor>();
        static readonly List<(ISensorEventListener l, Sensor s)> listeners = new List<(ISensorEventListener, Sensor)>();

        static SensorManager()
        {
            foreach (var t in new[] { SensorType.Gravity, SensorType.RotationVector }) sensors[t] = new Sensor { Type = t };
        }

        SensorManager() { }

        public Sensor GetDefaultSensor(SensorType type) => sensors.TryGetValue(type, out var s) ? s : null;

        /// <summary>
        /// The rate is ignored in this stub, where events come only when the host delivers values
        /// and OnAccuracyChanged is never called, unlike Android, which samples at about the
        /// requested rate.
        /// </summary>
        public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay rate)
        {
            lock (listeners) listeners.Add((listener, sensor));
            return true;
        }

        public void UnregisterListener(ISensorEventListener listener)
        {
            lock (listeners) listeners.RemoveAll(x => x.l == listener);
        }

        // type "gravity" or "rotation" (the rotation vector).
        internal void Deliver(string type, float[] values)
        {
            var s = type == "gravity" ? sensors[SensorType.Gravity] : type == "rotation" ? sensors[SensorType.RotationVector] : null;
            if (s == null) return;
            HostDevices.Post(() =>
            {
                List<(ISensorEventListener l, Sensor s)> ls;
                lock (listeners) ls = listeners.FindAll(x => x.s == s);
                foreach (var x in ls)
                    x.l.OnSensorChanged(new SensorEvent { Sensor = s, Values = (float[])values.Clone() });
            });
        }

        /// <summary>
        /// Always fills nine elements in this stub, unlike Android, which also fills a 4x4 matrix
        /// when r holds sixteen.
        /// </summary>
        public static void GetRotationMatrixFromVector(float[] r, float[] v)
        {
            float q1 = v[0], q2 = v[1], q3 = v[2], q0;
            if (v.Length >= 4) q0 = v[3];
            else { q0 = 1 - q1 * q1 - q2 * q2 - q3 * q3; q0 = q0 > 0 ? (float)Math.Sqrt(q0) : 0; }
            float sq1 = 2 * q1 * q1, sq2 = 2 * q2 * q2, sq3 = 2 * q3 * q3;
            float q1q2 = 2 * q1 * q2, q3q0 = 2 * q3 * q0, q1q3 = 2 * q1 * q3, q2q0 = 2 * q2 * q0, q2q3 = 2 * q2 * q3, q1q0 = 2 * q1 * q0;
            var m = new[] { 1 - sq2 - sq3, q1q2 - q3q0, q1q3 + q2q0, q1q2 + q3q0, 1 - sq1 - sq3, q2q3 - q1q0, q1q3 - q2q0, q2q3 + q1q0, 1 - sq1 - sq2 };
            Array.Copy(m, r, 9);
        }

        public static float[] GetOrientation(float[] r, float[] values)
        {
            values[0] = (float)Math.Atan2(r[1], r[4]);
            values[1] = (float)Math.Asin(-r[7]);
            values[2] = (float)Math.Atan2(-r[6], r[8]);
            return values;
        }
    }
}
