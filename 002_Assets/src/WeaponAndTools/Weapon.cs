/*
 * Firearm model. The constructor picks stats, sounds and image names by weapon type and loads one
 * magazine. PressShot fires a single shot or a burst on a background task, and ReloadAmmo moves
 * rounds from the reserve into the magazine. The game controller, the sight view and the animation
 * switch are static, shared by every weapon and set through the Game setter, and frame animations
 * run only when ShowAnim is on.
 */
using System;
using System.Threading.Tasks;
using RenvaLia.CrossGUI;
using RenvaLia.HardwareInterfaces;
using RenvaLia.PCLHelpers;
using RenvaLia.ScreenControllers;
using RenvaLia.Сonstants;
using RenvaLia.WeaponAndEquip;

namespace RenvaLia.WeaponAndTools
{
    public sealed class Weapon
    {
        public string Name;
        public string imName;


        public int Type;
        public int ShotType;
        /// <summary>
        /// Values returned by GetZoom; a MaxZoom of exactly 1 also selects the optical frame set in
        /// OnTake.
        /// </summary>
        private float NoZoom = 0.1f;
        private float MaxZoom = 0.5f;
        /// <summary>
        /// Starting value passed to gameSC.Shot; a burst raises it by 2 per shot, up to three times
        /// this value.
        /// </summary>
        private int Accuracy = 1;
        public int DestructiveForce = 20;
        /// <summary>
        /// Passed to gameSC.Shot with every shot: 3 for the Remington, 1 for the rest.
        /// </summary>
        public int BuletsInAmmo = 1;

        public int ShotSoundID = SoundHandler.ak_shot;
        public int ReloadSoundID = SoundHandler.reload;
        private bool isZoom;

        /// <summary>
        /// Milliseconds. ShotSpeed is the minimum gap between shots and the burst delay;
        /// ReloadSpeed blocks shooting after a reload starts.
        /// </summary>
        private int ShotSpeed;
        private int ReloadSpeed;
        private long LastShotTime;
        private long StartReloadTime;
        public int BulletInMagazine;
        public int BulletLeft;
        /// <summary>
        /// BulletInMagazine is capacity, BulletLeftinMagazine is what is loaded now, and BulletLeft
        /// is the reserve outside the magazine.
        /// </summary>
        public int BulletLeftinMagazine;
        private bool isAutoGun;

        /// <summary>
        /// Volatile because PressShot and ReleaseShot set it while the burst loop on a worker task
        /// reads it.
        /// </summary>
        private volatile bool isShooting;



