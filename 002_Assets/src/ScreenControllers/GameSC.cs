/*
 * Runs the in-game screen of a position-based shooting game. It turns on-screen buttons, hardware
 * buttons, position and orientation updates, and packets from the socket service into weapon
 * actions, hit reports and GUI updates. OnCreate wires up the GUI listener, weapons, radio and
 * socket listener, and OnUpdate redraws the whole view. Shots scan the screen and pass each
 * ShotResult to SetShotResult or HitOnBox, which lower a player's life locally and, when online,
 * report the hit to the server. Game-over checks run through WinControll online and
 * WinControllOfline offline, while one alarm panel and one toast label carry prompts, countdowns
 * and restart actions.
 */
using System;
using System.Threading.Tasks;
using RenvaLia.Bean;
using RenvaLia.HardwareClasses;
using RenvaLia.HardwareInterfaces;
using RenvaLia.SocketPaskages;
using RenvaLia.PCLHelpers;
using RenvaLia.CrossGUI;
using RenvaLia.ScreenControllerListeners;
using RenvaLia.SocketAPI;
using RenvaLia.Сonstants;

namespace RenvaLia.ScreenControllers
{
	public sealed class GameSC: ScreenController
	{
		/// <summary>
		/// Orientation in use; its Azimuth comes either from the sensor or from the bearing between
		/// two successive positions (see OnPositionChanged), and it rotates the map.
		/// </summary>
		public GravityPosition CurrGravity = new GravityPosition();
		/// <summary>
		/// Static, so every instance shares it and SetGUI can swap it; every GUI call in this class
		/// goes through it.
		/// </summary>
		private static GameListener GameGUI;
		/// <summary>
		/// Starts at (0, 0); callers check isEmty before using it for the azimuth or the connection
		/// indicator.
		/// </summary>
		public LatLong CurrPosition = new LatLong (0, 0);
		public SoundHandler Sound;
		public IRadioSetManager RadioSet;
		/// <summary>
		/// Alarm currently on the panel, or null when the panel is hidden; SetGameAlarm uses it to
		/// decide whether to animate the panel in.
		/// </summary>
		private GameAlarm alarm = new GameAlarm ();
		private Random random = new Random ();
		public PlayerPack EnemyPlayer;
		/// <summary>
		/// The first SHOT_DOWN press also releases the trigger at once.
		/// </summary>
		private bool isFirstShot = true;
		/// <summary>
		/// Login of the last player this client killed. While that player stays dead, further hits
		/// on them flash imageDead instead of applying damage. Restarts reset it to "".
		/// </summary>
		private string lastKiledEnemy;
		private LogGameHelper Loger;
		private bool nowShowHitInMy = false;
		/// <summary>
		/// True while an alarm given to ShowAlarm is showing; OnGravityChanged then does not
		/// replace it with a proximity alarm.
		/// </summary>
		public bool isAlarmBusy = false;
		public BombPack NearBomb;
		public GiftPack NearGift;
		/// <summary>
		/// Time of the last packet received; PingTest compares it with PingTestPeriod.
		/// </summary>
		private long lastConnection = 0;
		/// <summary>
		/// Timer values are divided by 1000 to print seconds at offline game over, so this period
		/// is 20 seconds.
		/// </summary>
		private const long PingTestPeriod = 20000;
		/// <summary>
		/// Remaining 40 ms ticks before the enlarged aim returns to normal after a shot; several
		/// shot tasks touch it.
		/// </summary>
		private volatile int ShotsInProgress = 0;
		/// <summary>
		/// Latches to true once a gravity update brings a nonzero azimuth that differs from the
		/// current one; after that, position changes no longer derive the azimuth.
		/// </summary>
		private bool isGravitySensorOn = false;
		/// <summary>
		/// Latch for tilt-to-reload, so one downward tilt reloads only once.
		/// </summary>
		private bool isReload=false;
		/// <summary>
		/// Static guard so the victory or defeat sound plays once per game over; OnUpdate and
		/// RecieveGame clear it.
		/// </summary>
		private static volatile bool isVictoryPlaed =false;
		/// <summary>
		/// Timestamp of the last gravity update let through the 50 ms throttle.
		/// </summary>
		private long lastGravityUpdate = 0;
		private MapBuilder Map;
		/// <summary>
		/// Toggled by MAP_OPEN; UpdateMap shows or hides the map from it.
		/// </summary>
		private bool showMap;
		/// <summary>
		/// Set when death handling in HitInMy has run, so the gift drop and leaving the screen
		/// happen once per life; Respown clears it.
		/// </summary>
		private bool iamDead;
		public CrossImageView imageViewSight;
		private CrossView PreviewImage;
		private CrossImageView imageDead;
		private CrossView viewAlarm;
		private CrossImageView viewAlarmArrow;
		private CrossImageView ivAlarmImage;
		private CrossTextLabel labelAlarmText;
		private CrossTextLabel textViewToast;
		private CrossView viewToast;
		private CrossImageView imageViewTarget;
		/// <summary>
		/// Aim and arrow images are loaded once in OnCreate and swapped in later without reloading.
		/// </summary>
		private CrossImage imageAimRed;
		private CrossImage imageAimBlack;
		private CrossImage imageArowRed;
		private CrossImage imageArowYelow;
		private bool deadAmate;
		/// <summary>
		/// Effects volume copied from the settings at creation; some sounds read
		/// App.UserSettings.FxVolume directly instead.
		/// </summary>
		public float VolumeFX;

		public GameSC ()
		{
		}

		public override void OnCreate ()
		{
			base.OnCreate ();
			// The native GUI controller must implement GameListener for this cast; it runs before
			// any try block.
			GameGUI = (GameListener)App.NativeApp.GetGUIcontroller (); 
			InitGUI (GameGUI);
			// These are static fields, so the newest game screen replaces any earlier instance
			// held there.
			RenvaLia.WeaponAndTools.Equipment.GameSC = this;
			RenvaLia.WeaponAndTools.Weapon.Game = this;
			iamDead = false;
			VolumeFX = App.UserSettings.FxVolume;
			// Setup is split into separate try blocks, so a failure in GUI setup does not stop the
			// Bluetooth or weapon setup.
			try{
				// Until an alarm installs its own handler, tapping the alarm image runs a win
				// check.
				ivAlarmImage.OnTouchDown (new Action (DefaultAction));
				viewAlarm.Show (false);
				Sound = App.Sound;
				RadioSet = App.NativeApp.GetNewRadioSetManager (this);
				imageDead.SetImage ("dead_pl");
				imageDead.Show (false);
				imageAimRed = GameGUI.LoadImage("n_aim_red");
				imageAimBlack = GameGUI.LoadImage("n_aim_black");
				imageArowRed = GameGUI.LoadImage("n_arrow_red");
				imageArowYelow = GameGUI.LoadImage("n_arrow_elow");
				ClearAlarm ();
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, e.Message);
			};
			try{
				if (App.BluetoothGun != null) {
					App.BluetoothGun.SetScreenController (this);
				}
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, "GameSC1  " + e.Message);
			};

