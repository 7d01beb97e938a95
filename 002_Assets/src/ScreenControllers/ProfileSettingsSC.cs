/*
 * Settings screen controller that applies, resets and redisplays the user's local settings through
 * a listener view, and passes hardware keys on to it. OnCreate replaces the listener given to the
 * constructor with the current GUI controller and registers with the Bluetooth gun so its key
 * presses arrive here. OnUpdate pushes App.UserSettings to the view on every update, so changes
 * made by SaveSettings or ResetSettings appear there.
 */
using System;
using RenvaLia.ScreenControllerListeners;
using RenvaLia.Bean;
using RenvaLia.CrossGUI;
using RenvaLia.Сonstants;

namespace RenvaLia.ScreenControllers
{
    public class ProfileSettingsSC : ScreenController
    {
        ProfilteSettingsListener SettGUI;


        public ProfileSettingsSC ()
        {
        }
		public ProfileSettingsSC(AppController application, ProfilteSettingsListener listener): base(application)
        {
            SettGUI = listener;
        }
        #region Life Cycle
        public override void OnCreate()
        {
            base.OnCreate();
            // Throws InvalidCastException when the current GUI controller does not implement
            // ProfilteSettingsListener.
            SettGUI = (ProfilteSettingsListener)App.NativeApp.GetGUIcontroller();


            if (App.BluetoothGun != null)
            {
                App.BluetoothGun.SetScreenController(this);
            }

        }

        #endregion
        #region Functionality
        public void SaveSettings(LocalSettings settings)
        {
            
            App.UserSettings = settings;

            // settings is already App.UserSettings here, so this compares the live socket's URL
            // and the current user's name against the new values; a null manager or null user also
            // counts as a change.
            if (App.SocketManager == null || !App.SocketManager.ServerURL.Equals(App.UserSettings.ServerURL) || App.ThisUser == null || !App.UserSettings.Name.Equals(App.ThisUser.Name))
            {

                    App.NativeApp.LogErrors(" Settings Socket ", "recconect");
                // With no socket manager the change is only logged.
                if (App.SocketManager != null)
                {
                    App.SocketManager.Reconnect(App.UserSettings);
                }
            }
		}
        public void ResetSettings()
        {
            App.UserSettings.Reset();
            // The reset values are saved before the view is refreshed with them.
            App.SaveSettings();
            SettGUI.SetViewModel(App.UserSettings);
        }

        #endregion

        public override void ButtonDown(int ButonId)
        {
            
            switch (ButonId)
            {
                case ButtonID.TO_BACK:
                    SettGUI.GoToMainMenu();
                    break;


                case ButtonID.RESET_SETT:
                    ResetSettings();
                    break;

                default:
                    break;
            }
        }
        public override void HardwareButtonDown(int ButonId)
        {
            SettGUI.OnBluetothKeyDown(ButonId);
        }


        public override void OnUpdate()
        {
            base.OnUpdate();
            SettGUI.SetViewModel(App.UserSettings);
        }


    }
}