        public string IconName;
        private string SightImageName = "optical_game";
        public static CrossImageView AimView;
        public static bool ShowAnim;
        /// <summary>
        /// Frame indices into the nine images built by LoadImages. The last entry of each array is
        /// the resting frame (0 plain, 5 zoomed), and AnimationToZoom is the frame between the two
        /// modes.
        /// </summary>
        public int[] AnimationShot = {1, 2, 3, 2, 0};
        public int[] AnimationZoomShot = {6, 7, 8, 7, 5};
        public int AnimationToZoom = 4;
        public int[] ShotAnimation => isZoom ? AnimationZoomShot : AnimationShot;
        private AppController App;
        private static GameSC gameSC;
        /// <summary>
        /// Sets the shared controller and takes its sight view and the user's show-weapon setting;
        /// null turns animations off.
        /// </summary>
        public static GameSC Game
        {
            set
            {
                gameSC = value;
                if (value != null)
                {
                    AimView = value.imageViewSight;
                    ShowAnim = value.GetApp.UserSettings.ShowWeapon;
                }
                else
                {
                    ShowAnim=false;
                }

            }
        }
        /// <summary>
        /// A type not listed in the switch keeps the field defaults with zero capacity, so it gets
        /// no rounds.
        /// </summary>
        public Weapon(GameSC game, int type, int magazines)
        {
            gameSC = game;
            if (gameSC != null)
                this.App = gameSC.GetApp;
            Type = type;
            ShotType = type;

            switch (type)
            {
                case WeaponType.PM:
                    Accuracy = 4;
                    BulletInMagazine = 8;
                    DestructiveForce = 25;
                    ShotSpeed = 100;
                    ReloadSpeed = 600;
                    IconName = WeaponIcons.PM;
                    isAutoGun = false;
                    Name = Strings.PM;
                    ShotSoundID = SoundHandler.pistol_shot;
                    ReloadSoundID = SoundHandler.reload;
                    imName = "pm";
                    break;

                case WeaponType.AK74:
                    Accuracy = 3;
                    BulletInMagazine = 30;
                    DestructiveForce = 30;
                    ShotSpeed = 100;
                    ReloadSpeed = 2000;
                    SightImageName = WeaponIcons.Collimator;
                    IconName = WeaponIcons.AK;
                    isAutoGun = true;
                    Name = Strings.AK74;
                    ShotSoundID = SoundHandler.ak_shot;
                    ReloadSoundID = SoundHandler.ak_reload;
                    imName = "ak";
                    break;

                case WeaponType.AKS74U:
                    Accuracy = 4;
                    BulletInMagazine = 30;
                    DestructiveForce = 30;
                    ShotSpeed = 100;
                    ReloadSpeed = 2000;
                    IconName = WeaponIcons.AKS74U;
                    SightImageName = WeaponIcons.Collimator;
                    isAutoGun = true;
                    Name = Strings.AKS74U;
                    ShotSoundID = SoundHandler.ak_shot;
                    ReloadSoundID = SoundHandler.ak_reload;
                    imName = "aks";
                    break;

                case WeaponType.PK:
                    Accuracy = 5;
                    BulletInMagazine = 100;
                    DestructiveForce = 30;
                    ShotSpeed = 90;
                    ReloadSpeed = 2000;
                    IconName = WeaponIcons.PK;
                    SightImageName = WeaponIcons.Collimator;
                    isAutoGun = true;
                    Name = Strings.PK;
                    ShotSoundID = SoundHandler.ak_shot;
                    ReloadSoundID = SoundHandler.machingun_reload;
                    imName = "rpk";
                    break;

                case WeaponType.SVD:

                    Accuracy = 1;
                    BulletInMagazine = 10;
                    DestructiveForce = 80;
                    ShotSpeed = 100;
                    ReloadSpeed = 2000;
                    MaxZoom = 1f;
                    IconName = WeaponIcons.SVD;
                    SightImageName = WeaponIcons.Opticall;
                    isAutoGun = false;
                    Name = Strings.SVD;
                    ShotSoundID = SoundHandler.svd_shot;
                    ReloadSoundID = SoundHandler.ak_reload;
                    imName = "svd";
                    break;

                case WeaponType.NSVT:
                    Accuracy = 5;
                    BulletInMagazine = 100;
                    DestructiveForce = 80;
                    ShotSpeed = 80;
                    ReloadSpeed = 2000;
                    MaxZoom = 0.5f;
                    IconName = WeaponIcons.NSV;
                    SightImageName = WeaponIcons.Collimator;
                    isAutoGun = true;
                    Name = Strings.NSV;
                    ShotSoundID = SoundHandler.nsv_shot;
                    ReloadSoundID = SoundHandler.machingun_reload;
                    imName = "pk";
                    break;
                     
                case WeaponType.BARRETT99:
                    Accuracy = 1;
                    BulletInMagazine = 10;
                    DestructiveForce = 160;
                    ShotSpeed = 1000;
                    ReloadSpeed = 2000;
                    MaxZoom = 1f;
                    IconName = WeaponIcons.BARRET;
                    SightImageName = WeaponIcons.Opticall;
                    isAutoGun = false;
                    Name = Strings.BARRETT;
                    ShotSoundID = SoundHandler.barrett_shot;
                    ReloadSoundID = SoundHandler.barret_reload;
                    imName = "bar";
                    break;
                    
               
                case WeaponType.REMINGTON:

                    Accuracy = 8;
                    BulletInMagazine = 8;
                    DestructiveForce = 40;
                    ShotSpeed = 300;
                    ReloadSpeed = 5000;
                    IconName = WeaponIcons.REMINGTON;
                    SightImageName = WeaponIcons.Collimator;
                    isAutoGun = false;
                    BuletsInAmmo = 3;
                    Name = Strings.Remington870;
                    ShotSoundID = SoundHandler.rem870_shot;
                    ReloadSoundID = SoundHandler.shotgun_reload;
                    imName = "rem";
                    break;

                case WeaponType.VAL:
                    Accuracy = 2;
                    BulletInMagazine = 20;
                    DestructiveForce = 70;
                    ShotSpeed = 100;
                    ReloadSpeed = 2000;
                    MaxZoom = 1f;
                    ShotType = WeaponType.MUFFLER;
                    IconName = WeaponIcons.VAL;
                    SightImageName = WeaponIcons.Opticall;
                    isAutoGun = true;
                    Name = Strings.Val;
                    ShotSoundID = SoundHandler.silenced_shot;
                    ReloadSoundID = SoundHandler.ak_reload;
                    imName = "val";
                    break;

            }
             

            // Loads one magazine out of the reserve when there is at least one. Example: AK74 with
            // 4 magazines gives 120 rounds, 30 loaded and 90 left; 0 magazines leaves both
            // counters at 0.
            BulletLeft = magazines*BulletInMagazine;
            if (BulletLeft >= BulletInMagazine)
            {
                BulletLeft -= BulletInMagazine;
                BulletLeftinMagazine = BulletInMagazine;
            }
        }

