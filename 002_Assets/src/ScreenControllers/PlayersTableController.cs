/*
 * Fills one table row per PlayerPack on the game-start screen: team icon, avatar, name, barcode,
 * score, state, a delete button for the game's creator, and a color cell tied to the stored
 * colors. The offline flag, the own player and the admin flag are read from the app once in the
 * constructor and stay fixed for the controller's life, while SetList swaps the data and redraws.
 */
using System.Collections.Generic;
using RenvaLia.CrossGUI;
using RenvaLia.SocketPaskages;
using RenvaLia.HardwareClasses;
using RenvaLia.ScreenControllerListeners;
using RenvaLia.Сonstants;
using RenvaLia.Bean;

namespace RenvaLia.ScreenControllers
{
	public class PlayersTableController : CrossTableController
	{

		List<PlayerPack> list;
		StartGameSC controller;
		PlayerPack myplayer;
		bool admin;
		bool isOffline;

		public PlayersTableController(StartGameSC controller, CrossTable table, string cellId, List<PlayerPack> list) : base(table, cellId)
		{
			this.controller = controller;
			isOffline = controller.GetApp.Offline;
			this.list = list;
			myplayer = controller.GetApp.Player;
			// Admin means the own login equals the game's creator login, which requires a current
			// GameState.
			admin = controller.GetApp.UserSettings.Login.Equals(controller.GetApp.GameState.CreatorLogin);
		}

		public void SetList(List<PlayerPack> list)
		{
			this.list = list;
			UpdateTable();
		}

		public override CrossView UpdateCell(CrossTableCell view, int Id)
		{
			PlayerPack pl = list[Id];


			view.FindImageButton("ibUserIcon").SetBackImage(pl.isCTOteam ? "icon_ato" : "icon_terror");
			if (pl.AvatarB64 == null)
			{
				view.FindImageButton("ibAvatar").SetBackImage(pl.isCTOteam ? "n_cto_soldier" : "n_terror_soldier");
			}
			else
			{
				view.FindImageButton("ibAvatar").SetBackImageBase64(pl.AvatarB64);
			}

			view.FindTextLabel("Name").SetText(pl.Name);
			view.FindTextLabel("PlayerBarcode").SetText(pl.BarCode.ToString());
			view.FindTextLabel("UserScore").SetText(pl.Score.ToString());
			// A dead player shows the dead icon whatever isActive says.
			if (!pl.isAlive()){
				view.FindImageButton("imageButtonReady").SetBackImage("dead_pl");
			}
			else{
				view.FindImageButton("imageButtonReady").SetBackImage(pl.isActive ? "ready_ok" : "ready_no");
			}

			// Only the creator gets a working delete button; for everyone else it is hidden.
			if (admin)
			{
				view.FindImageButton("imageButtonDel").OnTouchDown(new System.Action(delegate {
					controller.DeletePlayer(pl.Login);
				}));
			}
			else
			{
				view.FindImageButton("imageButtonDel").Show(false);
			}



			CrossImageView v = view.FindImageView("ivColor");
			ColorP color = controller.GetApp.FindColor(pl.Login);

			// Rows with a barcode below 33, and the own row, get an empty color cell with no tap
			// action. Other rows open RedactColor when tapped and show a camera icon until a color
			// is stored, then show the color itself.
			if ((pl.BarCode < 33) || (pl.Login.Equals(myplayer.Login)))
			{
				v.SetImage(null);
				v.SetBackImage(null);         
			}
			else
			{
				if (color == null)
				{
					v.SetImage("camera");
					v.SetBackImage(null);
					v.OnTouchDown(new System.Action(delegate {
						controller.RedactColor(pl.Login);
					}));
				}
				else
				{
					v.SetImage(null);
					v.SetBackColor(color.GetColorInt());
                    v.OnTouchDown(new System.Action(delegate {
                        controller.RedactColor(pl.Login);
                    }));
				}
			}
			return base.UpdateCell(view, Id);
		}

		public override int GetCount()
		{
			return list.Count;
		}
	}
	}
