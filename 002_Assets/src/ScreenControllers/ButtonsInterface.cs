/*
 * Declares press and release handlers for on-screen and hardware buttons, each taking a button id.
 */
namespace RenvaLia.ScreenControllers
{
    public interface ButtonsInterface  
    {
        void ButtonDown(int ButonId);
        void ButtonUP(int ButonId);
        void HardwareButtonDown(int ButonId);
        void HardwareButtonUP(int ButonId);
    }
}