        public void ChangeZoom()
        {
            isZoom = !isZoom;
            if (AnimationShot == null)
            {
                return;
            }
            // Shows the transition frame at once, then after 80 ms the resting frame of the new
            // mode; both steps go through the main thread.
            gameSC.GUI.StartTaskOnMainThred(() => AimView.ShowFrame(AnimationToZoom));

            Task.Factory.StartNew(() =>
            {
                Task.Delay(80).Wait();
                gameSC.GUI.StartTaskOnMainThred(() =>
                    AimView.ShowFrame(ShotAnimation[4]));
            });
        }

        public void Add(int addcount)
        {
            // Pickups add whole magazines to the reserve only, not to the loaded magazine.
            BulletLeft += addcount*BulletInMagazine;
        }

        public float GetZoom()
        {
            if (isZoom)
            {
                return MaxZoom;
            }
            return NoZoom;
        }

        public void SetMaxZoom(float max)
        {
            MaxZoom = max;
        }

        /// <summary>
        /// Returns false without firing when ShotAvailable refuses. Otherwise the shots run on a
        /// background task and the method returns true at once.
        /// </summary>
        public bool PressShot()
        {

            if (!ShotAvailable())
            {
                return false;
            }

            isShooting = true;
            Task.Factory.StartNew(() =>
            {

                var accur = Accuracy;
                var maxAccur = Accuracy * 3;

                // Fires at least once. Automatic weapons keep firing every ShotSpeed ms while the
                // trigger is held and rounds remain. Example: the AK74 has Accuracy 3 and maxAccur
                // 9, so it sends 3, 5, 7, 9, 9 and so on.
                do
                {
                    DeductBullet(1);
                    AimView.StartAnimation(ShotAnimation,1);
                    gameSC.Sound.Play(ShotSoundID, gameSC.VolumeFX);
                    gameSC.Shot(accur,BuletsInAmmo);
                    if (accur < maxAccur)
                    {
                        accur += 2;
                    }
                    Task.Delay(ShotSpeed).Wait();
                } while (isShooting && BulletLeftinMagazine > 0 && isAutoGun);

                // Cleared here too, so the flag also drops when the magazine empties or after a
                // single shot, not only on ReleaseShot.
                isShooting = false;
            });

            return true;
        }

