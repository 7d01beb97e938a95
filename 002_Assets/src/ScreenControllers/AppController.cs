/*
 * Holds the app-wide state in one sealed object whose constructor stores itself in the static
 * Instance, so other classes reach settings, the current game, the local player and hardware
 * through it. Settings travel as JSON to and from the IAppListener. The UserSettings getter loads
 * them once and fills defaults on a first start, and the changes made here are written back by
 * serializing the whole settings object. Setting GameState picks the local player out of the game
 * by login, while a training game is built locally from saved targets. Colors tied to logins are
 * kept in a list stored under the key "colors" and, together with barcodes, decide which player a
 * shot result points at.
 */
using System.Collections.Generic;
using System;
using RenvaLia.ScreenControllerListeners;
using RenvaLia.Bean;
using System.Threading.Tasks;


using RenvaLia.Сonstants;
using RenvaLia.SocketPaskages;
using RenvaLia.SocketAPI;
using RenvaLia.HardwareClasses;
using RenvaLia.HardwareInterfaces;
using RenvaLia.WeaponAndTools;
using RenvaLia.CrossGUI;
using Newtonsoft.Json;

namespace RenvaLia.ScreenControllers
{
	/**
	* Класс обеспечивает основные действия программы, является контейнером всех обьектов программы,
	* связывающим между собой все другие классы.
	* Является центральной точкой доступа к обьектам и данным.
	* Закрывает всё, что должен был бы закрывать паттерн синглтон.
	*/

	public sealed class AppController
	{

		/// <summary>
		/// Set by the constructor to the most recently created controller; ShopHelper reads ShowPvP
		/// through it.
		/// </summary>
		public static AppController Instance;

        /// <summary>
        /// Stays null until ThisUser is first assigned.
        /// </summary>
        UserPack user;
        LocalSettings userSettings;

        /// <summary>
        /// The first assignment keeps the given object, and later ones call Update on the object
        /// already held instead of replacing it. In both cases selected fields are copied into the
        /// local settings, which are then saved.
        /// </summary>
        public UserPack ThisUser
        {
            set
            {
                if (user == null)
                {
                    user = value;
                }
                else
                {
                    user.Update(value);
                }

                // This setter only turns the saved flag on: with Points at 21 or the server flag
                // set it becomes true, but with Points 20 and the flag off it is left as it was.
                if (user.ShowPvP || user.Points > 20)
                {
                    userSettings.ShowPvP = true;
                }

                userSettings.Points = user.Points;
                userSettings.Coins = user.Money;
                userSettings.Password = user.Password;
                userSettings.Time = user.Time;
                userSettings.VIP = user.Vip;
                userSettings.Name = user.Name;
                userSettings.Email = NativeApp.GetEmail();

                // SaveSettings also drops any target carrying the own login before writing.
                SaveSettings();
            }    

            get
            {
                return user;
            }
        }
        /// <summary>
        /// Set true by the UserSettings getter when the listener returns exactly the default JSON
        /// it was given.
        /// </summary>
        public bool FirstStart;
		public LocalSettings UserSettings
		{

			get
			{
				if (userSettings == null)
				{
					// The default object is serialized and passed along; the comparison below
					// treats getting this exact string back as a first start.
					string local = JsonConvert.SerializeObject(new LocalSettings());
					string settingsJson = NativeApp.GetLocalSettings(local);

					userSettings = JsonConvert.DeserializeObject<LocalSettings>(settingsJson);

					if (settingsJson.Equals(local))
					{
						FirstStart = true;
						// On a first start only, six built-in targets are seeded;
						// CreateTrainingGame later adds them as the opponents of an offline game.
						userSettings.Targets = new List<PlayerPack>()
						{
                            new PlayerPack(1460, 1, "Cup"),
                            new PlayerPack(1710, 2, "TV"),
                            new PlayerPack(1750, 3, "Keyboard"),
                            new PlayerPack(1720, 3, "Laptop"),
                            new PlayerPack(1430, 3, "Bottle"),
                            new PlayerPack(1020, 3, "Car"),
						};


					}
					// A login that is null or shorter than 5 characters, for example "abcd", is
					// replaced by the one the listener reports.
					if ((userSettings.Login == null) || (userSettings.Login.Length < 5))
					{
						userSettings.Login = NativeApp.GetUserLogin();
					}

					userSettings.Email = NativeApp.GetEmail();

					// The settings are written back right after loading, so the login and email
					// filled in above are persisted.
					NativeApp.SaveLocalSettings(JsonConvert.SerializeObject(userSettings));
				}
				return userSettings;
			}
			// Replaces and saves as is, without the own-login cleanup that SaveSettings does.
			set
			{
				userSettings = value;
				NativeApp.SaveLocalSettings(JsonConvert.SerializeObject(userSettings));
			}
		}

