/*
 * Equipment item that places a bomb at the player's position and keeps showing an alarm for it
 * until it is cancelled or activated. PrepareAction cancels the item when the current position is
 * empty. Action creates the bomb and calls OnUpdate, which starts a background loop that rebuilds
 * the alarm every 40 ms from the bomb, the current position and the azimuth, and wires the alarm's
 * click to OnACTIVATE. Setting isCancel stops that loop. OnACTIVATE cancels, hands the bomb to
 * ShotBomb, clears the bomb field and clears the alarm.
 */
using System;
using RenvaLia;
using System.Threading.Tasks;
using RenvaLia.HardwareInterfaces;
using RenvaLia.PCLHelpers;
using RenvaLia.Сonstants;
using RenvaLia.SocketPaskages;

namespace RenvaLia.WeaponAndTools
{
    public sealed class LandMine : Equipment
    {
        BombPack bomb;
        public LandMine(ScreenControllers.GameSC game, int count)
            : base(game, count)
        {
            name = Strings.Land_mine;
            AlarmImage = BtnImage = "n_mine_bomb";
            Type = EquipmentType.LandMine;
            PrepareSoundID = SoundHandler.get_equip;
            UseSoundID = SoundHandler.zoom;
        }

        protected override void PrepareAction()
        {
            base.PrepareAction();

            // With no known position no bomb can be placed, so the item is cancelled and bomb is
            // cleared; a later OnUpdate then returns before starting any loop.
            if (controller.CurrPosition.isEmty)
            {
                controller.GetApp.ShowMessage(Strings.Can_not_determine_your_position);
                isCancel = true;
                OnACTION_Cancel();
                bomb = null;
                return;
            }
        }

        protected sealed override void Action()
        {
            base.Action();
            bomb = new BombPack(controller.GetMyPosition(), BombPack.RADIO_CONTROL_LANDMINE);
            OnUpdate();
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            if (bomb == null)
                return;

            Task.Factory.StartNew(() =>
            {
                isCancel = false;

                while (!isCancel)
                {
                    alarm = PCLHelpers.GeoHelper.GetBombAlarm(bomb, controller.GetMyPosition(), controller.CurrGravity.Azimuth);
                    alarm.IsDanger = false;
                    alarm.OnClick = OnACTIVATE;
                    controller.ShowAlarm(alarm);
                    // Blocking the pool thread for 40 ms gives about 25 alarm refreshes per
                    // second.
                    Task.Delay(40).Wait();
                }
                controller.ShowAlarm(null);

            });
        }

        protected sealed override void OnACTION_Cancel()
        {
            base.OnACTION_Cancel();
            controller.ShowAlarm(null);
            isCancel = true;
        }

        protected sealed override void OnACTIVATE()
        {
            OnACTION_Cancel();
            controller.ShotBomb(bomb);
            bomb = null;
            controller.ClearAlarm();
        }

    }
}
