/*
 * Declares the callbacks a socket client raises: one per received packet type, covering games,
 * game lists, users, sound bytes, text, audio effects, errors, prices, avatars and messages, plus
 * log, socket error and connection-state reports.
 */
using RenvaLia.SocketPaskages;
using RenvaLia.Shop;


namespace RenvaLia.SocketAPI
{
    public interface ISocketListener
    {
        void RecieveGame(GamePack pack);
        void RecieveGameUpdate(GamePack pack);
        void RecieveGamesList(AllGamesPack pack);
        void RecieveSoundMsg(byte[] bytes);
        void RecieveUser(UserPack pack);
        void RecieveTextMsg(string text);
        void RecieveFX(AudioFXPack pack);
        void RecieveError(ErrorPack pack);
        void RecievePrice(PriceList pack);
        void RecieveAvatar(AvatarPack pack);
        void RecieveMessage(MessagePack pack);
        void Log(string log);
        void SocketError(string log);
        void ConnectionState(bool state);
    }
}
