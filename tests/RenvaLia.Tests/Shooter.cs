/*
 * Talks to the game server over plain TCP as a client without the app. Send writes one
 * header-prefixed JSON frame, and Receive skips frames until one with the wanted command arrives.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;

namespace RenvaLia.Tests;

// A player without a phone: frames of 2-byte command, 2-byte length (big-endian) and the JSON of a pack.
internal sealed class Shooter : IDisposable
{
    readonly NetworkStream stream = new TcpClient("127.0.0.1", RenvaLia.SocketAPI.UrlConst.SOCKET_PORT).GetStream();
    /// <summary>
    /// A read that gets no data for 15 s throws instead of hanging.
    /// </summary>
    public Shooter() => stream.ReadTimeout = 15000;

    public void Send(short cmd, object pack)
    {
        var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(pack));
        stream.Write(new[] { (byte)(cmd >> 8), (byte)cmd, (byte)(body.Length >> 8), (byte)body.Length });
        stream.Write(body);
    }

    public T Receive<T>(short cmd)
    {
        var head = new byte[4];
        while (true)
        {
            stream.ReadExactly(head);
            // The length is read big-endian from bytes 2 and 3; unrelated frames are read whole
            // and dropped so the next header lines up.
            var body = new byte[head[2] << 8 | head[3]];
            stream.ReadExactly(body);
            if ((head[0] << 8 | head[1]) == cmd) return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(body));
        }
    }

    public void Dispose() => stream.Dispose();
}
