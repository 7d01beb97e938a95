/*
 * Screen controller for the pre-match lobby. It shows the game name, team, role, win count, player
 * table and a preview of the loadout. It lets the user switch team or role, open the shop, delete
 * players, add offline targets and assign custom colors by scanning, and start or leave the match.
 * Server callbacks merge incoming packs into App.GameState and then call SetViewModel, which
 * redraws everything on the main thread. Both scanner flows share the isScanerStarted flag and the
 * OnScanResult delegate, which is pointed at AddTarget or OnCollorScan just before the scanner
 * starts.
 */
using RenvaLia.Bean;
using System;
using System.Collections.Generic;
using RenvaLia.ScreenControllerListeners;
using RenvaLia.HardwareInterfaces;
using RenvaLia.SocketPaskages;
using RenvaLia.CrossGUI;
using RenvaLia.Сonstants;
using RenvaLia.SocketAPI;
using RenvaLia.WeaponAndTools;
using RenvaLia.PCLHelpers;

namespace RenvaLia.ScreenControllers
{
    public sealed class StartGameSC : ScreenController
    {
        private StartGameListener StartGUI;
        /// <summary>
        /// Guards against opening a second scanner. It is set when a scan starts and cleared by the
        /// scan callbacks and by OnUpdate.
        /// </summary>
        private bool isScanerStarted = false;
        /// <summary>
        /// Preview loadout built from the selected role; it is shown when the player is not active
        /// in a running game.
        /// </summary>
        private WeaponAndToolsControll weapons;
        private CrossTextLabel textViewGameName;
        private CrossTextLabel textViewTeamName;
        private CrossTextLabel textViewWins;
        private CrossTextLabel tvRoleName;
        private CrossTextLabel textViewPlayers;
        private CrossTextLabel textViewBarcode;
        private CrossTextLabel textViewScore;
        private CrossTextLabel textViewColor;
        private CrossTextLabel textViewReady;
        private CrossImageButton buttonBack;
        private CrossImageButton buttonInGame;
        private CrossImageView buttonTeam;
        private CrossImageView buttonRole;
        private CrossImageButton buttonShop;
        private CrossImageButton buttonAddTarget;
        private CrossTextLabel textViewAmmo;
        private CrossImageView buttonWeapon;
        private CrossTextLabel textViewAmmo2;
        private CrossImageView buttonWeapon2;
        private CrossTextLabel textViewAmmo3;
        private CrossImageView buttonWeapon3;
        private CrossTextLabel textViewAmmo4;
        private CrossImageView buttonWeapon4;
        private CrossTable tablePlayers;
        private PlayersTableController TableControllerPlayers;

        /// <summary>
        /// Takes the GUI from the native app and lets InitGUI bind the controls. OnCreate wires
        /// those controls, so they must be bound first.
        /// </summary>
        public StartGameSC() 
        {
            StartGUI = (StartGameListener)App.NativeApp.GetGUIcontroller();
            InitGUI(StartGUI);
        }
        /// <summary>
        /// The listener argument is not stored here. StartGUI is set through SetGUI before scanner
        /// or view-model calls use it.
        /// </summary>
        public StartGameSC(AppController application, StartGameListener listener) : base(application)
        {
            OnCreate();
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // Routes Bluetooth gun input to this screen so its buttons arrive through ButtonDown.
            if (App.BluetoothGun != null)
            {
                App.BluetoothGun.SetScreenController(this);
            }

            weapons = new WeaponAndToolsControll();

            // With no user object yet, one is built from the saved login settings so later code
            // can read ThisUser.
            if (App.ThisUser == null)
            {
                LocalSettings s = App.UserSettings;
                App.ThisUser = new UserPack(s.Login, s.Password, s.Name, 0, s.Points, s.Coins, 0);
            }
            TranslateGUI();

            buttonBack.OnTouchDown(new Action(() => { ButtonDown(ButtonID.TO_BACK); }));
            buttonInGame.OnTouchDown(new Action(() => { ButtonDown(ButtonID.TO_PLAY); }));
            buttonTeam.OnTouchDown(new Action(() => { ButtonDown(ButtonID.CHANGE_TEAM); }));
            buttonRole.OnTouchDown(new Action(() => { ButtonDown(ButtonID.CHANGE_ROLE); }));
            buttonShop.OnTouchDown(new Action(() => {
                if (App.Sound != null)
                {
                    App.Sound.Play(SoundHandler.next_equip, App.UserSettings.FxVolume);
                }
                App.NativeApp.StartScreenController(typeof(ShopSC), false);
            }));
            buttonAddTarget.OnTouchDown(new Action(() => { ButtonDown(ButtonID.ADD_TARGET); }));
            // Adding targets by scan is only offered in offline training.
            buttonAddTarget.Show(App.Offline);

            // The table starts empty; SetViewModel fills it from game.Players.
            TableControllerPlayers = new PlayersTableController(this, tablePlayers, "player_item", new List<PlayerPack>(0));
        }

