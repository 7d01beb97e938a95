/*
 * Holds the player's weapon and equipment lists with a selected index for each. It builds the
 * loadout for a role, cycles the selection, and moves ammo and items in and out through gifts.
 * After a role loadout the weapon list keeps a fixed layout: index 0 is the role's main gun, index
 * 1 a PM sidearm and index 2 an optional picked-up weapon. InitWeapon keeps that third weapon and
 * GetGift discards it. Switching calls OnRemove and OnTake on weapons and OnPause and OnUpdate on
 * equipment.
 */
using System;
using System.Collections.Generic;
using RenvaLia.HardwareInterfaces;
using RenvaLia.ScreenControllers;
using RenvaLia.Сonstants;
using RenvaLia.WeaponAndEquip;

namespace RenvaLia.WeaponAndTools
{
    using SocketPaskages;

    public class WeaponAndToolsControll
    {
        private List<Weapon> Weapons;
        private List<Equipment> Equipment;
        private int curWeaponInd;
        private int curEquipInd;

        public int WeaponCount => Weapons.Count;
        public int EquipCount => Equipment.Count;

        /// <summary>
        /// An out-of-range index falls back to 0. This needs at least one weapon, since with an
        /// empty list the retry throws too.
        /// </summary>
        public Weapon CurrWeapon
        {
            get
            {
                try
                {
                    return Weapons[curWeaponInd];
                }
                catch (Exception)
                {
                    curWeaponInd = 0;
                    return Weapons[curWeaponInd];
                }
            }
        }

        /// <summary>
        /// Same fallback to index 0 as CurrWeapon, with the same need for at least one item.
        /// </summary>
        public Equipment CurrEquip
        {
            get
            {
                try
                {
                    return Equipment[curEquipInd];
                }
                catch (Exception)
                {
                    curEquipInd = 0;
                    return Equipment[curEquipInd];
                }
            }
        }

        public WeaponAndToolsControll()
        {
            Weapons = new List<Weapon>();
            Equipment = new List<Equipment>();
        }

        /// <summary>
        /// Returns null for an index at or beyond the end of the list.
        /// </summary>
        public Equipment GetEqip(int id)
        {
            if (id < Equipment.Count)
            {
                return Equipment[id];
            }
            return null;
        }

        /// <summary>
        /// Fixed four-weapon set with no role or user extras.
        /// </summary>
        public void InitWeapon(GameSC game)
        {
            Weapons.Clear();
            Weapons.Add(new Weapon(game, WeaponType.PM, 6));
            Weapons.Add(new Weapon(game, WeaponType.AK74, 4));
            Weapons.Add(new Weapon(game, WeaponType.PK, 2));
            Weapons.Add(new Weapon(game, WeaponType.SVD, 4));
        }

