/*
 * Runs the main menu: it wires touch handlers, keeps the socket connection and hardware running,
 * shows the user's profile and routes to the training, create, connect, settings and shop screens.
 * OnCreate sets labels and handlers, then saves settings, starts hardware, connects and loads the
 * avatar. OnUpdate makes this screen the socket listener each time it is shown and refreshes the
 * profile, and RecieveUser fills the view once the server returns a user. Profile and visibility
 * changes are posted through GUI.StartTaskOnMainThred, so they can be requested from other
 * threads. OnExit tears down the shared socket, gun and sound objects that CheckConnection and
 * OnUpdate rely on.
 */
using RenvaLia.Bean;
using RenvaLia.CrossGUI;
using RenvaLia.HardwareInterfaces;
using RenvaLia.ScreenControllerListeners;
using System.Threading.Tasks;
using System;
using RenvaLia.Сonstants;
using RenvaLia.SocketPaskages;

namespace RenvaLia.ScreenControllers
{
    public sealed class MainMenuSC : ScreenController
    {

        private CrossImageView ivToStartGame, ivToCreateGame, ivToConnectToGame,
            ivToProfileSettings, ivHowToPlay, ivBuyVip, imageMoney, ivRank;
        private CrossTextLabel labelRankName, labelUserName, labelPoints, labelMoney;
        private CrossImageButton buttonBack;
        private CrossTextLabel labelTraining, labelCreate, labelConnect ,labelSettings, labelHowToPlay;


        public MainMenuSC()
        {
            GUI = App.NativeApp.GetGUIcontroller();
            InitGUI(GUI);
        }

        public MainMenuSC(AppController application) : base(application)
        {
            OnCreate();
        }

        public override void OnCreate()
        {
            base.OnCreate();
            SetTranslate();

            // Images and text labels both route through ButtonDown, so each menu action has one
            // code path.
            ivToStartGame.OnTouchDown(() => { ButtonDown(ButtonID.TO_TRANING); });
            ivToCreateGame.OnTouchDown(() => { ButtonDown(ButtonID.TO_CREATE_GAME); });
            ivToConnectToGame.OnTouchDown(() => { ButtonDown(ButtonID.TO_CONNECT_TO_GAME); });
            ivToProfileSettings.OnTouchDown(() => { ButtonDown(ButtonID.TO_SETTINGS); });
            imageMoney.OnTouchDown(() => { ButtonDown(ButtonID.TO_SHOP); });
            ivHowToPlay.OnTouchDown(() => 
            {App.ShowManual(null, null); });
            // Back saves settings before stopping the app so current changes are kept.
            buttonBack.OnTouchDown(() => { App.SaveSettings(); App.NativeApp.StopApp(); });
            labelUserName.OnTouchDown(OnClickName);
            labelRankName.OnTouchDown(OnClickName);

            // An exception in any step below is logged and skips the remaining steps, such as
            // avatar loading and multiplayer hiding.
            try
            {
                App.SaveSettings();
                App.InitHardware(this);
                CheckConnection();
                string image = App.NativeApp.GetString("avatarimg");
                // An empty or missing stored avatar clears MyAvatar, so later create and join
                // requests carry a null avatar.
                if (image != null && !image.Equals(""))
                {
                    App.AddAvatar(new AvatarPack(App.UserSettings.Login, image));
                    App.MyAvatar = image;
                }
                else
                {
                    App.MyAvatar = null;
                }

                // On Android the multiplayer entries stay visible; elsewhere they follow
                // App.ShowPvP.
                if (!DeviceInfo.IsAndroid)
                {
                    HideMultiPlayer(!App.ShowPvP);
                }
            }
            catch (Exception e)
            {
                App.NativeApp.LogErrors(GetType().Name, e.Message);
            }
        }

        private void CheckConnection()
        {
            // Three cases. A socket service with no user reconnects with the current settings. No
            // service at all creates a new one for the saved server URL with this screen as
            // listener. A service and a user both present only switch the listener to this screen.
            if (App.SocketManager == null || App.ThisUser == null)
            {
                if(App.SocketManager != null)
                    App.SocketManager.Reconnect(App.UserSettings);
                else
                    App.SocketManager = new SocketAPI.SocketService(App.NativeApp.GetSocketClient(App.UserSettings.ServerURL), this, App.UserSettings);
            }
            else
            {
                App.SocketManager.SetListener(this);
            }
        }

