/*
 * Frames and exchanges messages over a byte stream. The transport itself comes from the virtual
 * hooks Connect, Disconnect, raw Send, Receive and Available. Each outgoing frame is a 2-byte
 * command, then a 2-byte payload length, both byte-swapped by convertShort, then the payload. JSON
 * objects are serialized to UTF-8 and framed the same way. StartListening runs a background
 * polling loop that reads each header and hands the command and size to the SocketHandlerListener,
 * leaving the payload in the stream for Receive or GetPack. StopListening clears the running flag,
 * and the loop then ends and calls Disconnect through OnStoped.
 */
using RenvaLia.PCLHelpers;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace RenvaLia.SocketAPI
{
    public class SocketClient
    {
        protected int port;
        public String address;

        /// <summary>
        /// Set by StartListening or Connect(listener, ...); the listen loop reports each frame
        /// header and each caught exception to it.
        /// </summary>
        protected SocketHandlerListener listener;

        /// <summary>
        /// running keeps the background loop going; isBusy stops a new header read from starting
        /// while one frame is being passed to the listener.
        /// </summary>
        private bool running = false;
        private bool isBusy = false;

        private ISocketListener controller;

        /// <summary>
        /// Counts consecutive failed framed sends: each caught send exception adds 1, and a
        /// successful Send or a ReceiveShort resets it to 0.
        /// </summary>
        public int Errors { get; set; }

        public ISocketListener Controller
        {
            get
            {
                return controller;
            }

            set
            {
                controller = value;
            }
        }

        public SocketClient(int ServerPort, String ServerAddress)
        {
            port = ServerPort;
            address = ServerAddress;
            Errors = 0;
        }

        /// <summary>
        /// Polls on a thread-pool task every 25 ms. When bytes are waiting, it reads command and
        /// size, waits 100 ms once if fewer than size payload bytes have arrived, and calls
        /// OnDataRcieve. Any exception is reported through OnError, and polling goes on.
        /// </summary>
        public void StartListening(SocketHandlerListener listener)
        {
            this.listener = listener;
            running = true;
            Task.Run(() =>
            {
                while (running)
                {
                    try
                    {
                        if (Available() > 2&&!isBusy)
                        {
                            isBusy = true;
                            short comand = ReceiveShort();
                            short size = ReceiveShort();
                            if (Available() < size)
                                Task.Delay(100).Wait();
                            listener.OnDataRcieve(comand, size);
                            isBusy = false;
                        }
                    }
                    catch (Exception)
                    {
                        isBusy = false;
                        listener.OnError("ERROR SocketManager listner");
                    }
                    Task.Delay(25).Wait();
                }
                OnStoped();
            });
        }

        /// <summary>
        /// While the loop runs, clearing the flag lets it finish its current pass and disconnect
        /// from its own task; when it is not running, Disconnect is reached here directly.
        /// </summary>
        public void StopListening()
        {
            if (!running)
                OnStoped();
            running = false;
        }

        protected void OnStoped()
        {
            Disconnect();
        }

        /// <summary>
        /// A null newAddress keeps the current address; the parameterless Connect does the
        /// connecting.
        /// </summary>
        public virtual void Connect(SocketHandlerListener listener, String newAddress=null)
        {
            if (newAddress != null)
                address = newAddress;
            this.listener = listener;
            Connect();
        }

        /// <summary>
        /// Transport hooks: the framing and polling code in this class reaches the stream only
        /// through these virtual members.
        /// </summary>
        public virtual void Connect()
        {
        }

        public virtual void Disconnect()
        {
        }
        protected void Send(byte[] data, short comand)
        {
            try
            {
                // The payload length has to fit the signed 16-bit size field, so it can be at most
                // 32767 bytes.
                if (data.Length > short.MaxValue)
                    throw new ArgumentOutOfRangeException("data");
                // Example: a 5-byte payload under command 20 gives a 9-byte buffer holding 00 14,
                // then 00 05, then the payload (on a little-endian host).
                byte[] buffer = new byte[data.Length + 4];
                byte[] comand_b = convertShort(comand);
                byte[] size_b = convertShort((short)data.Length);
                Array.Copy(comand_b, 0, buffer, 0, 2);
                Array.Copy(size_b, 0, buffer, 2, 2);
                Array.Copy(data, 0, buffer, 4, data.Length);
                Send(buffer);
                Errors = 0;
            }
            catch (Exception e)
            {
                Errors += 1;
            }
        }

        protected virtual void Send(byte[] data)
        {
        }

        public virtual byte[] Receive(int Length)
        {
            return new byte[1];
        }

        public virtual int Available()
        {
            return 0;
        }

        /// <summary>
        /// Reverses BitConverter's byte order, which gives big-endian on a little-endian host: 300
        /// (0x012C) becomes {0x01, 0x2C}. ReceiveShort applies the same swap back.
        /// </summary>
        public byte[] convertShort(short s)
        {
            byte[] bytes = BitConverter.GetBytes(s);
            return new byte[2] { bytes[1], bytes[0] };
        }

        public short ReceiveShort()
        {
            byte[] a = Receive(2);
            Errors = 0;
            return BitConverter.ToInt16(new byte[2] { a[1], a[0] }, 0);
        }

        public void SendData(byte[] data, short comand)
        {
            Send(data, comand);
        }

        public void SendCommand(short comand)
        {
            Send(new byte[0], comand);
        }

        /// <summary>
        /// If serializing or encoding throws, the exception is swallowed, nothing is sent and
        /// Errors is left unchanged.
        /// </summary>
        public void SendGsonObject(object JSONobject, short comand)
        {
            try
            {
                String json = JsonConvert.SerializeObject(JSONobject);
                Send(System.Text.Encoding.UTF8.GetBytes(json), comand);
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// Reads exactly size bytes as UTF-8 JSON and deserializes them as T; the result comes back
        /// typed as object, so callers cast it.
        /// </summary>
        public object GetPack<T>(int size)
        {
            return JsonConvert.DeserializeObject<T>(GetString(size));
        }

        private String GetString(int size)
        {
            try
            {
                byte[] r = Receive(size);
                return System.Text.Encoding.UTF8.GetString(r, 0, r.Length);
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Polls every 10 ms and gives up after 100 retries, about one second; any exception also
        /// gives false.
        /// </summary>
        public Boolean WaitingForData(int size)
        {
            int Tmax = 100;
            try
            {
                int Ti = 0;
                while (Available() < size)
                {
                    Task.Delay(10).Wait();
                    if (Ti == Tmax)
                        return false;
                    Ti++;
                }
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads and throws away every byte that is available at this moment; errors are ignored.
        /// </summary>
        public void ResetData()
        {
            try
            {
                byte[] b = new byte[Available()];
                b = Receive(b.Length);
            }
            catch (Exception e)
            {
            }
        }
    }
}
