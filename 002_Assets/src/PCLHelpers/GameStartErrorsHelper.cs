/*
 * Checks whether a match may start, and runs the dialog chain for the free-VIP video offer. Check
 * tests its conditions in a fixed order; the first one that fails shows a message, plays the error
 * sound and returns false. FreeVip, VideoLink and Email form one dialog chain. It runs in this
 * order: a video-link prompt, then an email prompt, then a text message sent through the socket.
 * The static fields App, link and cont carry state between these calls. Email uses the controller
 * stored by the most recent Check call.
 */
using System;
using System.Linq;
using RenvaLia.CrossGUI;
using RenvaLia.SocketPaskages;
using RenvaLia.ScreenControllers;
using RenvaLia.HardwareInterfaces;
using RenvaLia.Сonstants;

namespace RenvaLia.PCLHelpers
{
    public static class GameStartErrorsHelper
    {
        /// <summary>
        /// Set by Check, VideoLink and FreeVip; Email reads whichever value was stored last.
        /// </summary>
        private static AppController App;
        /// <summary>
        /// Returns true only when every check passes. Offline play has no real opponents, so an
        /// empty team is reported as missing targets rather than missing players.
        /// </summary>
        public static bool Check(AppController app, ScreenController controller)
        { 
            GamePack game = app.GameState;
            PlayerPack player = app.Player;
            App = app;
            cont = controller;

            if (game.GameScene == MatchScena.TEAMS && game.GetTeamAllPlayers(true).Count == 0)
            {
                if (app.Offline)
                {
                    app.ShowMessage(Strings.Please_add_targets);
                }
                else
                {
                    app.ShowMessage(Strings.no_players_in_the_ATO_team);
                }
                app.Sound.Play(SoundHandler.error, app.UserSettings.FxVolume);
                return false;
            }

            if (game.GameScene == MatchScena.TEAMS && game.GetTeamAllPlayers(false).Count == 0)
            {
                if (app.Offline)
                {
                    app.ShowMessage(Strings.Please_add_targets);
                }
                else
                {
                    app.ShowMessage(Strings.no_players_in_the_Terror_team);
                }
                app.Sound.Play(SoundHandler.error, app.UserSettings.FxVolume);
                return false;
            }

            // At least two entries are needed in Players, which counts the local player as well.
            if (game.Players.Count < 2)
            {
                app.ShowMessage(Strings.Opponents + " = 0");
                app.Sound.Play(SoundHandler.error, app.UserSettings.FxVolume);
                return false;
            }

            // Any role above zero needs VIP; confirming the dialog opens the purchase of item 100
            // on the controller's GUI.
            if (app.UserSettings.GameRole > 0 && !app.UserSettings.VIP)
            {
                Action ok = new Action(() =>
                {
                    controller.GUI.PurchaseItem(100);
                });
                app.NativeApp.ShowMessage(Strings.This_class_only_for_VIP + Strings.Do_you_want_VIP, ok, null, "vip");
                app.Sound.Play(SoundHandler.error, app.UserSettings.FxVolume);
                return false;
            }

            //custom collor
            foreach (PlayerPack p in game.Players)
            {
                // Only players with BarCode 1000 other than the local player are checked. In a
                // team scene only opponents on the other team count. Online, each such player must
                // already have a scanned color; otherwise the user is asked to scan colors.
                if (p.BarCode == 1000 && !player.Login.Equals(p.Login))
                {
                    if (game.GameScene != MatchScena.TEAMS || p.isCTOteam != player.isCTOteam)
                    {
                        if (!App.Offline && App.FindColor(p.Login)==null)
                        {
                            app.Sound.Play(SoundHandler.error, app.UserSettings.FxVolume);
                            app.NativeApp.ShowMessage(Strings.ScanColors, null, null, "camera");
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Video link typed by the user; Email sends it later.
        /// </summary>
        static string link;
        /// <summary>
        /// The link is stored before validation. A null text, or one shorter than 3 characters,
        /// ends the chain without asking for an email.
        /// </summary>
        public static void VideoLink(String text)
        {
            App = AppController.Instance;
            NativeGUI GUI = App.NativeApp.GetGUIcontroller();
            link = text;
            if (text == null || text.Length < 3)
            {
                return;
            }
            GUI.ShowAlert("", "Your mail: ", Email, false);
        }

        static ScreenController cont;
        /// <summary>
        /// Receives the address typed into the alert and sends the stored link to it as a text
        /// message. The message goes through the socket, using the controller from the last Check
        /// call.
        /// </summary>
        public static void Email(String text) 
        {
            MessagePack pack = new MessagePack(App.ThisUser, text,"Link to video from " + App.ThisUser.Name, link );
            App.SocketManager.SendTextMessage(cont, pack);
            App.ShowMessage("Email sent.Thanks!");
        }

        /// <summary>
        /// Does nothing unless ShowPvP is set. Otherwise it plays the win sound and shows the VIP
        /// offer, and confirming that offer opens the link prompt that leads to VideoLink.
        /// </summary>
        public static void FreeVip()
        {
            App = AppController.Instance;
            NativeGUI GUI = App.NativeApp.GetGUIcontroller();
            if (!App.ShowPvP)
            {
                return;
            }
            App.Sound.Play(SoundHandler.win, App.UserSettings.FxVolume);
            Action ok = new Action(() =>
            {
                GUI.ShowAlert("", "Link to video:", VideoLink, false);
            });
            App.NativeApp.ShowMessage(Strings.VIP_free, ok, null, "vip_free");
        }
    }

}
