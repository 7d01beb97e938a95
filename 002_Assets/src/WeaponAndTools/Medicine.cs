/*
 * First aid kit. While preparing, it scans for a player and shows their name. On use it sets that
 * player's life to 100 and sends the update through the socket manager.
 */
using RenvaLia.HardwareInterfaces;
using RenvaLia.ScreenControllers;
using RenvaLia.Сonstants;

namespace RenvaLia.WeaponAndTools
{
    using SocketPaskages;
    public class Medicine:Equipment
    {
        private PlayerPack p;

        public Medicine(GameSC game, int count) : base(game, count)
        {
            name = Strings.FirstAidKit;
            AlarmImage= "medicine_shop";
            BtnImage = "first_aid";
            this.Type=EquipmentType.Medicine;
        }

        protected override void Action()
        {
            base.Action();
            if (p != null)
            {
                p.LifeLevel = 100;
                controller.GetApp.SocketManager.UpdatePlayer(controller,p);
               
            }
        }

        protected override void PrepareAction()
        {
            // When nobody is found, isCancel makes the release cancel, so Action only runs after a
            // successful scan that filled p.
            var t = controller.Scann();
            if (t != null)
            {
                alarm.Text = t.Name;
                p = new PlayerPack();
                p.Login = t.Login;
                p.Update(t);
                // Points the tap handler at this class's empty OnACTIVATE, so tapping leaves the
                // alarm shown.
                alarm.OnClick = OnACTIVATE;
                controller.ShowAlarm(alarm);
            }
            else
            {
                isCancel = true;
                alarm.Text = Strings.Nobody;
            }
            base.PrepareAction();
        }

        protected override void OnACTION_Cancel()
        {
            base.OnACTION_Cancel();

        }

        protected override void OnACTIVATE()
        { }
    }
}