		public PlayerPack Player { get; set; }
		public string MyAvatar;
		public WeaponAndToolsControll WeaponAndTools { get; set; }

		private GamePack gameState;

		private List<ColorP> colors;

		public bool Offline;

		/// <summary>
		/// Assigning a game also resolves Player by the settings login and attaches the own avatar;
		/// assigning null clears both.
		/// </summary>
		public GamePack GameState
		{
			get
			{
				return gameState;
			}

			set
			{
				gameState = value;

				if (value == null)
				{
					gameState = null;
					Player = null;
				}
				else
				{
					// GetPlayer has to find the login here, because AvatarB64 is set on its result
					// straight away.
					Player = gameState.GetPlayer(UserSettings.Login);
					Player.AvatarB64 = MyAvatar;
				}
			}
		}
		public IBluetoothGUN BluetoothGun;
		public SoundHandler Sound;
        /// <summary>
        /// Always true on Android. Elsewhere it is true when either the server user or the saved
        /// settings carry the flag, which means it reads the user field, so ThisUser must be set
        /// first.
        /// </summary>
        public bool ShowPvP
        {
            get
            {
                if (DeviceInfo.IsAndroid)
                {
                    return true;
                }

                if (user.ShowPvP)
                {
                    return true;
                }

                if (userSettings.ShowPvP)
                {
                    return true;
                }
                    return false;
            }
        }

        public SocketService SocketManager { get; set; }

        public IAppListener NativeApp
		{
            get; private set;
		}
		//Сonstructor
		public AppController(IAppListener listener)
		{
			
			// Instance and NativeApp have to be set before UserSettings is read, since loading
			// goes through the listener.
			Instance = this;
			NativeApp = listener;

			userSettings = UserSettings;

			// This save removes the own login from Targets in case the stored settings contained
			// it.
			SaveSettings();

			WeaponAndTools = new WeaponAndToolsControll();
			colors = LoadColors();
		}

		/// <summary>
		/// Builds an offline match locally. The gameState field is set directly, so the GameState
		/// setter's lookup is skipped and Player is built from the settings instead. The resulting
		/// players are the own player followed by the saved targets.
		/// </summary>
		public void CreateTrainingGame()
		{
			Offline = true;
			gameState = new GamePack();
			gameState.CreatorLogin = UserSettings.Login;
			gameState.Players.Clear();
			Player = new PlayerPack(UserSettings);
			Player.AvatarB64 = MyAvatar;
			gameState.AddPlayer(Player);
			gameState.Players.AddRange(UserSettings.Targets);
		}

		public void ShowMessage(string text)
		{
			NativeApp.ShowMessage(text);
		}

		/// <summary>
		/// Removes a target whose login equals the own login, then writes the settings. If several
		/// targets share that login, only the last one found is removed per call.
		/// </summary>
		public void SaveSettings()
		{
			PlayerPack update = null;
			foreach (PlayerPack pl in userSettings.Targets)
			{
				if (pl.Login.Equals(userSettings.Login))
				{
					update = pl;
				}
			}

			if (update != null)
			{
				userSettings.Targets.Remove(update);
			}

			NativeApp.SaveLocalSettings(JsonConvert.SerializeObject(userSettings));
		}

