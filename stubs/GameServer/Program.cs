// Stand-in for the game's server (not part of this code), for running the app here: starts it and prints one line per connection and command.
using System;
using System.Threading;
using RenvaLia.SocketAPI;

namespace GameServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : UrlConst.SOCKET_PORT;
            new Server(port) { Log = Console.WriteLine }.Start();
            Console.WriteLine("Game server stand-in on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