        /// <summary>
        /// Rebuilds both lists from the role and the user's purchases. It sets the shared
        /// Weapon.Game first, so the new weapons and their animations use this game.
        /// </summary>
        public void InitWeapon(GameSC game, int Role, UserPack User)
        {
            Weapon.Game = game;
            Weapon extraWeapon=null;
            // Keeps the third weapon, a gun picked up earlier, so it can be appended again after
            // the rebuild.
            if (Weapons.Count > 2)
            {
                extraWeapon = Weapons[2];
            }
            // Each Clear disposes the shared sight view before the old weapons are dropped.
            foreach (var weapon in Weapons)
            {
                weapon.Clear();
            }
            Weapons.Clear();
            Equipment.Clear();
            GC.Collect();
            // Battle royale starts with an empty PM and zero grenades, and skips the role, the
            // extras and the kept weapon.
            if (game != null && game.GetApp.GameState.GameScene == MatchScena.BATLE_ROYALE)
            {
                Weapons.Add(new Weapon(game, WeaponType.PM, 0));
                Weapons[0].LoseAmmo();
                Equipment.Add(EquipmentType.Get(game, EquipmentType.GrenadeF1, 0));
                return;
            }
            // Each role adds its main gun at index 0, swapping to the upgraded model when the user
            // bought its magazines, then grenades and mines. Base counts are added to the user's
            // extras; for example, a Sniper with 2 extra SVD magazines gets 3 + 2 = 5.
            switch (Role)
            {
                case Roles.Stormtrooper:
                    if (User.AddMagazinesRem870 > 0)
                    {
                        Weapons.Add(new Weapon(game, WeaponType.REMINGTON, 2 + User.AddMagazinesAK));
                    }
                    else
                    {
                        Weapons.Add(new Weapon(game, WeaponType.AK74, 2 + User.AddMagazinesAK));
                    }
                    Equipment.Add(new GranadeF1(game, 2 + User.AddGranades));
                    if (User.AddMines > 0)
                    {
                        Equipment.Add(EquipmentType.Get(game, EquipmentType.MinePMN3, User.AddMines));
                    }
                    if (User.AddLandMine > 0)
                    {
                        Equipment.Add(EquipmentType.Get(game, EquipmentType.LandMine, User.AddLandMine));
                    }
                    break;
                case Roles.Machine_gunner:
                    if (User.AddMagazinesNSVT > 0)
                    {
                        Weapons.Add(new Weapon(game, WeaponType.NSVT, 1 + User.AddMagazinesPK));
                    }
                    else
                    {
                        Weapons.Add(new Weapon(game, WeaponType.PK, 1 + User.AddMagazinesPK));
                    }
                    Equipment.Add(new GranadeF1(game, 1 + User.AddGranades));
                    if (User.AddMines > 0)
                    {
                        Equipment.Add(EquipmentType.Get(game, EquipmentType.MinePMN3, User.AddMines));
                    }
                    if (User.AddLandMine > 0)
                    {
                        Equipment.Add(EquipmentType.Get(game, EquipmentType.LandMine, User.AddLandMine));
                    }
                    break;
                case Roles.Sniper:
                    if (User.AddMagazinesBarret > 0)
                    {
                        Weapons.Add(new Weapon(game, WeaponType.BARRETT99, 3 + User.AddMagazinesSVD));
                    }

                    else
                    {
                        Weapons.Add(new Weapon(game, WeaponType.SVD, 3 + User.AddMagazinesSVD));
                    }
                    Equipment.Add(EquipmentType.Get(game, EquipmentType.GrenadeF1, 2 + User.AddGranades));
                    Equipment.Add(EquipmentType.Get(game, EquipmentType.MinePMN3, 1 + User.AddMines));
                    if (User.AddLandMine > 0)
                    {
                        Equipment.Add(EquipmentType.Get(game, EquipmentType.LandMine, User.AddLandMine));
                    }
                    break;
                case Roles.Saboteur:
                    if (User.AddMagazinesVAL > 0)
                    {
                        Weapons.Add(new Weapon(game, WeaponType.VAL, 3 + User.AddMagazinesAK));
                    }
                    else
                    {
                        Weapons.Add(new Weapon(game, WeaponType.AKS74U, 3 + User.AddMagazinesAK));
                    }
                    Equipment.Add(EquipmentType.Get(game, EquipmentType.GrenadeF1, 2 + User.AddGranades));
                    Equipment.Add(EquipmentType.Get(game, EquipmentType.MinePMN3, 1 + User.AddMines));
                    Equipment.Add(EquipmentType.Get(game, EquipmentType.LandMine, 1 + User.AddLandMine));
                    break;

            }
            // Sight and muffler upgrades apply only to the main gun at index 0, so they depend on
            // the role switch having added one.
            if (User.OpticalSight)
            {
                Weapons[0].SetMaxZoom(1);
            }

            if (User.Muffler)
            {
                Weapons[0].ShotSoundID=SoundHandler.silenced_shot;
            }
            if (User.FirstAidKit > 0)
                Equipment.Add(EquipmentType.Get(game, EquipmentType.Medicine, User.FirstAidKit));
            // The sidearm goes at index 1 and the kept weapon at index 2, restoring the layout the
            // other methods rely on.
            Weapons.Add(new Weapon(game, WeaponType.PM, 2 + User.AddMagazinesPM));
            if (extraWeapon != null)
            {
                Weapons.Add(extraWeapon);
            }
            if(game!=null)
                game.Sound.Play(SoundHandler.reload,game.VolumeFX);
        }


