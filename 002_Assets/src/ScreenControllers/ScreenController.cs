/*
 * Base screen controller that each screen subclasses: it holds the app and the native GUI, and
 * supplies empty virtual handlers for buttons, socket packets and life-cycle events, so a subclass
 * overrides only what it needs. InitGUI binds null view fields to native views by field name
 * through reflection. Gamepad letter keys become ButtonDown calls, so screens handle them like
 * on-screen buttons. A few socket handlers carry shared behaviour: user packs refresh App.ThisUser
 * and play a coin sound when money goes up, avatars are handed to the app, and message packs
 * become a popup with defaults filled in.
 */
using RenvaLia.Bean;
using RenvaLia.CrossGUI;
using RenvaLia.Shop;
using RenvaLia.SocketPaskages;
using System;
using System.Reflection;
using RenvaLia.HardwareInterfaces;
using RenvaLia.SocketAPI;
using RenvaLia.Сonstants;


namespace RenvaLia.ScreenControllers
{
    public class ScreenController : ButtonsInterface, ISocketListener
    {
		

        public delegate void ResieveScanResult(ShotResult result);
        protected AppController App;
        public NativeGUI GUI = null;
		
        public ResieveScanResult OnScanResult;
        /// <summary>
        /// Without an argument the controller binds to the AppController.Instance singleton.
        /// </summary>
        public ScreenController()
        {
            this.App = AppController.Instance;
            this.GUI = App.NativeApp.GetGUIcontroller();
        }
        public ScreenController(AppController application)
        {
            this.App = application;
            this.GUI = App.NativeApp.GetGUIcontroller();
        }
        public AppController GetApp
        {
            get
            {
                return App;
            }
        }


        /// <summary>
        /// Reflection walks the fields of the runtime type, private ones included, so a subclass
        /// declares its views as fields named like their native ids; e.g. a null CrossButton field
        /// named okBtn receives gui.FindButton("okBtn").
        /// </summary>
        public void InitGUI(NativeGUI gui)
        {
            this.GUI = gui;
            foreach (var item in this.GetType().GetRuntimeFields())
            {
                var val = item.GetValue(this);
                // Fields that are already set are left alone, and a lookup that returns null
                // leaves the field null.
                if (val == null)
                {
                    var t = item.FieldType;
                    // Type matching is exact, so a field typed as a subclass of one of these view
                    // classes matches no branch.
                    if (typeof(CrossView).Equals(t))
                    {
                        var finded = gui.FindView(item.Name);
                        if (finded != null)
                            item.SetValue(this, finded);

                    }

                    if (typeof(CrossImageView).Equals(t))
                    {
                        var finded = gui.FindImageView(item.Name);
                        if (finded != null)
                            item.SetValue(this, finded);

                    }

                    if (typeof(CrossTextLabel).Equals(t))
                    {
                        var finded = gui.FindTextLabel(item.Name);
                        if (finded != null)
                            item.SetValue(this, finded);

                    }
                    if (typeof(CrossImageButton).Equals(t))
                    {
                        var finded = gui.FindImageButton(item.Name);
                        if (finded != null)
                            item.SetValue(this, finded);

                    }
                    if (typeof(CrossButton).Equals(t))
                    {
                        var finded = gui.FindButton(item.Name);
                        if (finded != null)
                            item.SetValue(this, finded);

                    }
                    if (typeof(CrossTable).Equals(t))
                    {
                        var finded = gui.FindTable(item.Name);
                        if (finded != null)
                            item.SetValue(this, finded);

                    }
                }
            }
        }

        #region  ButtonsInterface

        public virtual void ButtonDown(int ButonId)
        {
            
        }

        public virtual void ButtonUP(int ButonId)
        {
            
        }

        public virtual void HardwareButtonDown(int ButonId)
        {
            
        }
        public virtual void HardwareButtonUP(int ButonId)
        {
            
        }