			try{
				// Offline, weapons are always rebuilt and the local game restarted. Online,
				// InitWeapons rebuilds them only when needed, then this screen becomes the socket
				// listener and the player is marked active on the server.
				if (App.Offline) {
					App.WeaponAndTools.InitWeapon (this, App.UserSettings.GameRole, App.ThisUser);
					App.GameState.Restart ();
				} else {
					InitWeapons ();
					App.SocketManager.SetListener (this);
					App.Player.isActive = true;
					App.SocketManager.UpdatePlayer (this, App.Player);
				}
				// The other team is chosen by negating isCTOteam; its first living player becomes
				// the default enemy shown.
				if (App.GameState.GetTeamAlivePlayers (!App.Player.isCTOteam).Count > 0) {
					EnemyPlayer = App.GameState.GetTeamAlivePlayers (!App.Player.isCTOteam) [0];
				}

				if (App.Player.isAlive () && App.GameState.IsStarted) {
					// The start sound waits 600 ms on a background task, so OnCreate is not
					// blocked.
					Task.Factory.StartNew (() => {
						Task.Delay (600).Wait ();
						Sound.Play (SoundHandler.fire_att_will, App.UserSettings.FxVolume);
					});
				}

			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, "GameSC2  " + e.Message);
			};

			// Loger is created after the try blocks; AddLog depends on it and logs an error if
			// called before this point.
			Loger = new LogGameHelper ();
			Loger.AddLog (Strings.You_in_game);


		}

		public void SetGUI(GameListener gui){
			GameGUI = gui;
		}

		/// <summary>
		/// Appends one entry, then pushes the whole log text to the GUI; failures are logged, not
		/// thrown.
		/// </summary>
		public void AddLog(string log){
			try{
				Loger.AddLog(log);
				GameGUI.SetGameLog (Loger.GetText());
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, "Add log  " + e.Message);
			};

		}

		/// <summary>
		/// Full refresh of the screen. It is also called after restarts. With no game state it
		/// returns to the main menu.
		/// </summary>
		public sealed override void OnUpdate()
		{
			try{
				if (App.GameState == null) {
					App.NativeApp.StartScreenController (typeof(MainMenuSC));
					return;
				}
				GameGUI.SetViewModel (App.GameState, App.Player, EnemyPlayer,App.Offline);
				GameGUI.SetWeapons (App.WeaponAndTools);
				// The map builder is fetched lazily on the first update; UpdateMap needs it to be
				// set.
				if (Map == null) {
					Map = GameGUI.GetMapBuilder ();
				}
				UpdateMap ();
				// Proximity search for bombs and gifts runs only in an online game that has
				// started.
				if (!App.Offline && App.GameState.IsStarted) {
					NearBomb = GeoHelper.FindNearBomb (App.GameState, App.Player,App.ThisUser);
					NearGift = GeoHelper.FindNearGift (App.GameState, App.Player,App.ThisUser);
				} else {
					NearBomb = null;
					NearGift = null;
				}
				// Clears any explicit alarm; the OnGravityChanged call just after may show a
				// proximity alarm again.
				ShowAlarm (null);
				OnGravityChanged(CurrGravity);
				// The toast is hidden only while the game runs, so the game-over message stays on
				// screen.
				if (App.GameState.IsStarted) {
					ShowMessage (null);
				}
				GameGUI.ShowHitInMy (0);
				GameGUI.SetGameLog (Loger.GetText ());
				GameGUI.ShowConnectionState (!App.Offline, !CurrPosition.isEmty);
				// Cleared before WinControll, so a game that is already over plays its result
				// sound again on this refresh.
				isVictoryPlaed = false;
				if (!App.Offline) {
					App.SocketManager.SetListener (this);
					WinControll ();
					Timer.GetCurrTime ();
					PingTest ();
				} else {
					WinControllOfline ();
				}
				GameGUI.SetZoom (App.WeaponAndTools.CurrWeapon.GetZoom ());
				App.WeaponAndTools.CurrWeapon.OnTake ();
				// Both dialog buttons lower the counter, so with showCaut at 2 the caution keeps
				// appearing until it has been dismissed twice.
				Action onOk = () => {
					App.UserSettings.showCaut --;
				};
				if (App.UserSettings.showCaut > 0) {
					App.NativeApp.ShowMessage (Strings.Caution, onOk, onOk, "caution");
				}

			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, "OnUpdate  " + e.Message);
			};
		}

		public sealed override void OnExit()
		{

		}

		/// <summary>
		/// Any button first reactivates an inactive online player and pushes that to the server,
		/// then dispatches the button.
		/// </summary>
		public sealed override void ButtonDown(int ButonId)
		{
			try{
				if (!App.Player.isActive && !App.Offline) {			
					App.Player.isActive = true;
					App.SocketManager.UpdatePlayer (this, App.Player);
				}
				GameGUI.ShowConnectionState (App.SocketManager.IsAuthorizedNow(), !CurrPosition.isEmty);

				switch (ButonId) {
				
				case ButtonID.TO_BACK:
					App.NativeApp.StartScreenController (typeof(StartGameSC));
					break;
				case ButtonID.SHOT_DOWN:
					// Before the game starts, or after it ends, the shot button only runs the
					// online win check and fires nothing.
					if (!App.GameState.IsStarted) {
						if (!App.Offline) {
							WinControll ();
						}
						return;
					}
					// A dead player's shot button scans once instead. A barcode whose
					// OptionBarcode is -32 respawns them; anything else shows the lose message.
					// The win check runs either way.
					if (!App.Player.isAlive ()) {
						ShotResult.OnScanResult onScann = (ShotResult res) => {
							if (CVObjModel.OptionBarcode (res.Barcode) == -32) {
								Respown ();
							} else {
								App.ShowMessage (Strings.You_are_lose);
							}
							if (!App.Offline) {
								WinControll ();
							} else {
								WinControllOfline ();
							}
						};
						GameGUI.ScanScreen (1, onScann); 
						return;
					} else {
						// When PressShot returns false, the screen is scanned with ScannBox, so
						// boxes are reported without hit sound or effect.
						if (!App.WeaponAndTools.CurrWeapon.PressShot ()) {
							GameGUI.ScanScreen (1, ScannBox); 
						}
						// Only the very first press is released immediately.
						if (isFirstShot) {
							App.WeaponAndTools.CurrWeapon.ReleaseShot ();
							isFirstShot = false;
						}
					}

					break;
				case ButtonID.SHOT_UP:
					App.WeaponAndTools.CurrWeapon.ReleaseShot ();
					break;	
				case ButtonID.RELOAD:
					App.WeaponAndTools.CurrWeapon.ReloadAmmo ();
					GameGUI.SetWeapons (App.WeaponAndTools);
					break;
				case ButtonID.NEXT_WEAPON:
					App.WeaponAndTools.NextWeapon ();
					Sound.Play (SoundHandler.next_equip, VolumeFX);
					GameGUI.SetWeapons (App.WeaponAndTools);
					GameGUI.SetZoom (App.WeaponAndTools.CurrWeapon.GetZoom ());
					break;
				case ButtonID.PREV_WEAPON:
					App.WeaponAndTools.PrevWeapon ();
					Sound.Play (SoundHandler.next_equip, VolumeFX);
					GameGUI.SetWeapons (App.WeaponAndTools);
					GameGUI.SetZoom (App.WeaponAndTools.CurrWeapon.GetZoom ());
					break;
				case ButtonID.NEXT_EQUIP:
					App.WeaponAndTools.NextEquip ();
					Sound.Play (SoundHandler.next_equip, VolumeFX);
					GameGUI.SetWeapons (App.WeaponAndTools);
					break;
				case ButtonID.PREV_EQUIP:
					App.WeaponAndTools.PrewEquip ();
					Sound.Play (SoundHandler.next_equip, VolumeFX);
					GameGUI.SetWeapons (App.WeaponAndTools);
					break;
				case ButtonID.USE_EQUIP_DOWN:
					// Equipment use needs a started game and a living player; otherwise a win
					// check runs and the press is dropped.
					if (!App.GameState.IsStarted) {
						if (!App.Offline) {
							WinControll ();
						} else {
							WinControllOfline ();
						}
						return;
					}
					if (!App.Player.isAlive ()) {
						App.ShowMessage (Strings.You_are_lose);
						if (!App.Offline) {
							WinControll ();
						} else {
							WinControllOfline ();
						}
						return;
					}
					App.WeaponAndTools.CurrEquip.OnButton_Down ();
					break;
				case ButtonID.USE_EQUIP_UP:
					if (!App.GameState.IsStarted) {
						if (!App.Offline) {
							WinControll ();
						} else {
							WinControllOfline ();
						}
						return;
					}
					if (!App.Player.isAlive ()) {
						App.ShowMessage (Strings.You_are_lose);
						if (!App.Offline) {
							WinControll ();
						} else {
							WinControllOfline ();
						}
						return;
					}
					GameGUI.SetWeapons (App.WeaponAndTools);
					App.WeaponAndTools.CurrEquip.OnButton_Up ();
					break;
				case ButtonID.RADIO_SET_DOWD:
					// Offline, the radio button only plays the radio sound; online, talking needs
					// a user that owns a radio set and a living player.
					if (App.Offline) {
						Sound.Play (SoundHandler.radio_on, VolumeFX);
						return;
					}
					if (App.ThisUser.RadioSet && App.Player.isAlive ()) {
						RadioSet.StartCommunication ();
					}
					break;
				case ButtonID.RADIO_SET_UP:
					if (App.Offline) {
						return;
					}
					RadioSet.StopCommunication ();
					break;	
				case ButtonID.ZOOM:
					Sound.Play (SoundHandler.zoom, VolumeFX);
					App.WeaponAndTools.CurrWeapon.ChangeZoom ();
					GameGUI.SetZoom (App.WeaponAndTools.CurrWeapon.GetZoom ());
					break;	
				
				case ButtonID.MAP_OPEN:
					// Each press toggles the map and redraws it at once.
					showMap = !showMap;
					UpdateMap ();
					Sound.Play (SoundHandler.get_map, VolumeFX);
					break;
				case ButtonID.GAME_ALARM:
					if (alarm != null) {
						alarm.OnClick ();		
					}
					break;
				default:
					break;
				}
				// After a handled button, orientation-based state is refreshed; returning branches
				// skip this. The call is throttled to one per 50 ms.
				OnGravityChanged(CurrGravity);
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, "ButtonDown " + e.Message);
			};

		}
		/// <summary>
		/// Each configured code is checked on its own, so two settings that share a code fire both
		/// actions, in the order shot, reload, weapon, zoom, radio. The shot-mode key is mapped to
		/// reload.
		/// </summary>
		public sealed override void HardwareButtonDown(int ButonId)
		{
			try{
			if (ButonId == App.UserSettings.ShotButtonCode) {
				ButtonDown (ButtonID.SHOT_DOWN);
			}
			if (ButonId == App.UserSettings.ShotModeButtonCode) {
				ButtonDown (ButtonID.RELOAD);
			}
			if (ButonId == App.UserSettings.ChangeWeaponsButtonCode) {
				ButtonDown (ButtonID.NEXT_WEAPON);
			}
			if (ButonId == App.UserSettings.ZoomButtonCode) {
				ButtonDown (ButtonID.ZOOM);
			}
			if (ButonId == App.UserSettings.RadioSetButtonCode) {
				ButtonDown (ButtonID.RADIO_SET_DOWD);
			}
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, e.Message);
			};
		}
		/// <summary>
		/// Only shot and radio have release actions.
		/// </summary>
		public sealed override void HardwareButtonUP(int ButonId)
		{
			try{
				if (ButonId == App.UserSettings.ShotButtonCode) {
					ButtonDown (ButtonID.SHOT_UP);
				}
				if (ButonId == App.UserSettings.RadioSetButtonCode) {
					ButtonDown (ButtonID.RADIO_SET_UP);
				}
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, "HardwareButtonUP " + e.Message);
			};
		}

		/// <summary>
		/// The map is rotated by the negative azimuth so it turns against the heading; Map must
		/// already be set by OnUpdate.
		/// </summary>
		private void UpdateMap(){
			if (showMap) {
				Map.ShowMap (App.GameState,App.ThisUser,(float)(0-CurrGravity.Azimuth));
			} else {
				Map.Hide ();
			}
		}

		public void OnPositionChanged(LatLong position){
			try{
				// A bearing is taken from the movement only when both fixes are non-empty and
				// different and no sensor azimuth has been seen.
				if (!CurrPosition.isEmty && !position.isEmty && !CurrPosition.Equals (position) && !isGravitySensorOn) {
					CurrGravity.Azimuth = GeoHelper.AzimutBetween (CurrPosition, position);
				}
				CurrPosition.Update (position);
				// CurrPosition is still updated when there is no player; everything after this
				// needs one.
				if (App.Player == null) {
					return;
				}
				App.Player.LatPosition = position.Latitude;
				App.Player.LongPosition = position.Longitude;

				if (!App.Offline) {
					App.SocketManager.UpdatePlayerPosition (App.Player);
				}
				if (App.Player.isAlive () && App.GameState.IsStarted) {
					NearBomb = GeoHelper.FindNearBomb (App.GameState, App.Player,App.ThisUser);
					NearGift = GeoHelper.FindNearGift (App.GameState, App.Player,App.ThisUser);
				} else {
					NearBomb = null;
					NearGift = null;
				}
				OnGravityChanged (CurrGravity);
				// In deathmatch, a dead player who comes within 3 (in GeoHelper.Distance units) of
				// XPosition respawns; GetMyPosition reads the coordinates just stored.
				if (App.GameState.GameScene == MatchScena.DEADMATCH && !App.Player.isAlive() && GeoHelper.Distance(App.GameState.XPosition,GetMyPosition()) < 3){
					Respown ();
				}
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, "OnPositionChanged " + e.Message);
			};
		}
		public void OnGravityChanged(GravityPosition gravity){
			try{
				// Throttle: with lastGravityUpdate at 980 and t at 1000, the call returns. The
				// stamp advances only when at least 50 has passed, and before the GUI check.
				long t = Timer.GetCurrTime ();
				if (t - lastGravityUpdate < 50) {
					return;
				}
				lastGravityUpdate = t;
			if (GameGUI == null || !GameGUI.IsActive()) {
				return;
			}
			// Connection checks ride on orientation updates; PingTest itself limits how often it
			// acts.
			PingTest ();
			// This comparison must run before CurrGravity is overwritten. Calls that pass
			// CurrGravity itself, as OnUpdate does, never set the flag.
			if (gravity.Azimuth != 0 && gravity.Azimuth != CurrGravity.Azimuth) {
				isGravitySensorOn = true;
			}
			// Tilt reload with hysteresis: a ZY_angle of -10 reloads once, -5 keeps the latch, and
			// -1 re-arms it. The nested ButtonDown calls back here but normally stops at the
			// throttle, because the stamp was just set.
			if (gravity.ZY_angle < -8 && !isReload) {
				isReload = true;
				ButtonDown (ButtonID.RELOAD);
			} else if (isReload && gravity.ZY_angle > -2) {
				isReload =false;
			}
				
			CurrGravity = gravity;
			// Local alarm, distinct from the field; a proximity alarm from the nearest bomb or
			// gift is shown only when no explicit alarm is busy.
			GameAlarm alarm = GeoHelper.GetGameAlarm (NearBomb, NearGift, App.Player.GetPosition (), this);
			if (alarm != null && !isAlarmBusy) {
				SetGameAlarm (alarm);
			}
			if (showMap && Map != null) {
				Map.Update ((float)(0-CurrGravity.Azimuth));
			}
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, "OnGravityChanged " + e.Message);
			};
		}

		/// <summary>
		/// Every Recieve method stamps lastConnection, so PingTest waits a full period after any
		/// packet.
		/// </summary>
		public sealed override void RecieveGameUpdate(GamePack pack){
			try{
				lastConnection = Timer.GetCurrTime ();
				App.GameState.Update (pack, App.Player.Login, this);
				// Without a position fix of its own, the screen falls back to the position the
				// server holds for the player.
				if (CurrPosition.isEmty) {
					CurrPosition = App.Player.GetPosition ();
				}
				WinControll ();
				if (App.Player.isAlive ()) {
					NearBomb = GeoHelper.FindNearBomb (App.GameState, App.Player,App.ThisUser);
					NearGift = GeoHelper.FindNearGift (App.GameState, App.Player,App.ThisUser);
				} else {
					NearBomb = null;
					NearGift = null;
				}

				// The alarm is cleared only when nothing is near, the game runs and the current
				// equipment reports IsCancel; otherwise the proximity alarm is re-evaluated.
				if (NearBomb == null && NearGift == null && App.GameState.IsStarted && App.WeaponAndTools.CurrEquip.IsCancel) {
					SetGameAlarm (null);
				} else {
					OnGravityChanged (CurrGravity);
				}
				GameGUI.SetViewModel (App.GameState, App.Player, EnemyPlayer, App.Offline);
				GameGUI.ShowConnectionState (true, !CurrPosition.isEmty);
				UpdateMap ();
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, "RecieveGameUpdate " + e.Message);
			};
		}
		/// <summary>
		/// A full game packet means a restart: state is reloaded, weapons re-checked, the kill
		/// memory and sound guard reset, and the screen redrawn. The 200 ms delay blocks the
		/// calling thread before the start sound.
		/// </summary>
		public sealed override void RecieveGame(GamePack pack){
			try{
				lastConnection = Timer.GetCurrTime ();
				App.GameState.Update (pack, App.Player.Login,null);
				App.ShowMessage (Strings.Game_restarted);
				InitWeapons ();
				App.Player.isActive = true;
				App.SocketManager.UpdatePlayer (this, App.Player);
				lastKiledEnemy="";
				isVictoryPlaed = false;
				OnUpdate ();
				Task.Delay (200).Wait ();
				Sound.Play (SoundHandler.go_go, App.UserSettings.FxVolume);
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, "RecieveGame " + e.Message);
			};
		}
		public sealed override void RecieveError(ErrorPack pack){
			try{
				lastConnection = Timer.GetCurrTime ();
				// Error types 6 and 5 both return to the main menu, with a fixed text or the
				// server's text; other types only refresh lastConnection.
				if (pack.Type == 6) {
					App.ShowMessage (Strings.You_left_the_game);
					App.NativeApp.StartScreenController (typeof(MainMenuSC));
				} else if(pack.Type == 5){
					App.ShowMessage (pack.Text);
					App.NativeApp.StartScreenController (typeof(MainMenuSC));
				}
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, e.Message);
			};
		}
		public sealed override void RecieveSoundMsg(byte[] bytes){
			try{
				lastConnection = Timer.GetCurrTime ();
				RadioSet.PlaySound (bytes);
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, e.Message);
			};
		}

		/// <summary>
		/// Volume falls with distance up to pack.MaxDistance. An explosion at volume 0.5 shakes the
		/// preview by 5 for 60.
		/// </summary>
		public sealed override void RecieveFX(AudioFXPack pack)
		{
			try{
				base.RecieveFX(pack);
				lastConnection = Timer.GetCurrTime ();
				double volume = GeoHelper.VolumeByDistance (pack.GetPosition(), App.Player.GetPosition (), pack.MaxDistance);
				Sound.PlayAudioFX (pack.Type, (float)volume);
				if (pack.Type == AudioFX.EXPLOSION_TYPE) {
					PreviewImage.Vibration ((float)(10*volume),60);
				}
				// Bomb activation starts the countdown, and deactivation clears showRespawn, which
				// ends that countdown loop.
				if (pack.Type == AudioFX.BOMBACTIVE) {
					ActivateBomb ();
				}
				if (pack.Type == AudioFX.BOMBDEACTIVE) {
					showRespawn = false;
				}
				// Only the bomb is searched again here; NearGift keeps its last value.
				NearBomb = GeoHelper.FindNearBomb (App.GameState, App.Player,App.ThisUser);
				if (NearBomb == null && NearGift == null && App.GameState.IsStarted) {
					SetGameAlarm (null);
				}
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name,  e.Message);
			};
		}
		public sealed override void RecieveUser(UserPack pack)
		{
			try{
				lastConnection = Timer.GetCurrTime ();
				// Differences are taken before ThisUser is replaced. Money 100 to 150 and points
				// 10 to 12 give +50 and +2, so a living player sees a "50 coins" message with the
				// coin sound on OK. A coins-only gain plays just the coin effect.
				int coinsAdded =  pack.Money - App.ThisUser.Money;
				int pointsAdded = pack.Points - App.ThisUser.Points;
				App.ThisUser = pack;
				App.SocketManager.GetGameUpdate (this);
				if (coinsAdded > 0 && pointsAdded > 0 && App.Player.isAlive()) {
					Action onOk = () => {
                        Sound.Play (SoundHandler.coins, VolumeFX);
					};
					string msg = Strings.YouAddedCoins + coinsAdded + " " + Strings.Coins +"!";
					App.NativeApp.ShowMessage (msg, onOk, null, "coins_add");
				}else if (coinsAdded > 0) {
                    Sound.PlayAudioFX(AudioFX.COINS,VolumeFX);
				}
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, "RecieveUser " + e.Message);
			};
		}

		/// <summary>
		/// Runs on a background task: the aim grows by acur, and the screen is scanned bulets
		/// times, at least once, so bulets = 3 gives the first scan plus loop passes 1 and 2. A
		/// task finding a countdown already running only resets it to 5. Otherwise it counts down 5
		/// × 40 ms, about 200 ms, and then shows the black aim at normal size.
		/// </summary>
		public void Shot(int acur, int bulets){	
			try{
			GameGUI.SetWeapons (App.WeaponAndTools);
			Task.Factory.StartNew (() => {
				ShowTargetSize (acur);
				GameGUI.ScanScreen (acur, SetShotResult);
				for (int i = 1; i < bulets; i++) {
					GameGUI.ScanScreen (acur, SetShotResult);
				}
				if (ShotsInProgress>0){
					ShotsInProgress = 5;
				}else{
					ShotsInProgress = 5;
					while (ShotsInProgress > 0) {
						Task.Delay (40).Wait ();
						ShotsInProgress--;
					}
					ShotsInProgress = 0;
					if (ShotsInProgress == 0) {
						ShowTargetSize (0);
					}
				}
			});
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, e.Message);
			};
		}

		/// <summary>
		/// Blocks for 500 ms waiting for the scan callback and returns whatever player it set by
		/// then, or null. A result without a colour is looked up by barcode for this team;
		/// otherwise FindPlayer matches it.
		/// </summary>
		public PlayerPack Scann(){
			PlayerPack player = null;
			ShotResult.OnScanResult onRes = (ShotResult res) => {
				if (res.Color == null) {
					player = App.GameState.GetPlayerByBarcode (res.Barcode, App.Player.isCTOteam);
				} else {
					player = App.FindPlayer (res);
				}
			};
			GameGUI.ScanScreen(0, onRes); 
			Task.Delay (500).Wait ();
			return player;
		}
		public void SetShotResult(ShotResult result){
			try{
			// Results with no barcode (0) are ignored.
			if (result == null || result.Barcode==0) {
				return;
			}
			PlayerPack pl =  App.FindPlayer (result);
			// Damage is DestructiveForce times Hits, so force 25 with 2 hits lowers life by 50. A
			// dead player who was the last one killed skips this branch.
			if(pl != null && (!pl.Login.Equals (lastKiledEnemy) ||pl.isAlive())){
					Sound.PlayHit (pl.BarCode, VolumeFX);
					EnemyPlayer = pl;
					pl.LifeLevel -= App.WeaponAndTools.CurrWeapon.DestructiveForce * result.Hits;
					GameGUI.ShowHit (result.Size);
					if (!pl.isAlive ()) {
						lastKiledEnemy = pl.Login;
						AddLog (Strings.You_killed + ": " + pl.Name);
					}
					// Offline, the kill is counted here, life is clamped to 0 and the local win
					// check runs; online, the hit is sent to the server.
					if (App.Offline) {
						if (!pl.isAlive ()) {
							App.Player.Killing++;
							App.Player.Score ++;
							pl.LifeLevel = 0;
							Sound.PlayAudioFX (AudioFX.WHEN_KILLED, VolumeFX);
						}
						WinControllOfline ();
						GameGUI.SetViewModel (App.GameState, App.Player, EnemyPlayer, App.Offline);
					}else{
						App.SocketManager.HitInPlayer (this, pl);
						GameGUI.SetViewModel (App.GameState, App.Player, EnemyPlayer, App.Offline);
					}
					GameGUI.StartTaskOnMainThred (() => { 
							imageDead.Show(false);
					});
			}else if (pl != null && !pl.isAlive ()) {
				GameGUI.StartTaskOnMainThred (() => { 
					imageDead.Show(true);
					imageDead.Vibration(5, 30);
				});
				Task.Delay (120).Wait ();
				GameGUI.StartTaskOnMainThred (() => { 
					imageDead.Show(false);
				});
			} else if (result.Barcode != 0) {
				HitOnBox (result);

			}
			// With no living enemies left, a game update is requested to learn the outcome.
			if (App.GameState.GetTeamAlivePlayers (!App.Player.isCTOteam).Count == 0) {
				App.SocketManager.GetGameUpdate (this);
			}
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, e.Message);
			};
		}

		public void ScannBox(ShotResult result){
			HitOnBox (result, false);
		}

		/// <summary>
		/// Barcode 1000 is ignored, and hit sound and effect play only for real shots.
		/// OptionBarcode values below -25 are sent as a pseudo-player online. In scan mode (shot
		/// false), -30 and below are dropped, so only -29 to -26 are sent.
		/// </summary>
		public void HitOnBox(ShotResult result, bool shot = true){
			if (result.Barcode == 1000) {
				return;
			}
			int barcode = CVObjModel.OptionBarcode (result.Barcode);
			if (shot) {
				Sound.PlayHit (result.Barcode, VolumeFX);
				GameGUI.ShowHit (result.Size);
			}
			if (barcode < -25) {
				if (barcode <= -30 && !shot){
					return;
				}
			    if (!App.Offline)
				    App.SocketManager.HitInPlayer (this, new PlayerPack (barcode, barcode,null));
			}
		}

		/// <summary>
		/// After the grunt, a background task shows the red overlay at 0.8 and waits 1 s. A living
		/// player then sees it fade by 0.1 every 100 ms. A dead player, handled only once through
		/// iamDead, drops a gift, keeps the overlay and leaves this screen unless the game is a
		/// deathmatch, where Respown can still apply.
		/// </summary>
		public void HitInMy(){
			try{
			Sound.Play (SoundHandler.uh, VolumeFX);
			if (!App.Player.isAlive()) {
				Sound.PlayAudioFX (AudioFX.WHEN_KILLED, VolumeFX);
				App.ShowMessage (Strings.You_are_lose);
			}
			Task.Factory.StartNew (() => {
				nowShowHitInMy = true;
				GameGUI.ShowHitInMy (0.8f);
				Task.Delay (1000).Wait ();
				if (App.Player.isAlive ()) {
					for(float k = 0.8f; k>0; k -= 0.1f){
						GameGUI.ShowHitInMy (k);
						Task.Delay (100).Wait ();
					}
					GameGUI.ShowHitInMy (0);
				} else if (!iamDead) {
					GiftPack gift =  App.WeaponAndTools.GetGift (this);
					if (gift != null) {
						App.SocketManager.AddGift (this, gift);
					}
					GameGUI.ShowHitInMy (0.8f);
					iamDead = true;
					if (App.GameState.GameScene != MatchScena.DEADMATCH) {
						App.NativeApp.StartScreenController (typeof(StartGameSC));
					}
				}
				nowShowHitInMy = false;
			});
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, e.Message);
			};
		}

		/// <summary>
		/// Default tap on the alarm image: the win check that fits the mode.
		/// </summary>
		private void DefaultAction(){
			if (App.Offline) {
				WinControllOfline ();
			} else {
				WinControll ();
			}
		}
		/// <summary>
		/// Acts only once the game has stopped. It shows the result, plays the victory or defeat
		/// sound once per isVictoryPlaed, and gives the game's creator a restart alarm.
		/// </summary>
		public void WinControll(){
			try{
			if (!App.Player.isAlive ()) {
				GameGUI.ShowHitInMy (0.8f);
			}
			if (!App.GameState.IsStarted) {
				App.WeaponAndTools.CurrWeapon.ReleaseShot ();
				// Team mode: victory when the player's team equals TeamWinner. The 200 ms delay
				// blocks the caller.
				if (App.GameState.GameScene == MatchScena.TEAMS) {
					ShowMessage (Strings.GetGameOverMsg (App.GameState.TeamWinner, App.GameState.StartTime, App.Player.Killing));
					if (App.Player.isCTOteam == App.GameState.TeamWinner && !isVictoryPlaed) {
						isVictoryPlaed = true;
						Task.Delay (200).Wait ();
						Sound.Play (SoundHandler.mission_completed, App.UserSettings.FxVolume);
					} else if (!isVictoryPlaed){
						isVictoryPlaed = true;
						Task.Delay (200).Wait ();
						Sound.Play (SoundHandler.mission_failed, VolumeFX);
					}
				} else if (App.GameState.GameScene == MatchScena.SURVIVAL || App.GameState.GameScene == MatchScena.BATLE_ROYALE){
					PlayerPack lastPl = App.GameState.GetAlivePlayer ();
					if (lastPl == null) {
						lastPl = new PlayerPack ();
					}
					ShowMessage (Strings.GetGameOverMsgSurv (lastPl.Name, App.GameState.StartTime, App.Player.Killing));
					if (App.Player.Login.Equals (lastPl.Login)  && !isVictoryPlaed) {
						isVictoryPlaed = true;
						Task.Delay (200).Wait ();
						Sound.Play (SoundHandler.mission_completed, App.UserSettings.FxVolume);
					} else if (!App.Player.isAlive () && !isVictoryPlaed){
						isVictoryPlaed = true;
						Task.Delay (200).Wait ();
						Sound.Play (SoundHandler.mission_failed, VolumeFX);
					}
				}else {
					// Other modes: the most kills wins, ties keep the earlier player, and Players
					// must hold at least one entry.
					PlayerPack lastPl = App.GameState.Players [0];
					foreach (PlayerPack pl in App.GameState.Players) {
						if (pl.Killing > lastPl.Killing) {
							lastPl = pl;
						}
					}
					ShowMessage (Strings.GetGameOverMsgSurv (lastPl.Name, App.GameState.StartTime, App.Player.Killing));
					if (lastPl.Login.Equals (App.Player.Login)  && !isVictoryPlaed) {
						Sound.Play (SoundHandler.mission_completed, App.UserSettings.FxVolume);
					} else if (!isVictoryPlaed){
						Sound.Play (SoundHandler.mission_failed, VolumeFX);
					}
						isVictoryPlaed = true;
				}
				// Only the creator clears bombs and gifts and, after 100 ms, gets a restart alarm
				// whose tap asks the server to restart.
				if (App.Player.Login.Equals (App.GameState.CreatorLogin)) {
					NearBomb = null;
					NearGift = null;
					App.GameState.BombsOnField.Clear ();
					App.GameState.GiftsOnField.Clear ();
					Task.Factory.StartNew (() => {
						Task.Delay (100).Wait();
						SetGameAlarm (new GameAlarm (false, 0, "", "restart", RestartGame));
					});
				}
			}
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, "WinControll  "+e.Message);
			};
		}
		public void WinControllOfline(){
			try{
				int aliveCto = 0;
				int aliveTerror = 0;
				// Counts the living players per team. Example: 0 CTO and 2 terrorists adds a
				// terrorist win, sets TeamWinner false and stops the game. With both teams at
				// zero, nothing changes.
				foreach(PlayerPack p in App.GameState.Players){
					if (p.isAlive () && p.isCTOteam) {
						aliveCto++;
					}
					if (p.LifeLevel > 0 && !p.isCTOteam) {
						aliveTerror++;
					}
				}
				if (aliveCto <= 0 && aliveTerror > 0) {
					App.GameState.TerrorWins ++;
					App.GameState.TeamWinner = false;
					App.GameState.IsStarted = false;
				}
				if (aliveTerror <= 0 && aliveCto > 0) {
					App.GameState.CTOWins ++;
					App.GameState.TeamWinner = true;
					App.GameState.IsStarted = false;
				}
				if (!App.GameState.IsStarted) {
					// Elapsed seconds: StartTime 10000 and now 75000 give 65 sec.
					int t = (int)(Timer.GetCurrTime () - App.GameState.StartTime)/1000;
					ShowMessage (Strings.GetGameOverMsg (App.GameState.TeamWinner, App.GameState.StartTime, App.Player.Killing) + '\n' + Strings.Time + t + "sec.");
					App.WeaponAndTools.CurrWeapon.ReleaseShot ();
					SetGameAlarm (new GameAlarm (false, 0, "", "restart", RestartGameOffline));
					// Blocks the caller for 500 ms before the result sound; each call while the
					// game is stopped repeats the message and the sound.
					Task.Delay (500).Wait();
					if (App.Player.isCTOteam == App.GameState.TeamWinner) {
						Sound.Play (SoundHandler.mission_completed, VolumeFX);
					} else {
						Sound.Play (SoundHandler.mission_failed, VolumeFX);
					}
				}
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, e.Message);
			};
		}

		private void InitWeapons(){
			try{
			// Weapons are rebuilt only for an inactive player or an empty arsenal, so an active
			// player keeps the current loadout.
			if (!App.Player.isActive || App.WeaponAndTools.WeaponCount == 0) {
				App.WeaponAndTools.InitWeapon (this, App.UserSettings.GameRole, App.ThisUser);
			}
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, "InitWeapons  "+ e.Message);
			};
		}

		public SocketService GetSocket(){
			return App.SocketManager;
		}
		/// <summary>
		/// The new game arrives later through RecieveGame.
		/// </summary>
		private void RestartGame(){
			App.SocketManager.RestartGame (this);
		}
		/// <summary>
		/// Local restart: fresh weapons, restarted state and zero kills, then a full redraw before
		/// the start sound.
		/// </summary>
		private void RestartGameOffline(){
			try{
				App.WeaponAndTools.InitWeapon (this, App.UserSettings.GameRole, App.ThisUser);
				App.GameState.Restart ();
				App.Player.Killing = 0;
				lastKiledEnemy = "";
				OnUpdate ();
				Task.Delay (200).Wait ();
				Sound.Play (SoundHandler.go_go, App.UserSettings.FxVolume);
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, e.Message);
			};
		}

		/// <summary>
		/// A non-null alarm marks the panel busy until ShowAlarm(null), which also hides it.
		/// </summary>
		public void ShowAlarm(GameAlarm alarm){
			try{
				if (alarm != null) {
					isAlarmBusy = true;
					SetGameAlarm (alarm);
				} else {
					isAlarmBusy = false;
					SetGameAlarm (null);
				}
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, "ShowAlarm "+e.Message);
			};
		}

		/// <summary>
		/// State resets at once; the views are hidden on the main thread.
		/// </summary>
		public void ClearAlarm(){
			isAlarmBusy = false;
			alarm = null;
			GameGUI.StartTaskOnMainThred (() => { 
				viewAlarm.Show (false);
				viewAlarmArrow.Show(false);
				ivAlarmImage.SetImage (null);
				labelAlarmText.Text = "";
			});
		}

		/// <summary>
		/// Offline it does nothing. Online, SetBomb is sent only after CheckConnection calls back,
		/// while weapons and the alarm are refreshed at once.
		/// </summary>
		public void ShotBomb(BombPack bomb){
			try{
			if (App.Offline) {
				return;
			}
			Action onOk = (() => {
				App.SocketManager.SetBomb (this, bomb);
			});
			App.SocketManager.CheckConnection (this, onOk);
			GameGUI.SetWeapons (App.WeaponAndTools);
			ShowAlarm(null);
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, e.Message);
			};
		}

		public LatLong GetMyPosition(){
			return App.Player.GetPosition ();
		}

		public void PingTest(){
			try{
			if (App.Offline) {
				return;
			}
			// lastConnection 100000 with now 121000 is over 20000, so a check runs. Stamping first
			// keeps repeated calls from starting more checks before a packet arrives.
			long time = Timer.GetCurrTime ();
			if (time - lastConnection > PingTestPeriod) {
				lastConnection = time;
				App.SocketManager.CheckConnection (this, ()=>{
					App.SocketManager.GetGameUpdate (this);
				});
			}
			}catch (Exception e){
				App.NativeApp.LogErrors (GetType().Name, "PingTest " +e.Message);
			};
		}

		public override void ConnectionState (bool state){
			GameGUI.ShowConnectionState (state, !CurrPosition.isEmty);
		}

		public void GetCoins(int id){
			App.SocketManager.MakePurchase (this, new PurchasePack (App.ThisUser.Login, id, ""));
		}
		/// <summary>
		/// With nothing shown and nothing asked for, it cleans up only if the arrow is still
		/// visible. this.alarm changes inside the main-thread task, so this check sees the state
		/// after the last task that ran. All exceptions are swallowed.
		/// </summary>
		public void SetGameAlarm(GameAlarm alarm){
			try{
				if (this.alarm == null && alarm == null) {
					if (viewAlarmArrow.IsShow()) {
						ClearAlarm ();
					}
					return;
				}
				GameGUI.StartTaskOnMainThred (() => { 
					if (alarm != null) {
						viewAlarm.Show (true);
						viewAlarmArrow.Show(true);
						// The arrow is red for danger and yellow otherwise. The slide-in runs only
						// when no alarm was showing, so updating a visible alarm does not animate
						// again.
						if (alarm.IsDanger) {
							viewAlarmArrow.Image = imageArowRed;
						} else {
							viewAlarmArrow.Image = imageArowYelow;
						}
						viewAlarmArrow.Rotate (alarm.Rotate);
						ivAlarmImage.SetImage (alarm.ImageName);
						ivAlarmImage.OnTouchDown (alarm.OnClick);
						labelAlarmText.Text = alarm.Text;
						if (this.alarm == null) {
							viewAlarm.Animation (0, 500, 0, 0, 300, 0);
						}
						this.alarm = alarm.Clone();
					} else {
						// Hiding restores the default tap action, slides the panel out and hides
						// it when the animation ends.
						labelAlarmText.Text = "";
						ivAlarmImage.OnTouchDown (new Action (DefaultAction));
						Action onEnd ;
						onEnd = () => {
							viewAlarm.Show (false);
							viewAlarmArrow.Show (false);
							ivAlarmImage.SetImage ("");
						};
						viewAlarm.Animation (0, 0, 0, 500, 300, 0, onEnd);
						this.alarm = null;
					}
				});
			}catch{}
		}

		/// <summary>
		/// Null slides a visible toast out. Text slides in only when the toast was hidden, so
		/// countdowns that update every second do not animate again.
		/// </summary>
		public void ShowMessage (string text){
			GameGUI.StartTaskOnMainThred (() => { 
				if (text != null) {
					bool show = viewToast.IsShow();
					textViewToast.Text = text;
					viewToast.Show (true);
					textViewToast.Show (true);
					if (!show) {
						viewToast.Animation (0, -500, 0, 0, 300, 0);
					}
				} else if(viewToast.IsShow()){
					viewToast.Animation (0, 0, 0, -500, 300, 0, () => { viewToast.Show (false); });
				}
			});
		}

		/// <summary>
		/// Scale is x/10 over 1, so x = 5 shows the red aim at 1.5 and x = 0 the black aim at 1.0.
		/// The lock covers only the scheduling.
		/// </summary>
		public void ShowTargetSize(int x){
			float scale = 0;
			lock (imageViewTarget) {
				scale = x/10f;
				GameGUI.StartTaskOnMainThred (() => { 
					if (x > 0) {
						imageViewTarget.Image = imageAimRed;
					}else{
						imageViewTarget.Image = imageAimBlack;
					}
					imageViewTarget.Scale (1f + scale);
					imageViewTarget.Show (true);
				});
			}
		}

		private void ToBack(){
		}

		/// <summary>
		/// Shared by Respown and ActivateBomb, so only one of their countdowns runs at a time;
		/// BOMBDEACTIVE also clears it.
		/// </summary>
		private bool showRespawn = false;
		/// <summary>
		/// Counts down 10 s in the toast, then restores life to 100, activates the player, clears
		/// iamDead, informs the server, rebuilds weapons and clears the overlay.
		/// </summary>
		public void Respown(){
			if (showRespawn) {
				return;
			}
			showRespawn = true;
			Sound.Play (SoundHandler.first_aid, VolumeFX);
			Task.Factory.StartNew (() => {
				for (int i = 10; i > 0; i--) {
					ShowMessage (" Respawn: " + i + " sec.");
					Task.Delay (1000).Wait ();
				}
				ShowMessage (null);
				App.Player.LifeLevel = 100;
				App.Player.isActive = true;
				iamDead = false;
				App.SocketManager.UpdatePlayer (this, App.Player);
				App.WeaponAndTools.InitWeapon (this, App.UserSettings.GameRole, App.ThisUser);
				GameGUI.ShowHitInMy (0);
				Task.Delay (200).Wait ();
				Sound.Play (SoundHandler.go_go, VolumeFX);
				showRespawn = false;
			});
		}
		/// <summary>
		/// Ignored during another countdown, when dead or offline. Each of the 60 steps waits up to
		/// two 500 ms halves, about 60 s in all. A cleared flag, death or game end sets i to 0,
		/// which ends the loop.
		/// </summary>
		public void ActivateBomb(){
			if (showRespawn || !App.Player.isAlive() || App.Offline) {
				return;
			}
			showRespawn = true;
			Task.Factory.StartNew (() => {
				for (int i = 60; i > 0; i--) {
					ShowMessage (" Bomb timer: " + i + " sec.");
					if (!showRespawn || !App.Player.isAlive () || !App.GameState.IsStarted) {
						i = 0;
					} else {
						Task.Delay (500).Wait ();
					}
					if (!showRespawn || !App.Player.isAlive () || !App.GameState.IsStarted) {
						i = 0;
					} else {
						Task.Delay (500).Wait ();
					}
				}
				ShowMessage (null);
				showRespawn = false;
			});
		}
	}
}
