/*
 * Connects to a paired Bluetooth device over a serial socket and turns each text line it sends
 * into a button-down or button-up call on the current screen controller. Start drops any earlier
 * socket, looks up the bonded device by address, and hands a new socket to a background thread.
 * That thread connects, reads lines until the stream ends or fails, and posts each decoded event
 * to the main looper, so controller methods run on the UI thread. The volatile socket field is
 * shared by Start, Stop and the reader thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Java.Util;
using RenvaLia.HardwareClasses;
using RenvaLia.ScreenControllers;

namespace RenvaLia.Droid.HardwareClasses
{
    /// <summary>
    /// AR-пистолет по Bluetooth (SPP). Строка на событие: "A1" - кнопка A нажата, "A0" - отпущена, так же B и C
    /// </summary>
    sealed class BluetoothGUNDroid : IBluetoothGUN
    {
        static readonly UUID SPP = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");
        // коды кнопок A, B, C
        static readonly int[] Codes = { 5555, 6666, 7777 };

        /// <summary>
        /// Each posted action reads this field when it runs, so a controller set by
        /// SetScreenController in the meantime still gets the event, and null drops it.
        /// </summary>
        volatile ScreenController controller;
        /// <summary>
        /// Written by Start and Stop and cleared by the reader thread, so IsConnected may be called
        /// from any thread.
        /// </summary>
        volatile BluetoothSocket socket;
        /// <summary>
        /// Starts as the pin given to the constructor and becomes the address passed to Start, even
        /// when no bonded device matches it.
        /// </summary>
        string deviceId;
        Handler handler = new Handler(Looper.MainLooper);

        /// <summary>
        /// Nothing connects here; Start must be called with a device address.
        /// </summary>
        public BluetoothGUNDroid(Context app, ScreenController sc, string arPin)
        {
            controller = sc;
            deviceId = arPin;
        }

        public void SetScreenController(ScreenController controller) => this.controller = controller;

        public bool IsConnected() => socket != null && socket.IsConnected;

        public string GetDeviceID() => deviceId;

        public void Start(string devUid)
        {
            // Calling Stop first means this object holds at most one socket at a time.
            Stop();
            deviceId = devUid;
            var device = BluetoothAdapter.DefaultAdapter?.BondedDevices
                .FirstOrDefault(d => d.Address.Equals(devUid, StringComparison.OrdinalIgnoreCase));
            // With no adapter, or no bonded device with this address (case ignored), nothing is
            // started and IsConnected stays false.
            if (device == null) return;
            var s = socket = device.CreateRfcommSocketToServiceRecord(SPP);
            // The thread works on the local s, so a later Start or Stop that replaces the field
            // does not change which socket this thread closes.
            new Thread(() => Read(s)) { IsBackground = true }.Start();
        }

        void Read(BluetoothSocket s)
        {
            try
            {
                // Connect blocks, so it runs on this thread; a failure goes to the catch and the
                // socket is closed below.
                s.Connect();
                var reader = new StreamReader(s.InputStream);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.Trim();
                    // For example, "B0" gives index 1, so code 6666, as a release; a line of any
                    // other length or first letter is skipped.
                    int button = line.Length == 2 ? "ABC".IndexOf(line[0]) : -1;
                    if (button < 0) continue;
                    int code = Codes[button];
                    // Any second character other than '1' counts as a release.
                    bool down = line[1] == '1';
                    handler.Post(() =>
                    {
                        if (down) controller?.HardwareButtonDown(code);
                        else controller?.HardwareButtonUP(code);
                    });
                }
            }
            catch (Exception) { }
            // Reached after the end of the stream or any exception, including Stop closing the
            // socket during a read.
            s.Close();
            // Clears the field only if no newer Start has replaced it.
            if (socket == s) socket = null;
        }

        public void Stop()
        {
            // Closing the Bluetooth socket aborts a blocked read on the reader thread, which then
            // ends.
            socket?.Close();
            socket = null;
        }
    }
}
