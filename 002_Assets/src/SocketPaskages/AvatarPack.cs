/*
 * Pairs a login with an avatar held as a Base64 string; GamePack.CheckAvatars builds one with only
 * the login, so AvatarB64 is null there.
 */
using RenvaLia.Bean;
using RenvaLia.Сonstants;

namespace RenvaLia.SocketPaskages
{
    public class AvatarPack
    {
        public string Login;
        public string AvatarB64;

        public AvatarPack()
        {

        }

        public AvatarPack(string login, string avatar=null)
        {
            Login = login;
            AvatarB64 = avatar;
        }
    }
}
