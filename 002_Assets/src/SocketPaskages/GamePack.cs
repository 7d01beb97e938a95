/*
 * Holds the state of one game: identity and settings, team win counts, a reference point, and the
 * lists of players, bombs and gifts on the field. Players come either as full PlayerPack objects
 * or as compact PlayerPackS entries. Decompress converts the compact list, and Update merges a
 * newer GamePack into this instance. The merge keeps existing PlayerPack objects matched by Login,
 * so fields it does not copy, such as AvatarB64, survive. It also reports joins, deaths, hits and
 * heals through an optional GameSC. Lookup helpers find players by login, name, team or barcode.
 */
using RenvaLia.Bean;
using RenvaLia.PCLHelpers;
using RenvaLia.ScreenControllers;
using System;
using System.Collections.Generic;

namespace RenvaLia.SocketPaskages
{
    public class GamePack
    {
        public Guid Id;
        public String Name;
        public String CreatorLogin;
        public int GameType;
        public int GameScene;
        public String PinCode;
        public bool IsStarted;
        public bool IsLockGame;
        public bool TeamWinner;
        public int CTOWins;
        public int TerrorWins;
        public Int64 StartTime;
        public Int64 ServerTime;

        public double XLat;
        public double XLot;

        public List<PlayerPack> Players;
        /// <summary>
        /// Update reads this compact list only when Players in the incoming pack is null or empty.
        /// </summary>
        public List<PlayerPackS> PlayersS;
        public List<BombPack> BombsOnField;
        public List<GiftPack> GiftsOnField;

        /// <summary>
        /// PlayersS stays null, and StartTime is taken from Timer.GetCurrTime when the pack is
        /// built.
        /// </summary>
        public GamePack()
        {
            Players = new List<PlayerPack>();
            IsStarted = false;
            GameType = 0;
            BombsOnField = new List<BombPack>();
            GiftsOnField = new List<GiftPack>();
            this.Name = Сonstants.Strings.Training_game;
            this.StartTime = Timer.GetCurrTime();
        }

        /// <summary>
        /// Runs only when Players is empty and PlayersS has entries; null entries are skipped.
        /// PlayersS is cleared afterwards, so a second call does nothing.
        /// </summary>
        public void Decompress()
        {
            if (Players != null && Players.Count > 0)
                return;
            if (PlayersS == null || PlayersS.Count == 0)
                return;
            Players = new List<PlayerPack>();
            foreach(PlayerPackS p in PlayersS)
            {
                if (p != null && p.Decompress()!=null)
                    Players.Add(p.Decompress());
            }
            PlayersS = null;
        }

        public LatLong XPosition
        {
            get{ return new LatLong(XLat, XLot); }
        }

        public void AddPlayer(PlayerPack player)
        {
            Players.Add(player);
        }

        /// <summary>
        /// Builds a display name from name plus the current player count. For name "Bot" with 2
        /// players the name is "Bot 2", or "Bot_ 2" if a player already has that name. The new
        /// player is a non-CTO target; with barcode 7 its login is "target_Bot 27".
        /// </summary>
        public void AddPlayer(int barcode, string name="")
        {
            if(GetPlayerByName(name+" "+Players.Count)!=null)
            {
                name += "_";
            }
            PlayerPack player = new PlayerPack(barcode, name+" "+Players.Count);
            Players.Add(player);
        }

        /// <summary>
        /// Returns the first player whose Login matches exactly, or null.
        /// </summary>
        public PlayerPack GetPlayer(String Login)
        {
            foreach(PlayerPack player in Players)
            {
                if (player.Login.Equals(Login))
                    return player;
            }
            return null;
        }

        public PlayerPack GetPlayerByName(String name)
        {
            foreach (PlayerPack player in Players)
            {
                if (player.Name.Equals(name))
                    return player;
            }
            return null;
        }

        public PlayerPack GetAlivePlayer()
        {
            foreach (PlayerPack player in Players)
            {
                if (player.isAlive())
                    return player;
            }
            return null;
        }

        /// <summary>
        /// The match is removed after the loop because removing from a List during foreach over it
        /// throws. With duplicate logins, the last match is the one removed.
        /// </summary>
        public void DellPlayer(String Login)
        {
            PlayerPack dell = null;
            foreach (PlayerPack player in Players)
            {
                if (player.Login.Equals(Login))
                    dell=player;
            }
            if (dell != null)
                Players.Remove(dell);
        }

