/*
 * Declares the create-game screen, a NativeGUI fed a GamePack, the LocalSettings and a MatchScena
 * through SetViewModel.
 */
using RenvaLia.Bean;
using RenvaLia.CrossGUI;
using RenvaLia.Shop;
using RenvaLia.SocketPaskages;
using RenvaLia.Сonstants;


namespace RenvaLia.ScreenControllerListeners
{
    public interface CreateGameListener : NativeGUI
    {
        void SetViewModel(GamePack game, LocalSettings settings, MatchScena scene);
    }
}
