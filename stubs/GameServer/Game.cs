// Stand-in for the game's server (not part of this code): users, games and the answer to each command SocketService sends.
using System;
using System.Collections.Generic;
using RenvaLia.PCLHelpers;
using RenvaLia.Shop;
using RenvaLia.SocketPaskages;

namespace GameServer
{
    public partial class Server
    {
        const int StartMoney = 100;
        readonly Dictionary<string, UserPack> users = new Dictionary<string, UserPack>();
        readonly Dictionary<string, string> avatars = new Dictionary<string, string>();
        readonly List<GamePack> games = new List<GamePack>();
        readonly Dictionary<Guid, long> bombTimes = new Dictionary<Guid, long>();
        readonly PriceList prices = new PriceList();
        readonly Random random = new Random();

        void Handle(Conn c, short cmd, byte[] body)
        {
            switch (cmd)
            {
                case 5: Authorize(c, Read<AuthorPack>(body)); return;
                case 87: Send(c, 90); return;
                case 110: Send(c, 115, prices); return;
            }
            if (c.Login == null) return;
            UserPack user = users[c.Login];
            GamePack game = games.Find(g => g.GetPlayer(c.Login) != null);
            switch (cmd)
            {
                case 37: Create(c, user, game, Read<CreateGamePack>(body)); return;
                case 47:
                    if (game != null) Send(c, 50, game);
                    else Send(c, 2, new ErrorPack(3, "You are not in a game"));
                    return;
                case 65: Send(c, 66, new AllGamesPack { gameInfo = games.ConvertAll(Info) }); return;
                case 67: Join(c, user, game, Read<ConnectToGamePack>(body)); return;
                case 105: Buy(user, Read<PurchasePack>(body)); Send(c, 10, user); return;
                case 127:
                    var avatar = Read<AvatarPack>(body);
                    avatars.TryGetValue(avatar.Login, out avatar.AvatarB64);
                    Send(c, 130, avatar);
                    return;
            }
            if (game == null) return;
            switch (cmd)
            {
                case 55:
                    game.Restart();
                    game.Players.ForEach(p => p.Killing = 0);
                    game.BombsOnField.Clear();
                    game.GiftsOnField.Clear();
                    Broadcast(game, 60, game);
                    return;
                case 57:
                    games.Remove(game);
                    Broadcast(game, 2, new ErrorPack(5, "The game is stopped"));
                    return;
                case 72: Leave(game, c.Login); return;
                case 165: Leave(game, Read<PlayerPack>(body).Login); return;
                case 100: Send(c, 63, game); return;
                case 30: // a team game's radio: to the team, and to an opponent with radio exploration unless the set is protected
                    var sender = game.GetPlayer(c.Login);
                    Broadcast(game, 30, body, c, to => game.GameScene != 0 || to.isCTOteam == sender.isCTOteam || users[to.Login].RadioExploration && !user.ProfRadioSet);
                    return;
                case 150: Broadcast(game, 150, body, c); return;
                case 75:
                    var p = Read<PlayerPack>(body);
                    var pl = game.GetPlayer(p.Login);
                    if (pl == null) return;
                    pl.Name = p.Name;
                    pl.LifeLevel = p.LifeLevel;
                    pl.isCTOteam = p.isCTOteam;
                    pl.isActive = p.isActive;
                    pl.BarCode = p.BarCode;
                    pl.LatPosition = p.LatPosition;
                    pl.LongPosition = p.LongPosition;
                    break;
                case 78:
                    var pos = Read<PlayerPack>(body);
                    var me = game.GetPlayer(c.Login);
                    me.LatPosition = pos.LatPosition;
                    me.LongPosition = pos.LongPosition;
                    if (game.GameScene == 3 && c.Login == game.CreatorLogin && game.XPosition.isEmty)
                    {
                        game.XLat = pos.LatPosition; // the deathmatch's X point: where the creator stands
                        game.XLot = pos.LongPosition;
                    }
                    break;
                case 77:
                    var hit = Read<PlayerPack>(body);
                    var target = game.GetPlayer(hit.Login);
                    if (target != null && hit.LifeLevel < target.LifeLevel) Hurt(game, target, hit.LifeLevel, c.Login);
                    break;
                case 80:
                    var bomb = Read<BombPack>(body);
                    bomb.CreatorLogin = c.Login;
                    bomb.isActive = true;
                    bombTimes[bomb.ID] = Environment.TickCount64;
                    game.BombsOnField.Add(bomb);
                    break;
                case 120: game.GiftsOnField.Add(Read<GiftPack>(body)); break;
                case 125:
                    var gift = Read<GiftPack>(body);
                    game.GiftsOnField.RemoveAll(g => g.ID == gift.ID);
                    break;
                default: return;
            }
            CheckOver(game);
            Broadcast(game, 63, game);
        }