        /// <summary>
        /// true selects CTO-team players and false selects the others. A new list is returned each
        /// time, so changing it does not change Players.
        /// </summary>
        public List<PlayerPack> GetTeamAlivePlayers(bool team)
        {
            List<PlayerPack> teamplayers = new List<PlayerPack>();
            foreach (PlayerPack player in Players)
            {
                if ((player.isCTOteam == team)&&(player.isAlive()))
                    teamplayers.Add(player);
            }
            return teamplayers;
        }

        public List<PlayerPack> GetTeamAllPlayers(bool team)
        {
            List<PlayerPack> teamplayers = new List<PlayerPack>();
            foreach (PlayerPack player in Players)
            {
                if (player.isCTOteam == team)
                    teamplayers.Add(player);
            }
            return teamplayers;
        }

        /// <summary>
        /// Copies settings, win counts, StartTime and the reference point from game, while Id,
        /// Name, CreatorLogin and ServerTime keep this instance's values. The bomb and gift lists
        /// are taken by reference, so after the call this pack shares them with game.
        /// </summary>
        public void Update(GamePack game, string login, GameSC gameSC=null)
        {
            GameType = game.GameType;
            GameScene = game.GameScene;
            PinCode = game.PinCode;
            IsStarted = game.IsStarted;
            IsLockGame = game.IsLockGame;
            TeamWinner = game.TeamWinner;
            CTOWins = game.CTOWins;
            TerrorWins = game.TerrorWins;

            BombsOnField = game.BombsOnField;
            GiftsOnField = game.GiftsOnField;
            this.StartTime = game.StartTime;

            XLat = game.XLat;
            XLot = game.XLot;
            if (game.Players==null || game.Players.Count==0)
            {
                UpdatePlayersS(game, login, gameSC);
            }
            else
            {
                UpdatePlayers(game, login, gameSC);
            }
        }

        /// <summary>
        /// Rebuilds Players in the incoming order. A known login keeps its existing object, updated
        /// in place; an unknown login is added as received; a player missing from game is dropped.
        /// </summary>
        public void UpdatePlayers(GamePack game, string login, GameSC gameSC)
        {
            List<PlayerPack> updatePlayers = new List<PlayerPack>();
            bool isNew;
            foreach (PlayerPack player in game.Players)
            {
                isNew = true;
                foreach (PlayerPack gplayer in Players)
                {
                    if (player.Login.Equals(gplayer.Login))
                    {
                        // Joins and deaths are checked before gplayer.Update, because after it the
                        // old isActive and LifeLevel values are gone.
                        if ((!gplayer.isActive) && player.isActive)
                        {
                            if ((gameSC != null))
                            {
                                gameSC.AddLog(player.Name + " " + Сonstants.Strings.in_game);
                            }
                        }
                        if ((gplayer.isAlive()) && (!player.isAlive()))
                        {
                            if ((gameSC != null))
                            {
                                gameSC.AddLog(player.Name + " " + Сonstants.Strings.Left_the_game);
                            }
                        }
                        // Example: a local LifeLevel of 100 against an incoming 70 gives -1, and
                        // HitInMy runs only if this is the logged-in user. A rise to 100 gives 1
                        // and plays the first-aid sound.
                        short playerHit = gplayer.Update(player);
                        if (playerHit == -1)
                        {
                            if ((login.Equals(gplayer.Login))&&(gameSC!=null))
                            {
                                gameSC.HitInMy();
                            }                         
                        }
                        if (playerHit == 1)
                        {
                            if ((login.Equals(gplayer.Login)) && (gameSC != null))
                            {
                                gameSC.Sound.PlayAudioFX(AudioFXPack.FIRST_AID_TYPE, 1);
                            }
                        }
                        updatePlayers.Add(gplayer);
                        isNew = false;
                    }
                }
                if (isNew)
                {
                    updatePlayers.Add(player);
                }
            }
            // Clear and AddRange keep the same list instance, so any code holding a reference to
            // Players sees the merged list.
            Players.Clear();
            Players.AddRange(updatePlayers);
        }