        /// <summary>
        /// An empty magazine plays the no-ammo sound and starts a reload when the reserve has
        /// rounds, but still refuses this shot. After that, it refuses while less than ShotSpeed
        /// has passed since the last shot or less than ReloadSpeed since the last reload.
        /// </summary>
        private bool ShotAvailable()
        {

            if (BulletLeftinMagazine <= 0)
            {
                gameSC.Sound.Play(SoundHandler.no_ammo, App.UserSettings.FxVolume);
                Task.Delay(50).Wait();
                if(BulletLeft>0)
                    ReloadAmmo();
                return false;
            }

            if (Timer.GetCurrTime() - LastShotTime < ShotSpeed)
            {
                return false;
            }
            if (Timer.GetCurrTime() - StartReloadTime < ReloadSpeed)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Also stamps LastShotTime, which ShotAvailable uses to limit the rate of fire.
        /// </summary>
        private void DeductBullet(int i)
        {
            BulletLeftinMagazine -= i;
            LastShotTime = Timer.GetCurrTime();
        }

        public void ReleaseShot()
        {
            isShooting = false;
        }

        /// <summary>
        /// Does nothing when the magazine is full, and only plays the no-ammo sound when the
        /// reserve is empty. Otherwise it tops up as far as the reserve allows: a PM with 3 loaded
        /// and 2 in reserve ends with 5 loaded and 0 left. The stamped start time makes
        /// ShotAvailable block firing for ReloadSpeed.
        /// </summary>
        public void ReloadAmmo()
        {
            if (BulletLeftinMagazine == BulletInMagazine)
                return;
            if (BulletLeftinMagazine < BulletInMagazine)
            {
                if (BulletLeft <= 0)
                {
                    gameSC.Sound.Play(SoundHandler.no_ammo, gameSC.VolumeFX);
                    return;
                }
                gameSC.Sound.Play(ReloadSoundID, gameSC.VolumeFX);
                ReloadAnimation(ReloadSpeed);
                var needed = BulletInMagazine - BulletLeftinMagazine;
                if (BulletLeft >= needed)
                {
                    BulletLeftinMagazine += needed;
                    BulletLeft -= needed;
                }
                else
                {
                    BulletLeftinMagazine += BulletLeft;
                    BulletLeft = 0;
                }
            }
            StartReloadTime = Timer.GetCurrTime();
        }

        /// <summary>
        /// Empties the weapon and returns what it held in whole magazines. That is 1 if the loaded
        /// magazine is more than half full, plus the reserve divided by capacity. Example: an AK74
        /// with 20 loaded and 65 in reserve returns 1 + 2 = 3.
        /// </summary>
        public int LoseAmmo()
        {
            var res = 0;
            if (BulletLeftinMagazine > BulletInMagazine / 2)
            {
                res = 1;
            }
            res += BulletLeft / BulletInMagazine;
            BulletLeftinMagazine = 0;
            BulletLeft = 0;
            return res;
        }

        public void OnRemove()
        {
            if(!ShowAnim)
                return;
            AimView.Animation(0, 0, 0, 600, 200, 0);
        }

        /// <summary>
        /// Works on a background task. It disposes the current images, waits 150 ms and loads this
        /// weapon's frames. It then pads the whole step to at least 500 ms before showing the
        /// resting frame. Example: if loading ends 180 ms after the start, it waits 320 ms more.
        /// </summary>
        public void OnTake()
        {
            if(!ShowAnim)
                return;
            Task.Factory.StartNew(() =>
            {
                var startTime = Timer.GetCurrTime();
                Clear();
                Task.Delay(150).Wait();
                LoadImages(imName, MaxZoom == 1f);

                var endTime = Timer.GetCurrTime() - startTime;
                var timeOut = 500 - (int)endTime;
                if (timeOut > 0)
                {
                    Task.Delay(timeOut).Wait();
                }

                gameSC.GUI.StartTaskOnMainThred(() =>
                    AimView.AnimatedShowFrame(ShotAnimation[4], 200));

            });
        }

        public void ReloadAnimation(int duration)
        {
            if(!ShowAnim)
                return;
            // The return half starts 400 ms before the reload time ends: a 2000 ms reload waits
            // 1600 ms, and the PM's 600 ms reload waits 200 ms.
            var time = duration - 400;
            Action action = () =>
            {
                if (time > 10)
                {
                    Task.Delay(time).Wait();
                }

                AimView.Animation(-50, 400, 0, 0, 200, 0);
            };
            // The action is handed to this first animation call and carries the wait and the
            // second animation.
            AimView.Animation(0, 0, -50, 400, 200, 0, action);
        }

        public void LoadImages(string name, bool isOptical)
        {
            if (gameSC == null||!ShowAnim)
            {
                Clear();
                return;
            }
            // Nine frame names, an_<name>_1 to an_<name>_9. For optical weapons, frames 6 to 9
            // (the zoom frames) are replaced by the sight image.
            var ims = new string[9];
            for (var i = 0; i < ims.Length; i++)
            {
                string imName;
                if (isOptical && i > 4)
                {
                    imName = SightImageName;
                }
                else
                {
                    imName = "an_" + name + "_" + (i + 1);
                }
                ims[i] = imName;
            }
            AimView.SetAnimation(ims, 40);
        }

        /// <summary>
        /// Disposes the shared static sight view, so it affects every weapon, then forces a garbage
        /// collection.
        /// </summary>
        public void Clear()
        {
            if (AimView != null)
            {
                AimView.Dispose();
            }
            GC.Collect();
        }
    }
}