        public override void ButtonDown(int ButonId)
        {
            try { 
            switch (ButonId)
            {
                case ButtonID.TO_TRANING:
                    App.CreateTrainingGame();
                    App.NativeApp.StartScreenController(typeof(StartGameSC), false);
                    break;
                case ButtonID.TO_CREATE_GAME:
                    // Create and connect need an authorized connection; without one the user is
                    // told and a reconnect is started instead of navigating.
                    if (App.SocketManager == null || !App.SocketManager.IsAuthorizedNow() )
                    {
                        App.ShowMessage(Strings.No_connection_to_server);
                        App.SocketManager.Reconnect(App.UserSettings);
                        return;
                    }
                    // With PvP shown and no barcode set (0), the user gets a message with an
                    // action that opens the website, plus an error sound, instead of the next
                    // screen.
                    if (App.UserSettings.MyBarCode == 0 && App.ShowPvP)
                    {
                        Action act3 = new Action(() =>
                        {
                            GUI.OpenURL("http://dalrimex.com/");
                        }
                        );
                        App.NativeApp.ShowMessage(Strings.To_start_a_battle, act3, null, "sergant");
                        App.Sound.Play(SoundHandler.error, App.UserSettings.FxVolume);
                    }
                    else
                        App.NativeApp.StartScreenController(typeof(CreateGameSC), false);
                    break;
                case ButtonID.TO_CONNECT_TO_GAME:
                    if (App.SocketManager == null || !App.SocketManager.IsAuthorizedNow())
                    {
                        App.ShowMessage(Strings.No_connection_to_server);
                        App.SocketManager.Reconnect(App.UserSettings);
                        return;
                    }
                    if (App.UserSettings.MyBarCode == 0 && App.ShowPvP)
                    {
                        Action act3 = new Action(() =>
                        {
                            GUI.OpenURL("http://dalrimex.com/");
                        }
                        );
                        App.NativeApp.ShowMessage(Strings.To_start_a_battle, act3, null, "sergant");
                        App.Sound.Play(SoundHandler.error, App.UserSettings.FxVolume);
                    }
                    else
                        App.NativeApp.StartScreenController(typeof(ConnectToGameSC), false);
                    break;
                case ButtonID.TO_SETTINGS:
                    App.NativeApp.StartScreenController(typeof(ProfileSettingsSC), false);
                    break;
                case ButtonID.TO_SHOP:
                    if (App.SocketManager == null || !App.SocketManager.IsAuthorizedNow())
                    {
                        App.ShowMessage(Strings.No_connection_to_server);
                        App.SocketManager.Reconnect(App.UserSettings);
                        return;
                    }
                    App.NativeApp.StartScreenController(typeof(ShopSC), false);
                    break;
            }
            }
            catch (Exception e)
            {
             App.NativeApp.LogErrors(GetType().Name, e.Message);
            }
        }

        /// <summary>
        /// Shows the raw hardware button id as a message and takes no other action.
        /// </summary>
        public override void HardwareButtonDown(int ButonId)
        {

            App.ShowMessage(ButonId.ToString());
        }

        public override void RecieveUser(UserPack pack)
        {
            try {
                base.RecieveUser(pack);
            SetViewModel(pack);
            App.ShowMessage(Strings.Authorization_Ok);
                // Posted to the main thread like the other view changes made from this callback.
                GUI.StartTaskOnMainThred(() => { HideMultiPlayer(!App.ShowPvP); });
                // A server version above DeviceInfo.Ver prompts an update, with an action that
                // opens the update link.
                if (pack.Ver > DeviceInfo.Ver)
                {
                    Action act3 = new Action(() =>
                    {
                        GUI.OpenURL(Strings.Update_Ver_link);
                    }
                    );
                    App.NativeApp.ShowMessage("Please update version!", act3, null, "restart");
                }
                // Both hint actions clear ShowHint, so later calls skip the hint once the user
                // answers; the first action also opens the website. The short delay blocks the
                // calling thread before the manual is shown.
                if (App.UserSettings.ShowHint && App.ShowPvP)
                {
                    Action act1 = new Action(() =>
                    {
                            App.UserSettings.ShowHint = false;
                            GUI.OpenURL("http://dalrimex.com/");
                        }
                    );
                    Action act2 = new Action(() =>
                    {
                            App.UserSettings.ShowHint = false;
                        }
                    );
                    Task.Delay(100).Wait();
                    App.ShowManual(act1, act2);
                }
            }
            catch (Exception e)
            {
                App.NativeApp.LogErrors(GetType().Name, e.Message);
            }
        }

        public override void OnUpdate()
        {
            try { 
            base.OnUpdate();
            // Returning to the menu discards any held game state and makes this screen the socket
            // listener again.
            App.GameState = null;
            App.SocketManager.SetListener(this);
            // The gun is started only when it exists and is not already connected.
            if (App.BluetoothGun != null && !App.BluetoothGun.IsConnected())
                App.BluetoothGun.Start(App.UserSettings.ARPin);
            if (App.ThisUser != null)
                SetViewModel(App.ThisUser);
            if (App.SocketManager.IsAuthorizedNow())
            {

                // Runs as a separate task. A local name that differs from the server's user name
                // triggers a reconnect with the new settings; otherwise the connection is checked.
                Task.Factory.StartNew(() =>
                {
                    if (!App.UserSettings.Name.Equals(App.ThisUser.Name))
                    {
                        App.SocketManager.Reconnect(App.UserSettings);
                        return;
                    }
                    App.SocketManager.CheckConnection(this);
                }
                );
            }
            App.CheckRating();
            }
            catch (Exception e)
            {
            App.NativeApp.LogErrors(GetType().Name, e.Message);
            }
        }

