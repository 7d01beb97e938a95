// Stand-in for the game's server (not part of this code): the listener on 127.0.0.1 and the frames of SocketClient
// (2-byte command, 2-byte length, both big-endian, then the UTF-8 JSON of a pack).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace GameServer
{
    public partial class Server
    {
        class Conn
        {
            public TcpClient Tcp;
            public string Login;
        }

        readonly TcpListener listener;
        readonly List<Conn> conns = new List<Conn>();
        readonly object gate = new object();
        Timer ticker;
        public Action<string> Log;

        public Server(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            listener.Start();
            ticker = new Timer(_ => { lock (gate) Tick(); }, null, 250, 250);
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            ticker.Dispose();
            listener.Stop();
            lock (gate)
                foreach (var c in conns.ToArray()) c.Tcp.Close();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    var c = new Conn { Tcp = listener.AcceptTcpClient() };
                    c.Tcp.NoDelay = true;
                    lock (gate) conns.Add(c);
                    Log?.Invoke("connection " + c.Tcp.Client.RemoteEndPoint);
                    new Thread(() => Read(c)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { } // the listener was stopped
        }

        void Read(Conn c)
        {
            var stream = c.Tcp.GetStream();
            var head = new byte[4];
            try
            {
                while (true)
                {
                    stream.ReadExactly(head);
                    short cmd = (short)(head[0] << 8 | head[1]);
                    var body = new byte[head[2] << 8 | head[3]];
                    stream.ReadExactly(body);
                    Log?.Invoke((c.Login ?? "-") + " command " + cmd + " (" + body.Length + " bytes)");
                    lock (gate)
                    {
                        try { Handle(c, cmd, body); }
                        catch (Exception e) { Log?.Invoke("command " + cmd + " failed: " + e.Message); }
                    }
                }
            }
            catch (Exception) { } // the phone went away
            lock (gate) conns.Remove(c);
            c.Tcp.Close();
            Log?.Invoke((c.Login ?? "-") + " disconnected");
        }

        static T Read<T>(byte[] body)
        {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(body));
        }

        // pack: null (no body), raw bytes, or a pack sent as JSON
        static void Send(Conn c, short cmd, object pack = null)
        {
            byte[] body = pack == null ? new byte[0] : pack as byte[] ?? Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(pack));
            var frame = new byte[body.Length + 4];
            frame[0] = (byte)(cmd >> 8);
            frame[1] = (byte)cmd;
            frame[2] = (byte)(body.Length >> 8);
            frame[3] = (byte)body.Length;
            body.CopyTo(frame, 4);
            try { c.Tcp.GetStream().Write(frame); }
            catch (Exception) { } // a phone that dropped must not stop the others' answers
        }
    }
}
