using RenvaLia.Bean;

namespace RenvaLia.SocketPaskages
{
    /// <summary>
    /// Request for a new game. BarCode is stored as MyBarCode, and the avatar is optional and null
    /// by default.
    /// </summary>
    public class CreateGamePack
    {
        public string Name;
        public int GameType;
        public int GameScene;
        public int MyBarCode;
        public string AvatarB64;

        public CreateGamePack(string Name, int GameType, int GameScene, int BarCode, string avatar=null)
        {
            this.Name = Name;
            this.GameType = GameType;
            this.GameScene = GameScene;
            this.MyBarCode = BarCode;
            this.AvatarB64 = avatar;
        }

    }
}
