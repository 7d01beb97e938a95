/*
 * Lists open games from the socket service, filters them by name and joins one after a PIN check.
 * OnUpdate asks for the games list, and RecieveGamesList keeps the full list, shows a copy and
 * then asks for the current game. RecieveGame stores the returned game state and switches to
 * StartGameSC. AllGamesList is the unfiltered source and GamesList is the displayed copy, so
 * ClickAtGame indexes what the user sees. Selected_game carries that choice to RecieveAlertResult.
 */
using RenvaLia.Bean;
using RenvaLia.CrossGUI;
using RenvaLia.HardwareInterfaces;
using RenvaLia.ScreenControllerListeners;
using RenvaLia.SocketPaskages;
using System.Collections.Generic;
using System;
using RenvaLia.Сonstants;

namespace RenvaLia.ScreenControllers
{
    public sealed class ConnectToGameSC : ScreenController
    {
        /// <summary>
        /// Unfiltered list as last received; SearchGame rebuilds the shown list from it.
        /// </summary>
        private List<GameInfo> AllGamesList;
        private List<GameInfo> GamesList;
        private GameInfo Selected_game;
        private ConnectToGameListener ConectGUI;
        public ConnectToGameSC() { }
        public ConnectToGameSC(AppController application, NativeGUI listener) : base(application)
        {
            ConectGUI = (ConnectToGameListener)listener;
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // Replaces any listener set by the constructor with the GUI controller the native app
            // holds now.
            ConectGUI = (ConnectToGameListener)App.NativeApp.GetGUIcontroller();
        }
        public override void OnUpdate()
        {
            try { 
            base.OnUpdate();
            App.SocketManager.GetGamesList(this);
             }
            catch (Exception e)
            {
            App.NativeApp.LogErrors(GetType().Name, e.Message);
            }
        }

        public override void RecieveGamesList(AllGamesPack pack)
        {
            try { 
            base.RecieveGamesList(pack);
            AllGamesList = pack.gameInfo;
            // A separate list is shown so that SearchGame can clear and refill it without losing
            // entries from AllGamesList.
            GamesList = Clone(AllGamesList);
            ConectGUI.SetViewModel(GamesList);
            App.SocketManager.GetGame(this);
                  }
            catch (Exception e)
            {
            App.NativeApp.LogErrors(GetType().Name, e.Message);
            }
        }

        public override void RecieveGame(GamePack pack)
        {
            App.GameState = pack;
            App.Offline = false;
            if (App.Sound != null)
            {
                App.Sound.Play(SoundHandler.go_go, App.UserSettings.FxVolume);
            }
            App.ShowMessage(Strings.You_in_game);
            App.NativeApp.StartScreenController(typeof(StartGameSC), false);
        }

        public void SearchGame(string name)
        {
            try
            {
                // Null or empty text restores the full list. Otherwise the match is a
                // case-insensitive substring test, so "ar" keeps "Arena" and "Bar" but not "Bay".
                if (name == null || name.Equals(""))
                    GamesList = Clone(AllGamesList);
                else
                {
                    GamesList.Clear();
                    foreach (GameInfo item in AllGamesList)
                    {
                        if (item.Name.ToLower().IndexOf(name.ToLower()) >= 0)
                            GamesList.Add(item);
                    }
                }
            } catch (Exception e)
            {
                App.NativeApp.LogErrors(GetType().Name, e.Message);
            }
            // Runs even after a logged exception, so the view shows whatever GamesList holds at
            // that point.
            ConectGUI.SetViewModel(GamesList);
        }

        public void ClickAtGame(int index)
        {
            // The index is a position in the filtered list, not in AllGamesList.
            Selected_game = GamesList[index];
            ConectGUI.ShowAlert("", Strings.Enter_pin_code, RecieveAlertResult, true);
        }
        public override void RecieveAlertResult(String text)
        {
            // The entered text must equal the stored PIN exactly. On a match the join request
            // carries the login, the selected game id, the barcode and the cached avatar.
            if (Selected_game.PinCode.Equals(text))
            {
                LocalSettings set = App.UserSettings;
                ConnectToGamePack pack = new ConnectToGamePack(set.Login, Selected_game.Id, set.MyBarCode, null);
                pack.AvatarB64 = App.MyAvatar;
                App.SocketManager.ConnectToGame(this, pack);
            }
            else
                App.ShowMessage(Strings.Wrong_pin_code);
        }

        /// <summary>
        /// Returns a new list with the same elements in the same order, or an empty list for null,
        /// so callers can change the copy without touching the source.
        /// </summary>
        public static List<GameInfo> Clone(List<GameInfo> listToClone)
        {
            List<GameInfo> cloned = new List<GameInfo>();
            if (listToClone == null)
            {
                return cloned;
            }
            foreach (GameInfo p in listToClone)
            {
                cloned.Add(p);
            }
            return cloned;
        }

        public override void ButtonDown(int ButonId)
        {
            switch (ButonId)
            {
                case ButtonID.TO_BACK:
                    App.NativeApp.StartScreenController(typeof(MainMenuSC), false);
                    return;
                default:
                    return;
            }
        }
    }
}
