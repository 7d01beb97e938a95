/*
 * Declares the in-game screen as a NativeGUI: the controller asks it to scan at an accuracy with
 * results through ShotResult.OnScanResult, passes game, players, weapons, log, zoom, hit effects
 * and connection state, and reads its MapBuilder.
 */
using RenvaLia.Bean;
using RenvaLia.CrossGUI;
using RenvaLia.PCLHelpers;
using RenvaLia.Shop;
using RenvaLia.SocketPaskages;
using RenvaLia.Сonstants;
using RenvaLia.WeaponAndTools;


namespace RenvaLia.ScreenControllerListeners
{
    public interface GameListener : NativeGUI
    {
        void ScanScreen(int accuracy, ShotResult.OnScanResult onScann);
        void SetViewModel(GamePack game, PlayerPack myPlayer, PlayerPack currEnemy, bool isOffline);
        void SetWeapons(WeaponAndToolsControll weapons);
        void SetGameLog(string log);
        void SetZoom(float zoom);
        void ShowHit(int size);
        void ShowHitInMy(float alpha);
        void ShowConnectionState(bool internet, bool gps);
        MapBuilder GetMapBuilder();
    }
}
