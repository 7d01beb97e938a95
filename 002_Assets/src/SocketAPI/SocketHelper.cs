/*
 * Wraps an existing SocketClient and runs payload helpers against it: waiting for bytes, reading a
 * UTF-8 string, converting JSON with Json.NET and draining input. It keeps no state besides the
 * wrapped client, so its reads consume the same stream that the client's listen loop reads.
 */
using Newtonsoft.Json;
using System;
using System.Text;
using System.Threading.Tasks;

namespace RenvaLia.SocketAPI
{
    public sealed class SocketHelper
    {
        public SocketClient socket;

        public SocketHelper(SocketClient socketClient)
        {
            socket = socketClient;
        }

        /// <summary>
        /// Same timing as SocketClient.WaitingForData: it polls every 10 ms and returns false after
        /// 100 retries (about one second) or on any exception.
        /// </summary>
        public bool WaitingForData(int size)
        {
            int Tmax = 100;
            try
            {
                int Ti = 0;
                while (socket.Available() < size)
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
        /// Returns null instead of throwing when the receive fails; GetPack below then hands that
        /// null to the deserializer.
        /// </summary>
        public string GetString(int size)
        {
            byte[] response = new byte[0];
            try
            {
                response = new byte[size];
                response = socket.Receive(size);
                return System.Text.Encoding.UTF8.GetString(response, 0, response.Length);
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public void SendData(byte[] data, short comand)
        {
        }

        public void SendCommand(short comand)
        {
        }

        /// <summary>
        /// Serializes with Json.NET, encodes as UTF-8 and passes the bytes to SendData; exceptions
        /// are swallowed.
        /// </summary>
        public void SendGsonObject(object JSONobject, short comand)
        {
            try
            {
                String json = JsonConvert.SerializeObject(JSONobject);
                SendData(System.Text.Encoding.UTF8.GetBytes(json), comand);
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// Static JSON helpers that never touch the socket, so they can be used without an
        /// instance.
        /// </summary>
        public static String ConvertToGSON(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
        public static object ConvertFromGSON<T>(String str)
        {
            return JsonConvert.DeserializeObject<T>(str);
        }
        public object GetPack<T>(int size)
        {
            return JsonConvert.DeserializeObject<T>(GetString(size));
        }

        /// <summary>
        /// Throws away whatever is available right now; errors are ignored.
        /// </summary>
        public void ResetData()
        {
            try
            {
                byte[] b = new byte[socket.Available()];
                b = socket.Receive(b.Length);
            }
            catch (Exception e)
            {
            }
        }
    }
}