		/// <summary>
		/// Runs on a background task, so the caller returns at once. Each device is created only
		/// while its field is still null, which means repeated calls reuse the existing ones; there
		/// is a 50 ms wait between the sound step and the Bluetooth step.
		/// </summary>
		public void InitHardware(ScreenController controller)
		{

		    Task.Factory.StartNew(
		    () =>
		    {
                if (Sound == null)
                {
                    Sound = NativeApp.GetNewSoundManager();
                }

                Task.Delay(50).Wait();

                if (BluetoothGun == null)
                {
                
                    BluetoothGun = NativeApp.GetNewBluetoothGUN(controller);
                    // The gun is started with the pin from the settings right after it is created.
                    BluetoothGun.Start(UserSettings.ARPin);
                }

            });
        }

		/// <summary>
		/// Asks for a rating once the user reaches Corporal or higher. Both answers set IsRate, so
		/// the prompt is not shown again.
		/// </summary>
		public void CheckRating()
		{

            if (ThisUser == null)
            {
                return;
            }

			if ((ThisUser.Rank >= Ranks.Corporal) && (!UserSettings.IsRate))
			{
				Action ok = new Action(delegate
				{
					UserSettings.IsRate = true;
					SaveSettings();
					NativeApp.OpenAppRating();
				});

				Action cancel = new Action(delegate
				{
					UserSettings.IsRate = true;
					SaveSettings();
				});

				NativeApp.ShowMessage(Strings.Please_rate_it, ok, cancel, "rate_us");
			}
		}

		/// <summary>
		/// Copies the avatar onto the first player with a matching login; unknown logins and a
		/// missing game are ignored.
		/// </summary>
		public void AddAvatar(AvatarPack avatar)
		{
			if (gameState == null)
			{
				return;
			}
			foreach (PlayerPack player in gameState.Players)
			{
				if (player.Login.Equals(avatar.Login))
				{
					player.AvatarB64 = avatar.AvatarB64;
					return;
				}
			}    
		}

		/// <summary>
		/// The own login is answered from MyAvatar. Any other login is looked up in the current
		/// game, which must exist, and an unknown login gives null.
		/// </summary>
		public AvatarPack GetAvatar(string login)
		{
			if (login.Equals(userSettings.Login))
			{
				return new AvatarPack(UserSettings.Login,MyAvatar);
			}
			foreach (PlayerPack player in gameState.Players)
			{
				if (player.Login.Equals(login))
				{
					return new AvatarPack(player.Login, player.AvatarB64);
				}
			}
			return null;
		}

		public AvatarPack GetMyAvatar()
		{
            return new AvatarPack(UserSettings.Login, MyAvatar);
		}

		/// <summary>
		/// When no first action is given, it opens a web page through the GUI controller. Sound
		/// must already exist (see InitHardware), because the win sound is played first.
		/// </summary>
		public void ShowManual(Action action = null, Action action2 = null)
		{

			if (action == null)
			{
				action = new Action(delegate
                {
                    NativeApp.GetGUIcontroller().OpenURL("http://www.game-site.example/");
				});
			}

			Sound.Play(SoundHandler.win, UserSettings.FxVolume);

			NativeApp.ShowMessage(Strings.MultiplayerGame, action, action2, "frend");
		}

		/// <summary>
		/// Compares the color with all stored colors, passing the own login to CompareList, and
		/// maps the match to a game player by login; returns null when nothing matches.
		/// </summary>
		public PlayerPack FindPlayer(ColorP color)
		{
			string login = Player.Login;
			ColorP find = color.CompareList(colors, login);
			if (find == null)
			{
				return null;
			}
			return GameState.GetPlayer(find.Login);
		}

