/*
 * Loads game sounds into a CrossSoundPool and plays them by id. Each public static int field is
 * named after a sound; Init loads each by its field name and stores the returned id in that field,
 * so adding a sound means adding a field. PlayHit picks a hit sound from an object barcode, and
 * PlayAudioFX maps FX event codes to sounds.
 */
using System.Reflection;
using RenvaLia.Bean;

namespace RenvaLia.HardwareInterfaces
{
    public sealed class SoundHandler
    {


        /// <summary>
        /// Static, so all SoundHandler instances share these ids; building another handler reloads
        /// every sound and overwrites them.
        /// </summary>
        public static int ak_reload,
        ak_shot,
        barret_reload,
        barrett_shot,
        bomb_exploded,
        coins,
        error,
        first_aid,
        get_equip,
        get_map,
        grenade_drop,
        grenade_hit,
        grenade_prepare,
        machingun_reload,
        man_dying,
        next_equip,
        no_ammo,
        nsv_shot,
        pistol_shot,
        radio_on,
        reload,
        shell_svist,
        victory,
        svd_shot,
        rem870_shot,
        shotgun_reload,
        silenced_shot,
        zoom,
        uh,
        go_go,
        mission_completed,
        fire_att_will,
        mission_failed,
        box_open,
        activatebomb,
        bombsiteclear,
        win,
        glass_hit,
        plastic_hit,
        wood_hit;


        private CrossSoundPool SoundPool;

        public SoundHandler(CrossSoundPool pool)
        {
            this.SoundPool = pool;
            Init();
        }



        private void Init()
        {

            // GetRuntimeFields also returns private fields such as SoundPool, which the
            // public-and-static test filters out; SetValue ignores the instance argument for
            // static fields.
            var fields = this.GetType().GetRuntimeFields();
            foreach (var f in fields)
            {
                if (f.IsPublic && f.IsStatic)
                {
                    string name = f.Name;

                    f.SetValue(this, SoundPool.Load(name));
                }
            }
        }

        /// <summary>
        /// Negative ids are ignored rather than passed to the pool.
        /// </summary>
        public void Play(int id, float volume)
        {
            if (id < 0) { return; }
            SoundPool.Play(id, volume);
        }

        /// <summary>
        /// Order matters: values below −25 are the group codes from CVObjModel.OptionBarcode and
        /// play box_open; other values under 1000 play uh; real barcodes are then checked against
        /// Steel, Plact, Wood and Glass in turn, and anything unmatched keeps uh. Example: 1610
        /// decodes to id 62, found in Wood, so wood_hit plays.
        /// </summary>
        public void PlayHit(int Barcode, float volume)
        {
            int Sound = uh;
            
            if (Barcode < -25)
            {
                Sound = box_open;
            }
            else if (Barcode < 1000)
            {
                Sound = uh;
            }
            else if (CVObjModel.IsOk(Barcode, CVObjModel.Steel))
            {
                Sound = box_open;
            }
            else if (CVObjModel.IsOk(Barcode, CVObjModel.Plact))
            {
                Sound = plastic_hit;
            }
            else if (CVObjModel.IsOk(Barcode, CVObjModel.Wood))
            {
                Sound = wood_hit;
            }
            else if (CVObjModel.IsOk(Barcode, CVObjModel.Glass))
            {
                Sound = glass_hit;
            }

            SoundPool.Play(Sound, volume);
        }

        /// <summary>
        /// Codes with no case, such as 6, play nothing.
        /// </summary>
        public void PlayAudioFX(int FXid, float volume)
        {
            switch (FXid)
            {
                case FX.Explosion:
                    SoundPool.Play(bomb_exploded, volume);
                    break;
                case FX.ImpactOnLethal:
                    SoundPool.Play(grenade_hit, volume);
                    break;
                case FX.ShowSvist:
                    SoundPool.Play(shell_svist, volume);
                    break;
                case FX.UseAptechka:
                    SoundPool.Play(first_aid, volume);
                    break;
                case FX.DeathPlayer:
                    SoundPool.Play(man_dying, volume);
                    break;
                case FX.WinEvent:
                    SoundPool.Play(victory, volume);
                    break;
                case FX.GetGift:
                    SoundPool.Play(coins, volume);
                    break;
                case FX.ActivatingBomb:
                    SoundPool.Play(activatebomb, volume);
                    break;
                case FX.DisactivatingBomb:
                    SoundPool.Play(bombsiteclear, volume);
                    break;
            }
        }

       

        public void Stop()
        {

        }
    }

    /// <summary>
    /// Event codes for PlayAudioFX; they are const so they can serve as switch case labels.
    /// </summary>
    public class FX
    {
        public const int Explosion = 3;
        public const int ImpactOnLethal = 4;
        public const int ShowSvist = 5;
        public const int UseAptechka = 7;
        

        public const int DeathPlayer = 100;

        public const int WinEvent = 102;

        public const int GetGift = 105;

        public const int ActivatingBomb = 120;
        public const int DisactivatingBomb = 125;
    }

}
