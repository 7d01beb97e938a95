/*
 * Base for hold-to-use items. A press starts a background task that plays a prepare sound and
 * spins the alarm image, then shows the item's alarm and calls PrepareAction. A release either
 * cancels or, on another background task, spends one item and calls Action. Subclasses fill in
 * PrepareAction, Action, OnACTION_Cancel and OnACTIVATE. The volatile isCancel flag is shared
 * between the input thread and these tasks and decides which path a release takes, while all
 * instances drive one static GameSC.
 */
using System;
using System.Threading.Tasks;
using RenvaLia.Bean;
using RenvaLia.HardwareInterfaces;
using RenvaLia.PCLHelpers;
using RenvaLia.ScreenControllers;

namespace RenvaLia.WeaponAndTools
{
    public abstract class Equipment
    {
        public string BtnImageName => BtnImage;
        protected string BtnImage;
        public string AlarmImageName=>AlarmImage;
        protected string AlarmImage;
        protected string name;
        public string Name =>name;
        /// <summary>
        /// Volatile because worker tasks read and change it.
        /// </summary>
        protected volatile int count;
        public int Count => count;
        public int Type;

        
        protected int PrepareSoundID =  SoundHandler.get_equip;
        protected int UseSoundID =  - 1;

        protected long OnDownTime;
        protected long lastUseTime;
        protected long UseTimeInterval = 2000;
        /// <summary>
        /// Minimum hold in milliseconds, measured from when the press task starts. The spin
        /// animation alone takes at least 41 × 15 ms, about 615 ms.
        /// </summary>
        private const long prepareTime = 1000;

        /// <summary>
        /// Starts true, so a release before any press takes the cancel path. A press sets it false,
        /// and cancel, pause or use set it true again.
        /// </summary>
        protected volatile bool isCancel;
        public bool IsCancel => isCancel;
        protected bool isPressed;

        /// <summary>
        /// Static: every instance shares one controller, and each constructor or the GameSC setter
        /// replaces it for all of them.
        /// </summary>
        protected static GameSC controller;
        protected GameAlarm alarm;
        public static GameSC GameSC
        {
            set { controller = value; }
        }
        public Equipment(GameSC contr, int count)
        {
            controller = contr;
            this.count = count;
            alarm = new GameAlarm(false, 0, "", "", OnACTIVATE);
            Type = 0;
            isCancel = true;
        }

        public Equipment(GameSC gameContr, int count, int type)
        {
            controller = gameContr;
            this.count = count;
            alarm = new GameAlarm(false, 0, "", "", OnACTIVATE);
            this.Type = type;
            isCancel = true;
        }

        public void Add(int addcount)
        {
           
            count += addcount;
        }
        /// <summary>
        /// Returns at once and leaves the work to a background task. With no items left it only
        /// plays the error sound and leaves isCancel true, so the following OnButton_Up cancels.
        /// </summary>
        public void OnButton_Down()
        {
            isCancel = false;
            isPressed = true;
            if (count <= 0)
            {
                controller.Sound.Play(SoundHandler.error, controller.VolumeFX);
                isCancel = true;
                return;
            }
            // A fresh alarm per press, so text or rotation from a previous use does not carry
            // over.
            alarm = new GameAlarm(false, 0, "", "", OnACTIVATE);
            Task.Factory.StartNew(() =>
            {
               
                        controller.Sound.Play(PrepareSoundID, controller.VolumeFX);
                
                isCancel = false;

                
                // The hold timer starts here on the task, not at the tap, so OnButton_Up measures
                // from this moment.
                OnDownTime = Timer.GetCurrTime();
                alarm.ImageName = "";
                // Turns the alarm a full circle in 9-degree steps, 41 frames about 15 ms apart. It
                // checks isCancel before each frame, so a release or pause stops it early.
                for (var i = 0; i <= 360; i += 9)
                {
                    if (isCancel) { break; }
                    alarm.Rotate = i;
                    controller.ShowAlarm(alarm);
                    Task.Delay(15).Wait();
                }
                if (IsCancel)
                {
                    AppController.Instance.NativeApp.LogErrors("Alert"," canceled");
                    controller.ShowAlarm(null);
                    return;
                }

                alarm.Rotate = 0;
                alarm.ImageName = AlarmImageName;
                controller.ShowAlarm(alarm);

                // Runs on this worker thread, so a subclass may block here, for example while the
                // button is still held.
                PrepareAction();
            });
        }

        protected virtual void PrepareAction()
        {

        }

        /// <summary>
        /// A hold shorter than prepareTime cancels with an error sound, an earlier cancel only
        /// cancels, and otherwise the item is used. Example: a release 700 ms after the press task
        /// started gives 700 &lt; 1000, so it is cancelled.
        /// </summary>
        public void OnButton_Up()
        {
            isPressed = false;
            var nowDelta = Timer.GetCurrTime() - OnDownTime;
            if (nowDelta < prepareTime)
            {
                isCancel = true;
                controller.Sound.Play(SoundHandler.error, controller.VolumeFX);
                OnACTION_Cancel();
                return;
            }
            if (isCancel)
            {
                
                OnACTION_Cancel();
                return;
            }
            


            controller.ShowAlarm(null);
            lastUseTime = Timer.GetCurrTime();
            Task.Factory.StartNew(() =>
            {
                count--;
                if(count<0)
                    count = 0;
                controller.Sound.Play(UseSoundID, controller.VolumeFX);
                // Back to the idle state before Action, so the next press starts clean.
                isCancel = true;
                Action();
            });

        }

        protected virtual void Action()
        {

        }

        /// <summary>
        /// Clears the alarm and passes the current gravity reading back to the controller.
        /// </summary>
        protected virtual void OnACTION_Cancel()
        {
            controller.ShowAlarm(null);
            controller.OnGravityChanged(controller.CurrGravity);
        }

        /// <summary>
        /// Default tap handler for the alarm; Medicine and MinePMN3 replace it with an empty one.
        /// </summary>
        protected virtual void OnACTIVATE()
        {
            controller.ClearAlarm();
        }

        public virtual void OnUpdate()
        {
            
        }
        /// <summary>
        /// Called when the player switches away: isCancel stops the spin loop and makes the next
        /// release cancel.
        /// </summary>
        public virtual void OnPause()
        {
            isCancel = true;
        }

       

    }
}
