/*
 * Keeps server hosts and location labels in two parallel arrays read at the same index, with the
 * static cursor curr picking the current entry. NextServerLocation cycles the cursor. Both lookups
 * move it to the matching address and, for an unknown address, store that address in the last
 * slot.
 */
using System;

namespace RenvaLia.SocketAPI
{
    public class UrlConst
    {

        public static String SOCKET_IP = "game-server.example";
        public static int SOCKET_PORT = 10001;


        public static String[] ServersList = new string[] { "game-server.example", "us.game-server.example", "" };
        public static String[] ServersLocation = new string[] { "EU", "US", "My" };

        private static int curr = 0;
        public static String GetCurrServerIP() { return ServersList[curr]; }
        public static String GetCurrServerLocation()
        {
            return ServersLocation[curr];
        }

        public static String NextServerLocation()
        {
            curr++;
            // With three entries, curr 2 becomes 3 and wraps to 0, so the call returns "EU".
            if (curr >= ServersList.Length) curr = 0;
            return ServersLocation[curr];
        }

        public static int GetLocationIndx(String ip)
        {

            int count = 0;
            foreach (var a in ServersList)
            {
                if (a.Equals(ip))
                {
                    curr = count;
                    return count;
                }
                count++;
            }
            // An address not in the table overwrites the last slot, replacing any earlier custom
            // address, and is reported as that slot's "My" location.
            count = ServersList.Length - 1;
            curr = count;
            ServersList[count] = ip;
            return count;
        }

        public static String GetLocationName(String ip)
        {
          
            int count = 0;
            foreach (var a in ServersList)
            {
                if (a.Equals(ip))
                {
                    curr = count;
                    return ServersLocation[count];
                }
                count++;
            }
            count = ServersList.Length - 1;
            curr = count;
            ServersList[count] = ip;
            return ServersLocation[count];
        }

    }
}
