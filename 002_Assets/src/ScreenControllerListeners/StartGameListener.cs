/*
 * Declares the start screen, a NativeGUI that can start its scanner.
 */
using RenvaLia.CrossGUI;


namespace RenvaLia.ScreenControllerListeners
{
    public interface StartGameListener : NativeGUI
    {
        void StartScaner();
    }
}