        /// <summary>
        /// Same merge for compact entries. New players are built through Decompress, so their
        /// AvatarB64 starts null.
        /// </summary>
        public void UpdatePlayersS(GamePack game, string login, GameSC gameSC)
        {
            List<PlayerPack> updatePlayers = new List<PlayerPack>();
            bool isNew;
            foreach (PlayerPackS player in game.PlayersS)
            {
                isNew = true;
                foreach (PlayerPack gplayer in Players)
                {
                    if (player.Lg.Equals(gplayer.Login))
                    {
                        if ((!gplayer.isActive) && player.Ac)
                        {
                            if ((gameSC != null))
                            {
                                gameSC.AddLog(player.Nm + " " + Сonstants.Strings.in_game);
                            }
                        }
                        if ((gplayer.isAlive()) && (!player.isAlive()))
                        {
                            if ((gameSC != null))
                            {
                                gameSC.AddLog(player.Nm + " " + Сonstants.Strings.Left_the_game);
                            }
                        }
                        short playerHit = gplayer.Update(player);
                        if (playerHit == -1)
                        {
                            if ((login.Equals(gplayer.Login)) && (gameSC != null))
                            {
                                gameSC.HitInMy();
                            }
                        }
                        if (playerHit == 1)
                        {
                            if ((login.Equals(gplayer.Login)) && (gameSC != null))
                            {
                                gameSC.Sound.PlayAudioFX(AudioFXPack.FIRST_AID_TYPE, 1);
                            }
                        }
                        updatePlayers.Add(gplayer);
                        isNew = false;
                    }
                }
                if (isNew)
                {
                    updatePlayers.Add(player.Decompress());
                }
            }
            Players.Clear();
            Players.AddRange(updatePlayers);
        }

        /// <summary>
        /// For each player whose AvatarB64 is null or shorter than 10 characters, requests an
        /// avatar through the app's SocketManager.
        /// </summary>
        public void CheckAvatars(ScreenController controller)
        {
            foreach(PlayerPack pl in Players)
            {
                if (pl.AvatarB64 == null || pl.AvatarB64.Length<10)
                    controller.GetApp.SocketManager.GetPlayerAvatar(controller, new AvatarPack(pl.Login));
            }
        }

        /// <summary>
        /// Among alive, active players of the given team with this barcode, returns the one with
        /// the highest LifeLevel, keeping the earlier one on a tie. For matches at 40 and 80 it
        /// returns the one at 80; with no match it returns null.
        /// </summary>
        public PlayerPack GetPlayerByBarcode(int barcode, bool team)
        {
            PlayerPack player_by_barcode = null;
            foreach (PlayerPack player in GetTeamAlivePlayers(team))
            {
                if ((player.BarCode == barcode)&& (player.isActive))
                {
                    if (player_by_barcode == null)
                    {
                        player_by_barcode = player;
                    }
                    if (player.LifeLevel > player_by_barcode.LifeLevel)
                    {
                        player_by_barcode = player;
                    }
                }
            }
            return player_by_barcode;
        }

        /// <summary>
        /// Searches every player except myLogin for an active match. The first match is taken, then
        /// replaced by any later match whose LifeLevel is above 0. For matches A (0), B (30) and C
        /// (50) in that order it returns C; a lone dead match is still returned.
        /// </summary>
        public PlayerPack GetPlayerByBarcode(int barcode, string myLogin)
        {
            PlayerPack player_by_barcode = null;
            foreach (PlayerPack player in Players)
            {
                if ((player.BarCode == barcode) && (player.isActive)&&(!player.Login.Equals(myLogin)))
                {
                    if (player_by_barcode == null)
                    {
                        player_by_barcode = player;
                    }
                    else if (player.LifeLevel > 0)
                    {
                        player_by_barcode = player;
                    }
                }
            }
            return player_by_barcode;
        }

        /// <summary>
        /// Marks the game as started, sets every player to LifeLevel 100 and active, and restarts
        /// StartTime from Timer.GetCurrTime.
        /// </summary>
        public void Restart()
        {
            IsStarted = true;
            foreach (PlayerPack pl in Players)
            {
                pl.LifeLevel = 100;
                pl.isActive = true;
            }
            StartTime = Timer.GetCurrTime();
        }
    }
}
