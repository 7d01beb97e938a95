/*
 * Plain data holder: game name, user barcode, started flag, player count.
 */
namespace RenvaLia.ViewModels
{
    public class CreateGameVM
    {
        public string GameName;
        public string UserBarcode;
        public bool GameStarted;
        public int PlayersInGame;
    }
}