        /// <summary>
        /// Wraps from the last weapon to the first; the old weapon gets OnRemove and the new one
        /// OnTake for their animations.
        /// </summary>
        public Weapon NextWeapon()
        {
            Weapons[curWeaponInd].OnRemove();
            curWeaponInd++;
            if (curWeaponInd >= Weapons.Count)
            {
                curWeaponInd = 0;
            }
            Weapons[curWeaponInd].OnTake();
            return Weapons[curWeaponInd];
        }

        /// <summary>
        /// Wraps from the first weapon to the last, with the same OnRemove and OnTake calls.
        /// </summary>
        public Weapon PrevWeapon()
        {
            Weapons[curWeaponInd].OnRemove();
            curWeaponInd--;
            if (curWeaponInd < 0)
            {
                curWeaponInd = Weapons.Count - 1;
            }
            Weapons[curWeaponInd].OnTake();
            return Weapons[curWeaponInd];
        }

        /// <summary>
        /// OnPause cancels any press still in progress on the item being left.
        /// </summary>
        public void NextEquip()
        {
            CurrEquip.OnPause();
            curEquipInd++;
            if (curEquipInd >= Equipment.Count)
            {
                curEquipInd = 0;
            }
            CurrEquip.OnUpdate();
        }

        public void PrewEquip()
        {
            CurrEquip.OnPause();
            curEquipInd--;
            if (curEquipInd < 0)
            {
                curEquipInd = Equipment.Count - 1;
            }
            CurrEquip.OnUpdate();
        }


        /// <summary>
        /// Two gift types are coin rewards sent to game.GetCoins and never reach the lists. Any
        /// other gift tops up an item of the same type or adds a new one; setting gift to null
        /// records that a match was found. Weapon gifts count magazines, so a gift of 2 for an AK74
        /// adds 60 rounds to its reserve.
        /// </summary>
        public void AddGift(GameSC game, GiftPack gift)
        {
            if (gift.Type == 1090 || gift.Type == 1100)
            {
                game.GetCoins(gift.Type);
                return;
            }
            game.Sound.Play(SoundHandler.next_equip, game.VolumeFX);

            gift.isActive = false;
            if (gift.isWeapon)
            {
                foreach (var weapon in Weapons)
                {
                    if (gift.Type == weapon.Type)
                    {
                        weapon.Add(gift.Count);
                        gift = null;
                        break;
                    }
                }
                if (gift != null)
                {
                    Weapons.Add(new Weapon(game, gift.Type, gift.Count));
                }
            }
            else
            {
                foreach (var equipment in Equipment)
                {
                    if (gift.Type == equipment.Type)
                    {
                        equipment.Add(gift.Count);
                        gift = null;
                        break;
                    }
                }
                if (gift != null)
                {
                    Equipment.Add(EquipmentType.Get(game, gift.Type, gift.Count));
                }
            }
            game.OnUpdate();
        }

        /// <summary>
        /// Drops the current weapon's ammo as a weapon gift at the player's position. Either way
        /// the third weapon, if any, is removed and the selection resets to index 0. Returns null
        /// when LoseAmmo gives 0.
        /// </summary>
        public GiftPack GetGift(GameSC game)
        {
            var lost = CurrWeapon.LoseAmmo();
            var gift = new GiftPack(game.CurrPosition, true, CurrWeapon.Type, lost);
            if (Weapons.Count > 2)
            {
                Weapons.Remove(Weapons[2]);
            }
            curWeaponInd = 0;
            if(lost>0)
                return gift;
            return null;
        }
        

    }
}