        public void SetViewModel(UserPack user)
        {
            // A null user becomes a placeholder with the local name, and an empty name is filled
            // from settings; in that case the passed pack itself is changed.
            if (user == null)
            {
                user = new UserPack();
                user.Name = App.UserSettings.Name;
                
            }
            else if (user.Name == null || user.Name.Equals(""))
            {
                user.Name = App.UserSettings.Name;
            }
            
            GUI.StartTaskOnMainThred(() => 
            {
                labelUserName.SetText(user.Name);
                labelMoney.SetText(user.Money.ToString());
                labelPoints.SetText(user.Points.ToString());

                ivRank.SetImage(RankImages.GetImageName(user.Rank));
                // The VIP suffix comes from local settings, while the buy-VIP image below follows
                // user.Vip.
                string vip = App.UserSettings.VIP ? " VIP" : "";
                labelRankName.SetText(Strings.GetRankName((short)user.Rank) + vip);

                // Only non-VIP users get the purchase handler on the VIP image.
                if (!user.Vip)
                {
                    ivBuyVip.SetImage("vip_buy");
                    ivBuyVip.OnTouchDown(()  => { GUI.PurchaseItem(100); });
                }
                else
                {
                    ivBuyVip.SetImage("vip");
                }
            });
        }

        public void SetTranslate()
        {
            labelTraining.Text = Strings.TrainingBtn.ToUpper();
            labelCreate.Text = Strings.CreateGameBtn.ToUpper();
            labelSettings.Text = Strings.SettingsBtn.ToUpper();
            labelConnect.Text = Strings.ConectToGameBtn.ToUpper();

            // The how-to-play label gets text and a handler only on Android.
            if (DeviceInfo.IsAndroid)
            {
                labelHowToPlay.Text = Strings.How_to_play.ToUpper();
            }

            labelTraining.OnTouchDown(() => { ButtonDown(ButtonID.TO_TRANING); });
            labelCreate.OnTouchDown(() => { ButtonDown(ButtonID.TO_CREATE_GAME); });
            labelConnect.OnTouchDown(() => { ButtonDown(ButtonID.TO_CONNECT_TO_GAME); });
            labelSettings.OnTouchDown(() => { ButtonDown(ButtonID.TO_SETTINGS); });
            if (DeviceInfo.IsAndroid)
            {
                labelHowToPlay.OnTouchDown(() => { App.ShowManual(null, null); });
            }
        }

        public override void OnExit()
        {
            base.OnExit();
             // Stops the socket, gun and sound, saves settings and then nulls the shared
             // references, so the next CheckConnection builds a new socket service. An exception
             // partway through skips the remaining steps.
             try { 
            App.SocketManager.Stop();
            if (App.BluetoothGun != null)
                App.BluetoothGun.Stop();
            App.Sound.Stop();

            App.SaveSettings();
            App.GameState = null;
            App.SocketManager = null;
            App.BluetoothGun = null;
            App.Sound = null;
           
             }
            catch (Exception e)
            {
            App.NativeApp.LogErrors(GetType().Name, e.Message);
            }
        }

        public void OnClickName()
        {
            GUI.ShowAlert(App.UserSettings.Name, Strings.Name, OnChangeName, false);
        }

        public void OnChangeName(string name)
        {
            // An unchanged name returns without reconnecting; a new name is stored and the
            // connection is rebuilt with it.
            if (App.UserSettings.Name.Equals(name))
                return;
            App.UserSettings.Name = name;
            App.SocketManager.Reconnect(App.UserSettings);
        }

        public void HideMultiPlayer(bool hide)
        {
            // On Android nothing is hidden. Elsewhere nine widgets are shown or hidden together:
            // three labels, three images and three icons found by name.
            if (DeviceInfo.IsAndroid)
            {
                return;
            }
            GUI.FindTextLabel("labelCreate").Show(!hide);
            GUI.FindTextLabel("labelConnect").Show(!hide);
            GUI.FindTextLabel("labelHowToPlay").Show(!hide);
            ivToCreateGame.Show(!hide);
            ivToConnectToGame.Show(!hide);
            ivHowToPlay.Show(!hide);
            GUI.FindImageView("iconCreate").Show(!hide);
            GUI.FindImageView("iconConnect").Show(!hide);
            GUI.FindImageView("iconHowToPlay").Show(!hide);
        }
    }
}
