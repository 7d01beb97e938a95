// Stand-in for Android's Android.Bluetooth: the only devices are the guns the host declares (HostDevices.DeclareGun), for running the app here.
// A gun sends one ASCII line per button event on its RFCOMM socket: "<button>1\n" pressed, "<button>0\n" released (button A, B or C).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Android.Bluetooth
{
    public class BluetoothAdapter : Java.Lang.Object
    {
        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();
        readonly List<BluetoothDevice> devices = new List<BluetoothDevice>();

        public ICollection<BluetoothDevice> BondedDevices
        {
            get { lock (devices) return devices.ToList(); }
        }

        internal void Declare(string address)
        {
            lock (devices) if (!devices.Any(d => d.Address == address.ToUpperInvariant())) devices.Add(new BluetoothDevice(address.ToUpperInvariant()));
        }

        internal void Button(string button, bool down)
        {
            var line = Encoding.ASCII.GetBytes(button + (down ? "1" : "0") + "\n");
            foreach (var d in BondedDevices) d.Send(line);
        }
    }

    public class BluetoothDevice : Java.Lang.Object
    {
        readonly List<BluetoothSocket> sockets = new List<BluetoothSocket>();

        internal BluetoothDevice(string address) { Address = address; }

        public string Address { get; }

        /// <summary>
        /// The uuid argument is ignored in this stub, and any socket connects to the declared gun,
        /// unlike Android, which uses the UUID to find the matching service on the remote device.
        /// </summary>
        public BluetoothSocket CreateRfcommSocketToServiceRecord(Java.Util.UUID uuid) => new BluetoothSocket(this);

        internal void Connect(BluetoothSocket s) { lock (sockets) sockets.Add(s); }

        internal void Disconnect(BluetoothSocket s) { lock (sockets) sockets.Remove(s); }

        internal void Send(byte[] line)
        {
            lock (sockets) foreach (var s in sockets) s.Pipe.Add(line);
        }
    }

    public class BluetoothSocket : Java.Lang.Object
    {
        readonly BluetoothDevice device;
        internal readonly GunStream Pipe = new GunStream();

        internal BluetoothSocket(BluetoothDevice device) { this.device = device; }

        public bool IsConnected { get; private set; }
        public Stream InputStream => Pipe;

        /// <summary>
        /// Always succeeds at once in this stub, unlike Android's connect, which blocks while
        /// connecting and throws an IOException when the connection fails.
        /// </summary>
        public void Connect()
        {
            device.Connect(this);
            IsConnected = true;
        }

        public void Close()
        {
            IsConnected = false;
            device.Disconnect(this);
            Pipe.Close();
        }
    }

    // The gun's side of the socket: Read blocks until a line comes; after Close it ends the stream.
    class GunStream : Stream
    {
        readonly Queue<byte> bytes = new Queue<byte>();
        bool closed;

        internal void Add(byte[] b)
        {
            lock (bytes) { foreach (var x in b) bytes.Enqueue(x); Monitor.PulseAll(bytes); }
        }

        public override void Close()
        {
            lock (bytes) { closed = true; Monitor.PulseAll(bytes); }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (bytes)
            {
                while (bytes.Count == 0 && !closed) Monitor.Wait(bytes);
                int n = 0;
                while (n < count && bytes.Count > 0) buffer[offset + n++] = bytes.Dequeue();
                return n;
            }
        }

        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => false;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
    }
}