        public void SetGUI(StartGameListener gui) 
        {
            StartGUI = gui;
        }

        public sealed override void OnUpdate()
        {
            try 
            {
                // Resetting the flag here means that a scanner left open on an earlier visit no
                // longer blocks new scans.
                isScanerStarted = false;
                if (App.Offline && App.GameState == null)
                {
                    App.CreateTrainingGame();
                }

                if (App.Offline && App.Player != null) 
                {
                    // Offline the local player is never active, so the branch below always shows
                    // the preview loadout for the selected role.
                    App.Player.isActive = false;
                }

                if (!App.Offline)
                {
                    // The update request is only sent once the connection is confirmed. Its answer
                    // arrives in RecieveGameUpdate, which redraws the screen.
                    App.SocketManager.CheckConnection(this, delegate { App.SocketManager.GetGameUpdate(this); });
                }
                SetViewModel(App.GameState, App.UserSettings, App.Offline);
                if (App.Player.isActive)
                {
                    ShowWeapon(App.WeaponAndTools);
                }
                else 
                {
                    weapons.InitWeapon(null,App.UserSettings.GameRole,App.ThisUser);
                    ShowWeapon(weapons);
                }

                if (App.FirstStart == true)
                {
                    App.Sound.Play(SoundHandler.win, App.UserSettings.FxVolume);
                    // FirstStart is cleared only when the message is confirmed, so the hint
                    // returns on each update until then.
                    App.NativeApp.ShowMessage(Strings.BottlesShooting, new Action(() => { App.FirstStart = false; }), null, "botles");
                }

                App.CheckRating();
       
                if(!App.Offline)
                {
                    App.GameState.CheckAvatars(this);
                }
            }
            catch (Exception e) 
            {
                App.NativeApp.LogErrors(GetType().Name, e.Message);
            }            
        }

        /// <summary>
        /// Every exception is logged under this class name rather than thrown. NEXT and PREV weapon
        /// map to the role switch, and NEXT and PREV equip map to the team switch, so hardware
        /// buttons can drive the same actions.
        /// </summary>
        public sealed override void ButtonDown(int ButonId)
        {
            try
            {
                switch (ButonId) 
                {
                    case ButtonID.TO_BACK:
                        // The game's creator goes back without confirmation and without an exit
                        // request; other players must confirm, and confirmation leads to
                        // RecieveAlertResult(true).
                        if (App.GameState.CreatorLogin.Equals(App.UserSettings.Login))
                        {
                            ToBack();
                            return;
                        }
                        Action ok = new Action(() => 
                        {
                            RecieveAlertResult(true);
                        });
                        App.NativeApp.ShowMessage(Strings.mes_you_want_logout_from_game, ok, null, "exit_game");
                        break; 
                    case ButtonID.TO_PLAY:
                        if (GameStartErrorsHelper.Check(App, this))
                        {
                            App.NativeApp.StartScreenController(typeof(GameSC));
                        }                        
                        // Settings are saved even when Check refuses the start.
                        App.SaveSettings();
                        break;
                    case ButtonID.SHOT_DOWN:
                        if (GameStartErrorsHelper.Check(App, this))
                        {
                            App.NativeApp.StartScreenController(typeof(GameSC));
                        }
                        App.SaveSettings();
                        break;
                    case ButtonID.CHANGE_ROLE:
                        ChangeRole();
                        break;
                    case ButtonID.CHANGE_TEAM:
                        ChangeTeam();
                        break;
                    case ButtonID.NEXT_WEAPON:
                        ChangeRole();
                        break;
                    case ButtonID.NEXT_EQUIP:
                        ChangeTeam();
                        break;
                    case ButtonID.PREV_WEAPON:
                        ChangeRole();
                        break;
                    case ButtonID.PREV_EQUIP:
                        ChangeTeam();
                        break;
                    case ButtonID.ADD_TARGET:
                        // Online, or with a scan already open, the button is ignored.
                        if (!App.Offline || isScanerStarted) return;
                        if (App.Sound != null)
                            {
                                App.Sound.Play(SoundHandler.next_equip, App.UserSettings.FxVolume);
                            }
                        isScanerStarted = true;
                        // The delegate must be set before the scanner starts so the result reaches
                        // AddTarget.
                        OnScanResult = AddTarget;
                        StartGUI.StartScaner();
                        break;
                }
            }
            catch (Exception e) 
            {
                App.NativeApp.LogErrors(GetType().Name, e.Message);
            }
        }

