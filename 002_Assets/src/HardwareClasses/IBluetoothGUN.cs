/*
 * Declares a Bluetooth gun link that reports to a ScreenController and starts by device id.
 */
using RenvaLia.ScreenControllers;

namespace RenvaLia.HardwareClasses
{
    public interface IBluetoothGUN
    {
        void SetScreenController(ScreenController controller);
        bool IsConnected();
        string GetDeviceID();
        void Start(string devUid);
        void Stop();
    }
}
