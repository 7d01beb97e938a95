/*
 * Grenade aimed by tilting the device. While the button is held, it maps the ZY tilt to a throw
 * distance between 5 and 50 m and shows it on the alarm. On release it drops a grenade BombPack at
 * that distance along the current azimuth.
 */
using System;
using System.Threading.Tasks;
using RenvaLia.Bean;
using RenvaLia.HardwareInterfaces;
using RenvaLia.PCLHelpers;
using RenvaLia.ScreenControllers;
using RenvaLia.Сonstants;

namespace RenvaLia.WeaponAndTools
{
    using SocketPaskages;

    public class GranadeF1 : Equipment
    {
        /// <summary>
        /// Last distance in metres computed while aiming; Action reads it after release.
        /// </summary>
        private int distanceDropBomb=5;
        private int distanceFrom = 5;
        private int distanceTo = 50;
        public GranadeF1(GameSC game,int count):base(game,count)
        {
            name = Strings.Granade_F1;
           AlarmImage = "granate";
            BtnImage = "granate";
            Type = EquipmentType.GrenadeF1;
            PrepareSoundID = SoundHandler.grenade_prepare;
            UseSoundID = SoundHandler.grenade_drop;
        }

        protected override void PrepareAction()
        {
            if (controller.CurrPosition.isEmty)
            {
                controller.GetApp.ShowMessage(Strings.Can_not_determine_your_position);
                isCancel = true;
                OnACTION_Cancel();
                return;
            }
            while (isPressed)
            {
                // Maps tilt to a 0..1 scale: ZY_angle -10 gives 1, 0 gives 0.5 and +10 gives 0.
                // Below 0.4 the throw is the 5 m minimum and above 0.8 the 50 m maximum; in
                // between it is linear. Example: ZY_angle -2 gives 0.6, so 5 + 0.5 × 45 = 27.5,
                // truncated to 27 m.
                var position = (float)(1.0 - ((controller.CurrGravity.ZY_angle+10) / 20f));
                if (position < 0.4 && position > 0)
                {
                    distanceDropBomb = distanceFrom;
                }
                else if (position > 0.8 && position > 0)
                {
                    distanceDropBomb = distanceTo;
                }
                else if (position == 0.5)
                {
                    distanceDropBomb = 30;
                }
                else
                {
                    var distFromFirstRange = (position - 0.4) / 0.4 * (distanceTo-distanceFrom);
                    distanceDropBomb = (int)(distanceFrom + distFromFirstRange);
                }

                var newAlarm = new GameAlarm(false, 0, distanceDropBomb + "m", AlarmImageName, OnACTIVATE);
                controller.ShowAlarm(newAlarm);
                // Refreshes the distance label about every 50 ms until OnButton_Up clears
                // isPressed.
                Task.Delay(50).Wait();
            }
        }

        protected override void Action()
        {
            base.Action();
            // The target point is distanceDropBomb metres from the current position, in the
            // azimuth direction the device faces.
            var bombPos=GeoHelper.DefineFuturePosition(controller.CurrPosition,distanceDropBomb,controller.CurrGravity.Azimuth);
            Task.Delay(100).Wait();
            controller.ShotBomb(new BombPack(bombPos,BombPack.GRANADE_F1));
            controller.ClearAlarm();
        }
    }
}