        private void ChangeTeam() 
        {
            try
            {
                buttonTeam.Vibration(5, 20);
                // Only the local flag is flipped; online the change is pushed to the server,
                // offline it just stays local.
                App.Player.isCTOteam = !App.Player.isCTOteam;
                if (!App.Offline)
                {
                    App.SocketManager.UpdatePlayer(this, App.Player);
                }
                if (App.Sound != null)
                {
                    App.Sound.Play(SoundHandler.next_equip, App.UserSettings.FxVolume);
                }
                SetViewModel(App.GameState, App.UserSettings, App.Offline);
            }
            catch (Exception e)
            {
                App.NativeApp.LogErrors(GetType().Name, e.Message);
            }
        }

        private void ChangeRole()
        {
            try
            {
                buttonRole.Vibration(5, 20);
                // Roles cycle in order; after Saboteur the cycle wraps back to Stormtrooper.
                if (App.UserSettings.GameRole == Roles.Saboteur)
                {
                    App.UserSettings.GameRole = Roles.Stormtrooper;
                }
                else
                {
                    App.UserSettings.GameRole++;
                }
                if (App.Sound != null)
                {
                    App.Sound.Play(SoundHandler.next_equip, App.UserSettings.FxVolume);
                }
                // The new role is saved at once, and the preview loadout is rebuilt for it before
                // the redraw.
                App.SaveSettings();
                weapons.InitWeapon(null,App.UserSettings.GameRole,App.ThisUser);
                ShowWeapon(weapons);
                SetViewModel(App.GameState,App.UserSettings, App.Offline);
            }
            catch (Exception e)
            {
                App.NativeApp.LogErrors(GetType().Name, e.Message);
            }
        }

        /// <summary>
        /// Holds a short copy of the player awaiting delete confirmation. While it is set, further
        /// delete requests are ignored; both dialog answers clear it.
        /// </summary>
        PlayerPack plForDell = null;
        public void DeletePlayer(String login)
        {
            try
            {
                // The local player cannot delete themself.
                if (App.Player.Login.Equals(login)) return;
                if (!App.Offline)
                {
                    if (plForDell != null) return;
                    plForDell = App.GameState.GetPlayer(login).ShortCopy();
                    Action ok = new Action(()=>
                    {
                        App.SocketManager.SendPack(this, plForDell, SocketComands.DELETE_PLAYER); plForDell = null;
                    });
                    Action no = new Action(()=> 
                    {
                        plForDell = null;
                    });
                    App.NativeApp.ShowMessage("Delete " +plForDell.Name + " ?", ok, no, "exit_game");
                }              
                else
                {
                    // Offline deletion is immediate, and the saved target list is rebuilt from the
                    // alive players of the false team.
                    App.GameState.DellPlayer(login);
                    App.UserSettings.Targets = App.GameState.GetTeamAlivePlayers(false);
                    App.SaveSettings();
                    SetViewModel(App.GameState, App.UserSettings, App.Offline);
                }
            }
            catch (Exception e)
            {
                App.NativeApp.LogErrors(GetType().Name, e.Message);
            }
        }

        /// <summary>
        /// Scanner callback for adding a target. The flag is cleared first so the next scan can
        /// start even if this result is empty or the call fails.
        /// </summary>
        public void AddTarget(ShotResult result)
        {
            try
            {               
                isScanerStarted = false;
                // A zero barcode is treated as nothing scanned.
                if (result.Barcode == 0) return;
                if (!App.Offline) return;
                App.GameState.AddPlayer(result.Barcode, result.Info);
                if (result.Color != null)
                {
                    // The color is tied to the login of the last entry in Players, which is taken
                    // as the player just added.
                    result.Color.Login = App.GameState.Players[App.GameState.Players.Count - 1].Login;
                }
                
                App.UserSettings.Targets = App.GameState.GetTeamAlivePlayers(false);
                App.SaveSettings();
                SetViewModel(App.GameState, App.UserSettings, App.Offline);
                plForredact = null;
            }
            catch (Exception e)
            {
                App.NativeApp.LogErrors(GetType().Name, e.Message);
            }
        }

