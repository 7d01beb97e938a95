/*
 * Declares a sound pool where Load returns the id Play uses with a volume.
 */
namespace RenvaLia.HardwareInterfaces
{
    public interface CrossSoundPool
    {
        int Load(string name);
        void Play(int id, float volume);
    }
}
