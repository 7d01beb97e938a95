/*
 * Declares the profile settings screen; unlike the other screen listeners it does not extend
 * NativeGUI.
 */
using RenvaLia.Bean;

namespace RenvaLia.ScreenControllerListeners
{
    public interface ProfilteSettingsListener
    {
        void GoToMainMenu();
        void SetViewModel(LocalSettings settings);
        void OnBluetothKeyDown(int key);
    }
}
