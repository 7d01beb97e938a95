/*
 * Declares connect, disconnect, error and data-arrival callbacks, data reporting command and size.
 */
namespace RenvaLia.SocketAPI
{
    public interface SocketHandlerListener
    {
        void OnConnect();
        void OnDisconect();
        void OnError(string error);
        void OnDataRcieve(short comand, short size);
    }
}