        /// <summary>
        /// Keys are matched case-sensitively and any other string is ignored. Press and release
        /// keys both go through ButtonDown and are told apart only by ID; e.g. "H" sends SHOT_DOWN
        /// and "R" sends SHOT_UP.
        /// </summary>
        public virtual void GamePadButtonEvent(string key)
        {

			switch (key) {
			
				case "H":
					ButtonDown(ButtonID.SHOT_DOWN);
					break;
				case "R":
					ButtonDown(ButtonID.SHOT_UP);
					break;
				case "J":
					ButtonDown(ButtonID.ZOOM);
					break;
				case "Y":
					ButtonDown(ButtonID.USE_EQUIP_DOWN);
					break;

				case "T":
					ButtonDown(ButtonID.USE_EQUIP_UP);
					break;
				case "U":
					ButtonDown(ButtonID.RADIO_SET_DOWD);
					break;
				case "F":
					ButtonDown(ButtonID.RADIO_SET_UP);
					break;
				case "D":
					ButtonDown(ButtonID.NEXT_WEAPON);
					break;
				case "A":
					ButtonDown(ButtonID.PREV_WEAPON);
					break;
				case "X":
					ButtonDown(ButtonID.NEXT_EQUIP);
					break;
				case "W":
					ButtonDown(ButtonID.PREV_EQUIP);
					break;
                default:
                    break;
				}
        }
        #endregion

        #region SocketListeners
        public virtual void Log(string log) { }

        public virtual void RecieveError(ErrorPack pack) { }

        public virtual void RecieveFX(AudioFXPack pack) { }

        public virtual void RecieveGame(GamePack pack) { }

        public virtual void RecieveGamesList(AllGamesPack pack) { }
        public virtual void RecieveGameUpdate(GamePack pack) { }

        public virtual void RecieveSoundMsg(byte[] bytes) { }

        public virtual void RecieveTextMsg(String text) { }


        public virtual void RecieveUser(UserPack pack)
        {
            // The coin sound needs a previous user to compare against, so the first user pack
            // plays nothing.
            if (App.ThisUser != null)
            {
                if (pack.Money > App.ThisUser.Money)
                {
                    App.Sound.Play(SoundHandler.coins, App.UserSettings.FxVolume);
                }
            }
            App.ThisUser = pack;
            // The flag is only set here and never cleared, so one pack with ShowPvP keeps it on in
            // the settings.
            if (pack.ShowPvP)
            {
                App.UserSettings.ShowPvP = true;
            }
        }
        public virtual void RecieveAlertResult(string pack, string name) { }
        public virtual void RecieveAlertResult(string pack) { }
        public virtual void RecieveAlertResult(bool isConfirm) { }
        #endregion
        #region Life Cycle

        public virtual void OnCreate()
        {
         
        }
		/// <summary>
		/// App is set and a missing GUI is filled in before the parameterless OnCreate runs, so
		/// overrides can rely on both.
		/// </summary>
		public virtual void OnCreate(AppController application)
        {
            this.App = application;
            if (GUI == null)
            {
                this.GUI = App.NativeApp.GetGUIcontroller();
            }
            OnCreate();
        }
        public virtual void OnUpdate() { }
        public virtual void OnPause() { }
        public virtual void OnExit() { }
        #endregion
        public virtual void RecievePrice(PriceList pack) { }


        public void SocketError(string log)
        {
            App.ShowMessage(log);
        }

        public virtual void ConnectionState(bool state) {
         
        }

        public virtual void RecieveAvatar(AvatarPack pack)
        {
            this.App.AddAvatar(pack);
        }

        public void RecieveMessage(MessagePack pack)
        {
			// The click handler opens pack.Action only when it is longer than one character; the
			// null check stops Length from throwing.
			System.Action onclick = () => {

				if (pack.Action != null && pack.Action.Length > 1) {

					GUI.OpenURL(pack.Action);

				}

			};
			// A null or one-character image name falls back to "caution".
			if (pack.Img ==null) {
				pack.Img = "caution";
			}
			if (pack.Img.Length < 2) {
				pack.Img = "caution";
			}
			// Zero or negative sound IDs fall back to the error sound.
			if (pack.Sound <= 0) {
				pack.Sound = HardwareInterfaces.SoundHandler.error;
			}

			App.Sound.Play(pack.Sound, App.UserSettings.FxVolume);
			// Header and body are joined with CRLF into one message text.
			App.NativeApp.ShowMessage(pack.Header+"\r\n"+pack.Text, onclick, null, pack.Img);
        }
		
    }
}
