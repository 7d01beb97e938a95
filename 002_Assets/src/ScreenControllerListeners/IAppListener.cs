/*
 * Extends NativwApp with music control, settings saved as a JSON string, and factories for the
 * socket client of a server URL, a Bluetooth gun, a radio set manager for a GameSC and a sound
 * handler, plus login and rating.
 */
using RenvaLia.Bean;
using RenvaLia.CrossGUI;
using RenvaLia.HardwareClasses;
using RenvaLia.ScreenControllers;
using RenvaLia.SocketAPI;
using RenvaLia.HardwareInterfaces;

namespace RenvaLia.ScreenControllerListeners
{
    public interface IAppListener : NativwApp
    {
        void LoadAndStartMusic();
        void StopMusic();
        void SaveLocalSettings(string settingsJson);
        string GetLocalSettings(string defaultSettings);
        SocketClient GetSocketClient(string ServerURL);
        IBluetoothGUN GetNewBluetoothGUN(ScreenController controller);
        IRadioSetManager GetNewRadioSetManager(GameSC controller);
        SoundHandler GetNewSoundManager();
        string GetUserLogin();
        void OpenAppRating();


    }
}