        //Custom Colors
        PlayerPack plForredact = null;        
        /// <summary>
        /// Blocked while a scan is open, and during a running online match in which the local
        /// player is active.
        /// </summary>
        public void RedactColor(String login)
        {
            if (isScanerStarted) return;
            if (App.GameState.IsStarted && !App.Offline && App.Player.isActive)
            {
                App.Sound.Play(SoundHandler.error, App.UserSettings.FxVolume);
                return;
            }
            isScanerStarted = true;
            plForredact = App.GameState.GetPlayer(login);
            OnScanResult = OnCollorScan;
            // The old color is cleared before scanning starts, so a scan that returns no color
            // leaves the player without one.
            App.ClearColor(login);
            StartGUI.StartScaner();
        }

        /// <summary>
        /// Scanner callback for custom colors. It does nothing but reset the flag when the result,
        /// its color or the chosen player is missing.
        /// </summary>
        public void OnCollorScan(ShotResult result)
        {
            isScanerStarted = false;
            if (result == null || result.Color == null || plForredact == null) return;
            result.Color.Login = plForredact.Login;
            App.AddColor(result.Color);           
            plForredact = null;
            SetViewModel(App.GameState, App.UserSettings, App.Offline);
        }

        /// <summary>
        /// Called only with true, from the leave confirmation. The exit request is queued behind a
        /// connection check while the screen switches to the main menu at once, without waiting for
        /// the reply.
        /// </summary>
        public sealed override void RecieveAlertResult(bool conf) 
        {
            if (conf) 
            {
                App.SocketManager.CheckConnection(this, delegate { App.SocketManager.ExitFromGame(this); });
                App.NativeApp.StartScreenController(typeof(MainMenuSC));
            }
        }

        public sealed override void RecieveGameUpdate(GamePack pack)
        {
            try 
            {
                // Merges the pack into the local game state, using the local login.
                App.GameState.Update(pack, App.Player.Login);
                SetViewModel(App.GameState, App.UserSettings, App.Offline); 
            }
            catch (Exception e) 
            {
                App.NativeApp.LogErrors(GetType().Name, e.Message);
            }
        }

        /// <summary>
        /// A full game pack means the match was restarted, so the user is told and the start sound
        /// plays.
        /// </summary>
        public sealed override void RecieveGame(GamePack pack)
        {            
            try
            {
                App.GameState.Update(pack, App.Player.Login);
                App.ShowMessage(Strings.Game_restarted);
                SetViewModel(App.GameState, App.UserSettings, App.Offline);
                App.Sound.Play(SoundHandler.go_go, App.UserSettings.FxVolume);
            }
            catch (Exception e) 
            {
                App.NativeApp.LogErrors(GetType().Name, e.Message);
            }
        }

        public sealed override void RecieveError(ErrorPack pack)
        {
            // Only error packs with Type 6 are handled; they send the user back to the main menu.
            // All other errors are ignored here.
            if (pack.Type == 6) 
            {
                App.ShowMessage(Strings.You_left_the_game);
                App.NativeApp.StartScreenController(typeof(MainMenuSC));
            }            
        }

        public sealed override void RecieveUser(UserPack pack)
        {
            try
            {
                base.RecieveUser(pack);
                // After the base class handles the user pack, a fresh game state is requested.
                App.SocketManager.GetGameUpdate(this);
            }
            catch (Exception e) 
            {
                App.NativeApp.LogErrors(GetType().Name, e.Message);
            }
        }

        public override void RecieveAvatar(AvatarPack pack)
        {
            base.RecieveAvatar(pack);
            // Redraws so the player table can show the avatar that just arrived.
            SetViewModel(App.GameState, App.UserSettings, App.Offline); 
        }

        /// <summary>
        /// Online the user returns to the game creation screen; offline, to the main menu.
        /// </summary>
        private void ToBack() 
        {
            if (!App.Offline)
            {
                App.NativeApp.StartScreenController(typeof(CreateGameSC));               
            }
            else 
            {
                App.NativeApp.StartScreenController(typeof(MainMenuSC));
            }  
        }

        public override void OnExit()
        {
            base.OnExit();
        }


