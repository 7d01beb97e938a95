/*
 * Mine that needs a known position. Preparation cancels with a message when none is available, and
 * use places a PMN3 BombPack at the player's position and shows a notice.
 */
using RenvaLia.HardwareInterfaces;
using RenvaLia.ScreenControllers;
using RenvaLia.Сonstants;

namespace RenvaLia.WeaponAndTools
{
    using SocketPaskages;

    public class MinePMN3:Equipment
    {
        public MinePMN3(GameSC game,int count):base(game,count)
        {
            name = Strings.Mine_PMN3;
            AlarmImage= "mine_s";
            BtnImage= "mine_s";
            Type = EquipmentType.MinePMN3;
            PrepareSoundID = SoundHandler.get_equip;
            UseSoundID = SoundHandler.zoom;
        }

        protected override void Action()
        {
            base.Action();
            // Takes GetMyPosition at release time, not the CurrPosition checked during
            // preparation.
            controller.ShotBomb(new BombPack(controller.GetMyPosition(),BombPack.MINE_PMN3));
            controller.GetApp.ShowMessage(Strings.The_mine_will_be_activated);
        }

        protected override void PrepareAction()
        {
            base.PrepareAction();
            if (controller.CurrPosition.isEmty)
            {
                controller.GetApp.ShowMessage(Strings.Can_not_determine_your_position);
                isCancel = true;
                 OnACTION_Cancel();
                return;
            }
        }

        protected override void OnACTION_Cancel()
        {
            base.OnACTION_Cancel();

        }

        /// <summary>
        /// Empty, so a tap on the alarm leaves it in place instead of clearing it.
        /// </summary>
        protected override void OnACTIVATE()
        { }
    }
}