		/// <summary>
		/// Candidates are the other players whose barcode equals the shot's barcode. Without a
		/// color, the candidate with the highest LifeLevel wins. With a color, the closest stored
		/// color among the candidates decides, and if none matches, the highest-LifeLevel candidate
		/// is kept only when it has no stored color.
		/// </summary>
		public PlayerPack FindPlayer(ShotResult result)
		{
            PlayerPack fplayer = null;

			List<PlayerPack> suspect = new List<PlayerPack>();

            foreach (PlayerPack pl in GameState.Players)
            {
                if (pl.Login.Equals(Player.Login))
                {
                    continue;
                }

				// Teammates are skipped only in online TEAMS matches; offline training keeps every
				// other player as a possible target.
				if (GameState.GameScene == MatchScena.TEAMS && !Offline && Player.isCTOteam == pl.isCTOteam)
				{
					continue;
				}

                if (result.Barcode != pl.BarCode)
				{
					continue;
				}

					suspect.Add(pl);
			}

            if (result.Color == null)
            {
				foreach (PlayerPack pl in suspect)
				{
					if (fplayer == null)
					{
						fplayer = pl;
						continue;
					}
					// A strict comparison keeps the earlier candidate on ties, so with two
					// candidates at LifeLevel 100 the first one listed wins.
					if (pl.LifeLevel > fplayer.LifeLevel)
					{
						fplayer = pl;
					}
				}
			}
            else
			{
				List<ColorP> playerColors = new List<ColorP>();
				foreach (PlayerPack pl in suspect)
				{
					ColorP col = FindColor(pl.Login);
					if (col != null)
					{
						playerColors.Add(col);
					}
				}
                ColorP closest = result.Color.CompareList(playerColors, Player.Login);
                if (closest != null)
				{
					// The overload looks the login up in GameState, not only among the candidates.
					fplayer = FindPlayer(closest);
				}
				else
				{
					foreach (PlayerPack pl in suspect)
					{
						if (fplayer == null)
						{
							fplayer = pl;
							continue;
						}
						if (pl.LifeLevel > fplayer.LifeLevel)
						{
							fplayer = pl;
						}
					}
					// Example: candidate A has LifeLevel 80 and a stored color, and B has 50 and
					// no color. A is picked, but because A has a color that failed to match, the
					// result is null; B is not tried.
					if (fplayer != null && FindColor(fplayer.Login) != null)
					{
						fplayer = null;
					}
				}
			}

			return fplayer;
		}

		/// <summary>
		/// Linear search that returns the first color whose login matches, or null.
		/// </summary>
		public ColorP FindColor(string login)
		{
			foreach (ColorP pl in colors)
			{
				if (login.Equals(pl.Login))
				{
					return pl;
				}
			}
			return null;
		}

		/// <summary>
		/// Updates the existing entry for the login or appends a new one, and saves in both cases.
		/// </summary>
		public void AddColor(ColorP color)
		{
			foreach (ColorP pl in colors)
			{
				if (color.Login.Equals(pl.Login))
				{
					pl.Update(color);
					SaveColors();
					return;
				}
			}
			colors.Add(color);
			SaveColors();
		}

		/// <summary>
		/// Removes the last matching entry; it saves even when nothing was removed.
		/// </summary>
		public void ClearColor(string login)
		{
			ColorP update = null;
			foreach (ColorP pl in colors)
			{
				if (login.Equals(pl.Login))
				{
					update = pl;
				}
			}

			if (update != null)
			{
				colors.Remove(update);
			}
			SaveColors();
		}

		/// <summary>
		/// A missing value or any exception while reading or parsing gives an empty list.
		/// </summary>
		public List<ColorP> LoadColors()
		{
			try
			{
				string colorsJson = NativeApp.GetString("colors");
				if (colorsJson != null)
				{
					return JsonConvert.DeserializeObject<List<ColorP>>(colorsJson);
				}
			}
			catch
			{

			}
			return new List<ColorP>();
		}

		/// <summary>
		/// Write errors are swallowed, and the in-memory list keeps its changes.
		/// </summary>
		public void SaveColors()
		{
			string save = JsonConvert.SerializeObject(colors);
			try
			{
				NativeApp.SaveString(save, "colors");
			}
			catch
			{

			}
		}
	}
}