        /// <summary>
        /// Returns early when there is no game or table. All control updates are queued on the main
        /// thread, and the empty catch below swallows any exception raised while scheduling.
        /// </summary>
        public void SetViewModel(GamePack game, LocalSettings settings, bool isOffline)
        {
            if (game == null || tablePlayers == null ||  tablePlayers == null) return;
            try
            {
                StartGUI.StartTaskOnMainThred(new Action(() => 
                {
                    // The local player is looked up by the login in settings; team text, team icon
                    // and win count follow that player's team.
                    PlayerPack plr = game.GetPlayer(settings.Login);

                    TableControllerPlayers.SetList(game.Players);

                    textViewGameName.SetText(game.Name);
                    tvRoleName.SetText(Strings.GetRoleName(settings.GameRole).ToUpper());
                    textViewTeamName.SetText(Strings.GetTeamShortName(plr.isCTOteam).ToUpper());

                    if (plr.isCTOteam)
                    {
                        buttonTeam.SetImage("icon_ato");
                        textViewWins.SetText("x"+game.CTOWins);
                    }
                    else
                    {
                        buttonTeam.SetImage("icon_terror");
                        textViewWins.SetText("x" + game.TerrorWins);
                    }

                    switch (settings.GameRole)
                    {
                        case Roles.Stormtrooper:
                            buttonRole.SetImage("icon_assault");
                            break;
                        case Roles.Machine_gunner:
                            buttonRole.SetImage("icon_support");
                            break;
                        case Roles.Sniper:
                            buttonRole.SetImage("icon_sniper");
                            break;
                        case Roles.Saboteur:
                            buttonRole.SetImage("icon_dever");
                            break;
                    }
                    // Warns when a role above 1 is picked by a non-VIP user with rank below 3; the
                    // warning repeats on every redraw.
                    if (App.ThisUser.Rank < 3 && settings.GameRole > 1 && !App.UserSettings.VIP)
                    {
                        App.ShowMessage(Strings.This_class_only_for_VIP);
                    }

                    // Team, role and shop are locked while the local player is active in a started
                    // game.
                    if (plr.isActive && game.IsStarted)
                    {
                        buttonRole.Avaible(false);
                        buttonTeam.Avaible(false);
                        buttonShop.Show(false);
                    }
                    else 
                    {
                        buttonRole.Avaible(true);
                        buttonTeam.Avaible(true);
                        buttonShop.Show(true);
                    }

                    
                })); 
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Fills the main weapon and three equipment slots from the given loadout, passing aTime
        /// and delay to every animation. The first slot is read without a null check; slots 2 and 3
        /// are blanked when empty.
        /// </summary>
        private void ShowWeapon(WeaponAndToolsControll weapon) 
        {
            int aTime = 400;
            int delay = 200;
            buttonWeapon.SetImage(weapon.CurrWeapon.IconName);
            buttonWeapon.Animation(aTime, 0, 0, 0, delay, 0);
            int bulletsLeft = weapon.CurrWeapon.BulletLeft;
            int bulletsInMagazine = weapon.CurrWeapon.BulletLeftinMagazine;
            // Shown as left/magazine, for example BulletLeft 90 and BulletLeftinMagazine 30 give
            // "90/30".
            textViewAmmo.SetText(bulletsLeft.ToString() + "/" + bulletsInMagazine.ToString());
            textViewAmmo.Animation(aTime, 0,0,0,delay,0);

            Equipment eq = weapon.GetEqip(0);
            buttonWeapon2.SetImage(eq.BtnImageName);
            textViewAmmo2.SetText(eq.Count.ToString());
            buttonWeapon2.Animation(aTime, 0, 0, 0, delay, 0);
            textViewAmmo2.Animation(aTime, 0, 0, 0, delay, 0);

            eq = weapon.GetEqip(1);
            if (eq != null)
            {
                buttonWeapon3.SetImage(eq.BtnImageName);
                textViewAmmo3.SetText(eq.Count.ToString());
                buttonWeapon3.Animation(aTime, 0, 0, 0, delay, 0);
                textViewAmmo3.Animation(aTime, 0, 0, 0, delay, 0);
            }
            else 
            {
                buttonWeapon3.SetImage(null);
                textViewAmmo3.SetText("");
            }

            eq = weapon.GetEqip(2);
            if (eq != null)
            {
                buttonWeapon4.SetImage(eq.BtnImageName);
                textViewAmmo4.SetText(eq.Count.ToString());
                buttonWeapon4.Animation(aTime, 0, 0, 0, delay, 0);
                textViewAmmo4.Animation(aTime, 0, 0, 0, delay, 0);
            }
            else 
            {
                buttonWeapon4.SetImage(null);
                textViewAmmo4.SetText("");
            }
         }

        /// <summary>
        /// Sets the player table column headers to upper-cased localized strings.
        /// </summary>
        private void TranslateGUI()
        {
            textViewPlayers.SetText(Strings.Name.ToUpper());
            textViewBarcode.SetText(Strings.Barcode.ToUpper());
            textViewScore.SetText(Strings.Score.ToUpper());
            textViewReady.SetText(Strings.Ready.ToUpper());
            textViewColor.SetText(Strings.Color.ToUpper());
        }
    }
}
