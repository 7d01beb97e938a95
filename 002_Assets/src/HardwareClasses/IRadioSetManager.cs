/*
 * Declares a radio link that starts, stops and plays sound bytes.
 */
namespace RenvaLia.HardwareClasses
{
    public interface IRadioSetManager
    {
        void StartCommunication();
        void StopCommunication();
        void PlaySound(byte[] data);
    }
}
