/*
 * Lets the user set up, start, restart and stop a hosted match and pick its scene. OnCreate clears
 * the shared game state and loads the saved scene, and OnUpdate draws the view and asks the socket
 * service for the current game. The Recieve callbacks store or clear App.GameState and redraw. The
 * scene field drives every MatchScena passed to the view, and whether App.GameState is null
 * decides between creating and restarting a game. When a received game's creator login is not the
 * user's login, control moves to StartGameSC.
 */
using System;
using RenvaLia.CrossGUI;
using RenvaLia.SocketPaskages;
using RenvaLia.ScreenControllerListeners;
using RenvaLia.HardwareInterfaces;
using RenvaLia.Сonstants;

namespace RenvaLia.ScreenControllers
{
    public sealed class CreateGameSC : ScreenController
    {
        private CreateGameListener CreateGUI;

        /// <summary>
        /// Scene index, kept in 0 to 3 by CHANGE_SCENE; it is loaded from UserSettings.GameType and
        /// saved back to it when a game is created.
        /// </summary>
        private int scene;

        public CreateGameSC() { }
        /// <summary>
        /// The listener argument is not used; OnCreate reads the GUI controller from the native app
        /// instead.
        /// </summary>
        public CreateGameSC(AppController application, CreateGameListener listener) : base(application)
        {
            OnCreate();
        }
        public override void OnCreate()
        {
            base.OnCreate();
            CreateGUI = (CreateGameListener)App.NativeApp.GetGUIcontroller();
            App.GameState = null;
            scene = App.UserSettings.GameType;
        }

        public void GameNameChange(string text)
        {
            App.UserSettings.DefaultGameName = text;
            App.SaveSettings();
        }

        public void UserBarodeChange(string text)
        {
            try
            {
                // Any parse failure stores 0 instead, for example "abc", null, or "40000", which
                // overflows a short. The settings are saved either way.
                App.UserSettings.MyBarCode = short.Parse(text);
            }
            catch (Exception)
            {
                App.UserSettings.MyBarCode = 0;
            }
            App.SaveSettings();
        }

        public override void OnUpdate()
        {
            try { 
            if (App.GameState != null)
            {
                CreateGUI.SetViewModel(App.GameState, App.UserSettings, new MatchScena(scene));
            }
            else
            {
                CreateGUI.SetViewModel(null, App.UserSettings, new MatchScena(scene));
            }
            App.SocketManager.GetGame(this);
              }
            catch (Exception e)
            {
            App.NativeApp.LogErrors(GetType().Name, e.Message);
            }

        }

        public override void ButtonDown(int ButonId)
        {
            switch (ButonId)
            {
                case ButtonID.TO_BACK:
                    App.NativeApp.StartScreenController(typeof(MainMenuSC), false);
                    break;
                case ButtonID.START_GAME:
                    CreateGame();
                    break;
                case ButtonID.STOP_GAME:
                    App.SocketManager.StopGame(this);
                    break;
                case ButtonID.TO_PLAY:
                    App.NativeApp.StartScreenController(typeof(StartGameSC), false);
                    break;
                case ButtonID.CHANGE_SCENE:
                    // Cycles 0, 1, 2, 3 and back to 0: at 3 the test is true and the index wraps.
                    if (scene > 2)
                        scene = 0;
                    else
                        scene++;
                    App.Sound.Play(SoundHandler.next_equip, App.UserSettings.FxVolume);
                    CreateGUI.SetViewModel(App.GameState, App.UserSettings, new MatchScena(scene));
                    break;
            }
        }

        private void CreateGame()
        {
            // Scenes 2 and 3 need VIP. Other users get an offer to buy it plus an error sound, and
            // no request is sent.
            if (!App.UserSettings.VIP && scene > 1)
            {
                Action act = new Action(() =>
                {
                    CreateGUI.PurchaseItem(100);
                }
                );
                ((NativwApp)App.NativeApp).ShowMessage(Strings.Option_only_for_VIP + Strings.Do_you_want_VIP, act, null, "vip");
                App.Sound.Play(SoundHandler.error, App.UserSettings.FxVolume);
                return;
            }
            // With no current game a new one is created and the chosen scene is saved as the
            // default; with a game already held, the server is asked to restart it.
            if (App.GameState == null)
            {
                CreateGamePack pack = new CreateGamePack(App.UserSettings.DefaultGameName, 0, scene, App.UserSettings.MyBarCode, null);
                pack.AvatarB64 = App.MyAvatar;
                App.SocketManager.CreateNewGame(this, pack);
                App.UserSettings.GameType = scene;
                App.SaveSettings();
            }
            else
            {
                App.SocketManager.RestartGame(this);
            }
        }

        public override void RecieveGame(GamePack pack)
        {
            // Checked before the assignment below, because after it the test could no longer tell
            // a new game from a restart.
            if (App.GameState == null)
                App.NativeApp.ShowMessage(Strings.Game_created);
            else
                App.NativeApp.ShowMessage(Strings.Game_restarted);
            App.GameState = pack;
            App.Offline = false;
            if (App.Sound != null)
            {
                App.Sound.Play(SoundHandler.go_go, App.UserSettings.FxVolume);
            }
            CreateGUI.SetViewModel(App.GameState, App.UserSettings, new MatchScena(pack.GameScene));
            if (!pack.CreatorLogin.Equals(App.UserSettings.Login))
            {
                App.NativeApp.StartScreenController(typeof(StartGameSC), false);
            }
        }

        public override void RecieveGameUpdate(GamePack pack)
        {
            // Merges the update into the held state rather than replacing it, then follows the
            // server's scene.
            App.GameState.Update(pack, App.Player.Login, null);
            scene = pack.GameScene;
            CreateGUI.SetViewModel(App.GameState, App.UserSettings, new MatchScena(scene));
            if (!pack.CreatorLogin.Equals(App.UserSettings.Login))
            {
                App.NativeApp.StartScreenController(typeof(StartGameSC), false);
            }
        }

        public override void RecieveError(ErrorPack pack)
        {

            // Error type 5 clears the game and reports it stopped, type 3 clears it without a
            // message, and other types leave the state unchanged.
            if (pack.Type == 5)
            {
                App.GameState = null;
                App.ShowMessage(Strings.Game_stoped);
                CreateGUI.SetViewModel(App.GameState, App.UserSettings, new MatchScena(scene));
            }
            else if (pack.Type == 3)
            {
                App.GameState = null;
                CreateGUI.SetViewModel(App.GameState, App.UserSettings, new MatchScena(scene));
            }

        }


        public override void RecieveUser(UserPack pack)
        {
            base.RecieveUser (pack);
            // After authorization the current game is requested again, so the view can pick up a
            // game the user already has.
            App.SocketManager.GetGame(this);
            App.ShowMessage(Strings.Authorization_Ok);
        }

        public override void Log(string log)
        {
            base.Log(log);
        }
    }
}