        void Authorize(Conn c, AuthorPack a)
        {
            if (!users.TryGetValue(a.Login, out var user))
                users[a.Login] = user = new UserPack(a.Login, a.Password, a.Name, 0, 0, StartMoney) { ID = Guid.NewGuid(), DataRegistration = DateTime.Now.Ticks };
            user.Name = a.Name;
            user.Ver = a.Ver;
            c.Login = a.Login;
            Send(c, 10, user);
        }

        void Create(Conn c, UserPack user, GamePack old, CreateGamePack p)
        {
            if (old != null) Remove(old, user.Login);
            var game = new GamePack { Id = Guid.NewGuid(), Name = p.Name, CreatorLogin = user.Login, GameType = p.GameType, GameScene = p.GameScene, PinCode = random.Next(1000, 10000).ToString(), IsStarted = true };
            game.AddPlayer(new PlayerPack { Login = user.Login, Name = user.Name, BarCode = p.MyBarCode, isActive = false });
            if (p.AvatarB64 != null) avatars[user.Login] = p.AvatarB64;
            games.Add(game);
            Send(c, 40, game);
        }

        void Join(Conn c, UserPack user, GamePack old, ConnectToGamePack p)
        {
            var game = games.Find(g => g.Id == p.GameID);
            if (game == null)
            {
                Send(c, 2, new ErrorPack(3, "No such game"));
                return;
            }
            if (old != game)
            {
                if (old != null) Remove(old, user.Login);
                bool cto = game.GetTeamAllPlayers(true).Count <= game.GetTeamAllPlayers(false).Count;
                game.AddPlayer(new PlayerPack { Login = user.Login, Name = user.Name, BarCode = p.MyBarCode, isCTOteam = cto, isActive = false });
            }
            if (p.AvatarB64 != null) avatars[user.Login] = p.AvatarB64;
            Send(c, 70, game);
            Broadcast(game, 63, game, c);
        }

        // the player leaves (exit, or deleted from the lobby): error 6 to that player, the game to the others
        void Leave(GamePack game, string login)
        {
            foreach (var c in conns.FindAll(x => login.Equals(x.Login))) Send(c, 2, new ErrorPack(6, "You left the game"));
            Remove(game, login);
        }

        void Remove(GamePack game, string login)
        {
            game.DellPlayer(login);
            if (game.Players.Count == 0) games.Remove(game);
            else Broadcast(game, 63, game);
        }

        void Broadcast(GamePack game, short cmd, object pack, Conn except = null, Func<PlayerPack, bool> hears = null)
        {
            foreach (var c in conns)
                if (c != except && c.Login != null && game.GetPlayer(c.Login) is PlayerPack to && (hears == null || hears(to))) Send(c, cmd, pack);
        }

        static GameInfo Info(GamePack g)
        {
            return new GameInfo { Id = g.Id, Name = g.Name, Creator = g.GetPlayer(g.CreatorLogin)?.Name ?? g.CreatorLogin, CreatorLogin = g.CreatorLogin, Count = g.Players.Count.ToString(), PinCode = g.PinCode, IsStarted = g.IsStarted, IsLockGame = g.IsLockGame };
        }

        // life only goes down by a hit; a kill counts for the shooter
        void Hurt(GamePack game, PlayerPack target, int life, string by)
        {
            if (!game.IsStarted || !target.isAlive()) return;
            target.LifeLevel = Math.Max(life, 0);
            var shooter = game.GetPlayer(by);
            if (!target.isAlive() && shooter != null && shooter != target)
            {
                shooter.Killing++;
                shooter.Score++;
            }
        }

        // teams: over when one team has nobody alive; deathmatch: a round of 10 minutes; the other scenes: when at most one player is alive
        static void CheckOver(GamePack g)
        {
            if (!g.IsStarted) return;
            if (g.GameScene == 0)
            {
                int cto = g.GetTeamAlivePlayers(true).Count, terror = g.GetTeamAlivePlayers(false).Count;
                if (g.GetTeamAllPlayers(true).Count == 0 || g.GetTeamAllPlayers(false).Count == 0 || (cto > 0 && terror > 0)) return;
                g.TeamWinner = cto > 0;
                if (cto > 0) g.CTOWins++;
                else g.TerrorWins++;
            }
            else if (g.GameScene == 3)
            {
                if ((Timer.GetCurrTime() - g.StartTime + 86400000) % 86400000 < 600000) return; // the time of day in ms
            }
            else if (g.Players.Count < 2 || g.Players.FindAll(p => p.isAlive()).Count > 1) return;
            g.IsStarted = false;
        }

