/*
 * TCP client for the cross-platform SocketClient base, built on a blocking System.Net socket.
 * Connect opens the socket and a NetworkStream over it; Send writes through the stream, while
 * Receive and Available read the socket directly. Failures increase the shared Errors count and
 * are reported to the listener as text, and Disconnect discards the socket so the next Connect
 * builds a fresh one.
 */
using System;
using System.Net;
using System.Net.Sockets;
using RenvaLia.SocketAPI;

namespace RenvaLia.Droid
{
    sealed class SocketClientDroid : SocketClient
    {
        Socket socket;
        IPEndPoint ipPoint;
        NetworkStream stream;

        public SocketClientDroid(int ServerPort, string ServerAddress) : base(ServerPort, ServerAddress)
        {
            // An address that is not an IP literal leaves ipPoint null, and Connect then resolves
            // it as a host name.
            try { ipPoint = new IPEndPoint(IPAddress.Parse(address), port); }
            catch (Exception) { ipPoint = null; }
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        }

        public sealed override void Connect()
        {
            // A null socket means Disconnect has run, so a new socket and endpoint are built and
            // the failure count starts over.
            if (socket == null)
            {
                try { ipPoint = new IPEndPoint(IPAddress.Parse(address), port); }
                catch (Exception) { ipPoint = null; }
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                Errors = 0;
            }
            // NoDelay turns off Nagle's algorithm so small writes go out at once; a successful
            // connect resets the consecutive failure count.
            try
            {
                // соединяемся с удаленным устройством
                socket.NoDelay = true;
                if (ipPoint != null) socket.Connect(ipPoint);
                else socket.Connect(address, port);
                stream = new NetworkStream(socket);
                Errors = 0;
                listener.OnConnect();
            }
            catch (Exception)
            {
                Errors++;
                listener.OnError("No connection!");
            }
        }

        public sealed override void Disconnect()
        {
            try
            {
                if (socket != null && socket.Connected)
                {
                    socket.Disconnect(true);
                }
                stream?.Dispose();
                socket?.Close();
                // Clearing the field makes the next Connect create a new socket, since a closed
                // socket cannot be reconnected.
                socket = null;
                listener.OnDisconect();
            }
            catch (Exception)
            {
                Errors++;
                listener.OnError("Disconnect error");
            }
        }

        protected sealed override void Send(byte[] data)
        {
            // No try block here, so write errors reach the caller; Connect must have succeeded
            // first for the stream to exist.
            stream.Write(data, 0, data.Length);
            stream.Flush();
        }

        public sealed override byte[] Receive(int Length)
        {
            byte[] data = new byte[Length]; // буфер для входящих данных
            try
            {
                // One Receive may return fewer bytes than requested. The buffer returned is always
                // Length long, with any unread bytes left zero, and on error the zeroed buffer is
                // still returned.
                socket.Receive(data, data.Length, SocketFlags.None);
                Errors = 0;
            }
            catch (Exception)
            {
                Errors++;
                listener.OnError("Receive error");
            }
            return data;
        }

        public sealed override int Available()
        {
            // The number of bytes already received that can be read without blocking.
            return socket.Available;
        }
    }
}