        // bombs: grenades, radio mines and artillery go off after their delay; a mine, once armed, when somebody steps near it
        void Tick()
        {
            foreach (var game in games.ToArray())
            {
                if (game.GameScene == 3 && game.IsStarted)
                {
                    CheckOver(game);
                    if (!game.IsStarted) Broadcast(game, 63, game);
                }
                foreach (var bomb in game.BombsOnField.ToArray())
                {
                    if (Environment.TickCount64 - bombTimes[bomb.ID] < bomb.DelayTime) continue;
                    if (bomb.Type == BombPack.MINE_PMN3 && !game.Players.Exists(p => p.isAlive() && Distance(p, bomb) <= bomb.ActivateDistance)) continue;
                    game.BombsOnField.Remove(bomb);
                    bombTimes.Remove(bomb.ID);
                    Broadcast(game, 85, new AudioFXPack(bomb));
                    foreach (var p in game.Players.ToArray())
                    {
                        double d = Distance(p, bomb);
                        if (d <= bomb.DestrucDistance) Hurt(game, p, p.LifeLevel - (int)(bomb.Power * (1 - d / bomb.DestrucDistance)), bomb.CreatorLogin);
                    }
                    CheckOver(game);
                    Broadcast(game, 63, game);
                }
            }
        }

        // a player with no position yet is nowhere
        static double Distance(PlayerPack p, BombPack b)
        {
            return p.GetPosition().isEmty ? double.MaxValue : GeoHelper.Distance(p.GetPosition(), b.GetPosition());
        }

        void Buy(UserPack u, PurchasePack p)
        {
            (int price, Action give) buy = p.ProductId switch
            {
                ShopProducts.MAGAZINE_AK => (prices.MAGAZINE_AK, () => u.AddMagazinesAK++),
                ShopProducts.MAGAZINE_SVD => (prices.MAGAZINE_SVD, () => u.AddMagazinesSVD++),
                ShopProducts.MAGAZINE_PK => (prices.MAGAZINE_PK, () => u.AddMagazinesPK++),
                ShopProducts.MAGAZINE_PM => (prices.MAGAZINE_PM, () => u.AddMagazinesPM++),
                ShopProducts.MAGAZINE_BARRET => (prices.MAGAZINE_BARRET, () => u.AddMagazinesBarret++),
                ShopProducts.MAGAZINE_NSVT => (prices.MAGAZINE_NSVT, () => u.AddMagazinesNSVT++),
                ShopProducts.MAGAZINE_VAL => (prices.MAGAZINE_VAL, () => u.AddMagazinesVAL++),
                ShopProducts.MAGAZINE_REM870 => (prices.MAGAZINE_REM870, () => u.AddMagazinesRem870++),
                ShopProducts.GRANADE => (prices.GRANADE, () => u.AddGranades++),
                ShopProducts.MINE => (prices.MINE, () => u.AddMines++),
                ShopProducts.LAND_MINE => (prices.LAND_MINE, () => u.AddLandMine++),
                ShopProducts.ARMOR_WEAR => (prices.ARMOR_WEAR, () => u.ArmorWear++),
                ShopProducts.COMUFLAGE_WEAR => (prices.COMUFLAGE_WEAR, () => u.CamouflageWear = true),
                ShopProducts.RADIO_SET => (prices.RADIO_SET, () => u.RadioSet = true),
                ShopProducts.PROF_RADIO_SET => (prices.PROF_RADIO_SET, () => u.ProfRadioSet = true),
                ShopProducts.RADIO_EXPLORATION => (prices.RADIO_EXPLORATION, () => u.RadioExploration = true),
                ShopProducts.ENGENEERING_EUQIP => (prices.ENGENEERING_EUQIP, () => u.EngeneeringEuqip = true),
                ShopProducts.MUFLLER => (prices.MUFLLER, () => u.Muffler = true),
                ShopProducts.OPTICAL_SIGHT => (prices.OPTICAL_SIGHT, () => u.OpticalSight = true),
                ShopProducts.FIRST_AID_KIT => (prices.FIRST_AID_KIT, () => u.FirstAidKit++),
                ShopProducts.AERO_RECON => (prices.AERO_RECON, () => u.AeroReconnaissance++),
                ShopProducts.ARTILLERY => (prices.ARTILLERY, () => u.Artillery++),
                ShopProducts.MAP => (prices.MAP, () => u.Map = true),
                ShopProducts.SERGEANTS_SCHOOL => (prices.SERGEANTS_SCHOOL, () => u.Rank = Math.Max(u.Rank, 3)),
                ShopProducts.OFFICER_SCHOOL => (prices.OFFICER_SCHOOL, () => u.Rank = Math.Max(u.Rank, 9)),
                ShopProducts.COINS_50 => (0, () => u.Money += 50), // coins picked up as a gift in the game
                ShopProducts.COINS_100 => (0, () => u.Money += 100),
                _ => (0, null)
            };
            if (buy.give == null || buy.price > u.Money) return;
            u.Money -= buy.price;
            buy.give();
        }
    }
}
