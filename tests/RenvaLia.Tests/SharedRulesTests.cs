/*
 * Unit tests for the game's shared rules: weapon kits and their ammunition arithmetic, shop
 * listing and pricing, merging of game-state packs, picking the player a shot hit by barcode and
 * colour, socket framing, audio round trips, server selection and geographic helpers. Most tests
 * build an AppController through App or Game, whose listener and sound pool are DispatchProxy or
 * in-memory fakes, and then drive one rule directly. Kit turns a weapon controller into a compact
 * string, so a whole loadout can be compared in one assertion. Several tests change static state,
 * such as DeviceInfo.IsAndroid, PriceList and the current server, so results can depend on what
 * ran earlier in the same collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using RenvaLia.Bean;
using RenvaLia.CrossGUI;
using RenvaLia.HardwareInterfaces;
using RenvaLia.PCLHelpers;
using RenvaLia.ScreenControllerListeners;
using RenvaLia.ScreenControllers;
using RenvaLia.Shop;
using RenvaLia.SocketAPI;
using RenvaLia.SocketPaskages;
using RenvaLia.WeaponAndEquip;
using RenvaLia.WeaponAndTools;
using RenvaLia.Сonstants;
using Xunit;

namespace RenvaLia.Tests;

// The app's statics (AppController.Instance, Weapon's game, UrlConst, PriceList) are shared: keep these in one collection.
[Collection("RenvaLia statics")]
public class SharedRulesTests
{
    // Test listener: keeps nothing, hands back the default settings and a fixed login.
    public class Listener : DispatchProxy
    {
        /// <summary>
        /// DispatchProxy routes every interface call here by method name. GetLocalSettings echoes
        /// its first argument. GetUserLogin gives the login that FindPlayer treats as the local
        /// player. Any other method answers null.
        /// </summary>
        protected override object Invoke(MethodInfo m, object[] a) =>
            m.Name == "GetLocalSettings" ? a[0] : m.Name == "GetUserLogin" ? "me_player" : null;
    }
    /// <summary>
    /// Load numbers sounds 1, 2, 3 in call order, so each loaded sound gets a distinct id; Play
    /// does nothing.
    /// </summary>
    class Pool : CrossSoundPool { int n; public int Load(string s) => ++n; public void Play(int id, float v) { } }
    // ...and a screen that has none of the views.
    public class ScreenListener : Listener
    {
        /// <summary>
        /// Only GetGUIcontroller is answered differently, with a fresh NativeGUI proxy whose own
        /// calls fall back to the plain Listener rules.
        /// </summary>
        protected override object Invoke(MethodInfo m, object[] a) =>
            m.Name == "GetGUIcontroller" ? DispatchProxy.Create<NativeGUI, Listener>() : base.Invoke(m, a);
    }
    // A socket that reads back what it sends; its listener records each frame and fails on command 4.
    class Loopback : SocketClient, SocketHandlerListener
    {
        /// <summary>
        /// Bytes written by Send wait here until Receive takes them. Every access locks the queue
        /// because the listening side may run on another thread than the test.
        /// </summary>
        readonly Queue<byte> wire = new Queue<byte>();
        /// <summary>
        /// Command and size of each header the listener was told about, in arrival order; the test
        /// reads it under the same lock.
        /// </summary>
        public readonly List<(short, short)> Frames = new List<(short, short)>();
        public Loopback() : base(UrlConst.SOCKET_PORT, "127.0.0.2") { }
        protected override void Send(byte[] data) { lock (wire) foreach (var b in data) wire.Enqueue(b); }
        public override int Available() { lock (wire) return wire.Count; }
        /// <summary>
        /// Takes exactly n bytes from the front of the queue. Queue.Dequeue throws if fewer than n
        /// are waiting, so it must only be asked for bytes already queued.
        /// </summary>
        public override byte[] Receive(int n) { lock (wire) { var r = new byte[n]; for (int i = 0; i < n; i++) r[i] = wire.Dequeue(); return r; } }
        public void OnConnect() { }
        public void OnDisconect() { }
        public void OnError(string error) { }
        /// <summary>
        /// Records the frame, then consumes its body before throwing on command 4. This keeps the
        /// queue aligned on the next header, so the frame after the failing one can still be read.
        /// </summary>
        public void OnDataRcieve(short comand, short size)
        {
            lock (Frames) Frames.Add((comand, size));
            Receive(size);
            if (comand == 4) throw new System.InvalidOperationException();
        }
    }

    /// <summary>
    /// Builds a controller with the null-answering listener and a silent sound handler. When a user
    /// is given it replaces ThisUser; otherwise ThisUser is left as constructed. Some callers
    /// discard the result and need only the construction.
    /// </summary>
    static AppController App(UserPack user = null)
    {
        var app = new AppController(DispatchProxy.Create<IAppListener, Listener>());
        app.Sound = new SoundHandler(new Pool());
        if (user != null) app.ThisUser = user;
        return app;
    }

    /// <summary>
    /// Starts a training game on a fresh app and turns ShowWeapon off. It returns a GameSC that
    /// shares the app's sound handler, and weapons and gifts in the tests are built on it.
    /// </summary>
    static GameSC Game()
    {
        var app = App();
        app.CreateTrainingGame();
        app.UserSettings.ShowWeapon = false;
        return new GameSC { Sound = app.Sound };
    }

    /// <summary>
    /// Lists each weapon as Type x whole magazines, where whole magazines = (reserve + loaded) /
    /// magazine size with integer division. It then adds a bar and each equipment entry as Type x
    /// Count. For an AK74 made with 2 magazines, 30 loaded and 30 in reserve give (30 + 30) / 30 =
    /// 2, so "x2"; a part-used magazine rounds down. It switches weapons with NextWeapon as it
    /// goes.
    /// </summary>
    static string Kit(WeaponAndToolsControll w)
    {
        var s = "";
        for (var i = 0; i < w.WeaponCount; i++, w.NextWeapon())
            s += $"{w.CurrWeapon.Type}x{(w.CurrWeapon.BulletLeft + w.CurrWeapon.BulletLeftinMagazine) / w.CurrWeapon.BulletInMagazine} ";
        s += "|";
        for (var i = 0; i < w.EquipCount; i++) s += $" {w.GetEqip(i).Type}x{w.GetEqip(i).Count}";
        return s;
    }

    static LatLong At(LatLong p, double m, double az) => GeoHelper.DefineFuturePosition(p, m, az);

    /// <summary>
    /// Each row holds a role, its purchases as JSON and the expected Kit string. For role 0,
    /// AddMagazinesPM:3 turns the default 15x2 into 15x5, and AddGranades:1 raises the equipment
    /// count of 2 to 3. The mine purchases add entries that the empty row lacks.
    /// </summary>
    [Theory]
    [InlineData(0, "{}", "1x2 15x2 | 1x2")]
    [InlineData(0, "{AddMagazinesRem870:1,AddMagazinesAK:1,AddGranades:1,AddMines:2,AddLandMine:1,AddMagazinesPM:3}", "27x3 15x5 | 1x3 0x2 2x1")]
    [InlineData(1, "{}", "10x1 15x2 | 1x1")]
    [InlineData(1, "{AddMagazinesNSVT:1,AddMagazinesPK:2}", "20x3 15x2 | 1x1")]
    [InlineData(2, "{}", "5x3 15x2 | 1x2 0x1")]
    [InlineData(2, "{AddMagazinesBarret:1,AddMagazinesSVD:1,AddMines:1,AddLandMine:2}", "25x4 15x2 | 1x2 0x2 2x2")]
    [InlineData(3, "{}", "3x3 15x2 | 1x2 0x1 2x1")]
    [InlineData(3, "{AddMagazinesVAL:1,FirstAidKit:2}", "26x3 15x2 | 1x2 0x1 2x1 3x2")]
    public void InitWeapon_GivesEachRoleItsKitPlusPurchases(int role, string user, string kit)
    {
        var w = new WeaponAndToolsControll();
        // The game argument is null here; Json.NET accepts the unquoted property names used in the
        // rows.
        w.InitWeapon(null, role, JsonConvert.DeserializeObject<UserPack>(user));
        Assert.Equal(kit, Kit(w));
    }

    [Fact]
    public void InitWeapon_OpticalSightAndMufflerFitTheMainWeaponOnly()
    {
        App();
        var w = new WeaponAndToolsControll();
        // Runs once without and once with both purchases, on the same controller. ChangeZoom then
        // gives 0.5 without the sight and 1 with it. Only the main weapon's shot sound changes;
        // the next weapon keeps the pistol sound.
        foreach (var bought in new[] { false, true })
        {
            w.InitWeapon(null, 0, new UserPack { OpticalSight = bought, Muffler = bought });
            var main = w.CurrWeapon;
            main.AnimationShot = null;
            main.ChangeZoom();
            Assert.Equal(bought ? 1f : 0.5f, main.GetZoom());
            Assert.Equal(bought ? SoundHandler.silenced_shot : SoundHandler.ak_shot, main.ShotSoundID);
            Assert.Equal(SoundHandler.pistol_shot, w.NextWeapon().ShotSoundID);
            w.NextWeapon();
        }
    }

    [Fact]
    public void Gifts_AddToWhatIsHeld_PickedWeaponSurvivesRespawn_BattleRoyaleStartsEmptyHanded()
    {
        var game = Game();
        var w = new WeaponAndToolsControll();
        var user = new UserPack();
        w.InitWeapon(game, 0, user);
        var here = new LatLong(1, 1);
        // Starting kit is "1x2 15x2 | 1x2". The AK74 gift raises the first weapon from 2 to 4
        // magazines, and the SVD gift appends a weapon with 3. The grenade gift raises the first
        // equipment from 2 to 4, and the medicine gift appends a new entry with 1.
        w.AddGift(game, new GiftPack(here, true, WeaponType.AK74, 2));
        w.AddGift(game, new GiftPack(here, true, WeaponType.SVD, 3));
        w.AddGift(game, new GiftPack(here, false, EquipmentType.GrenadeF1, 2));
        w.AddGift(game, new GiftPack(here, false, EquipmentType.Medicine, 1));
        Assert.Equal("1x4 15x2 5x3 | 1x4 3x1", Kit(w));
        // Re-initialising restores the role's counts and drops the gifted equipment, but keeps the
        // picked-up SVD as an extra weapon.
        w.InitWeapon(game, 0, user);
        Assert.Equal("1x2 15x2 5x3 | 1x2", Kit(w));
        game.GetApp.GameState.GameScene = MatchScena.BATLE_ROYALE;
        // In battle royale the same call leaves one weapon and one equipment entry, both at zero.
        w.InitWeapon(game, 0, user);
        Assert.Equal("15x0 | 1x0", Kit(w));
    }

    [Fact]
    public void Reload_TopsUpFromReserve_TakesWhatIsLeft_NothingWhenFullOrEmpty()
    {
        var ak = new Weapon(Game(), WeaponType.AK74, 2);
        // Made with 2 magazines of 30, so one is loaded and one is in reserve.
        Assert.Equal((30, 30), (ak.BulletLeftinMagazine, ak.BulletLeft));
        ak.BulletLeftinMagazine = 10;
        // Reload fills the magazine from reserve: 30 - 10 = 20 rounds move over, leaving 10.
        ak.ReloadAmmo();
        Assert.Equal((30, 10), (ak.BulletLeftinMagazine, ak.BulletLeft));
        // A full magazine takes nothing.
        ak.ReloadAmmo();
        Assert.Equal((30, 10), (ak.BulletLeftinMagazine, ak.BulletLeft));
        ak.BulletLeftinMagazine = 0;
        // With only 10 in reserve, the empty magazine takes all 10; with nothing in reserve, it
        // stays empty.
        ak.ReloadAmmo();
        Assert.Equal((10, 0), (ak.BulletLeftinMagazine, ak.BulletLeft));
        ak.BulletLeftinMagazine = 0;
        ak.ReloadAmmo();
        Assert.Equal((0, 0), (ak.BulletLeftinMagazine, ak.BulletLeft));
        // Add counts magazines, so 2 adds 2 × 30 = 60 rounds.
        ak.Add(2);
        Assert.Equal(60, ak.BulletLeft);
    }

    [Fact]
    public void Shot_WithEmptyMagazineReloadsInstead_AndWaitsForTheReload()
    {
        var svd = new Weapon(Game(), WeaponType.SVD, 2);
        svd.BulletLeftinMagazine = 0;
        // A shot on an empty magazine fires nothing and reloads 10 rounds from the 10 in reserve.
        Assert.False(svd.PressShot());
        Assert.Equal((10, 0), (svd.BulletLeftinMagazine, svd.BulletLeft));
        // The next press still returns false and leaves the magazine at 10, since the reload is
        // not finished.
        Assert.False(svd.PressShot());
        Assert.Equal(10, svd.BulletLeftinMagazine);
    }

    [Fact]
    public void LoseAmmo_CountsSpareMagazinesAndAMoreThanHalfFullOne_AndEmptiesTheWeapon()
    {
        var ak = new Weapon(Game(), WeaponType.AK74, 3);
        // Three full magazines, 30 loaded and 60 in reserve, count as 3, and both fields are
        // zeroed.
        Assert.Equal(3, ak.LoseAmmo());
        Assert.Equal((0, 0), (ak.BulletLeftinMagazine, ak.BulletLeft));
        ak.BulletLeftinMagazine = 15;
        ak.BulletLeft = 59;
        // 59 in reserve is one whole magazine by integer division. 15 of 30 loaded is not more
        // than half, so the count is 1.
        Assert.Equal(1, ak.LoseAmmo());
    }

    [Fact]
    public void ShopList_OffersTheNextSchoolByRank_AndPvPGoodsOnlyWhenPvPIsOn()
    {
        // Set explicitly because it is static state shared with other tests.
        DeviceInfo.IsAndroid = false;
        // Builds an app for the user before listing, then keeps only the product ids in list
        // order.
        int[] Ids(UserPack u) { App(u); return ShopHelper.GetList(u, null).Select(p => p.Id).ToArray(); }
        var mags = new[] { ShopProducts.MAGAZINE_PM, ShopProducts.MAGAZINE_AK, ShopProducts.MAGAZINE_PK, ShopProducts.MAGAZINE_SVD };
        // Ranks 2 and 8 get a school product ahead of the four magazines; rank 9 gets only the
        // magazines while PvP is off.
        Assert.Equal(new[] { ShopProducts.SERGEANTS_SCHOOL }.Concat(mags), Ids(new UserPack { Rank = 2 }));
        Assert.Equal(new[] { ShopProducts.OFFICER_SCHOOL }.Concat(mags), Ids(new UserPack { Rank = 8 }));
        Assert.Equal(mags, Ids(new UserPack { Rank = 9 }));
        // Turning PvP on for the same rank grows the list to 23 entries, ending with artillery.
        var pvp = Ids(new UserPack { Rank = 9, ShowPvP = true });
        Assert.Equal(23, pvp.Length);
        Assert.Equal(ShopProducts.ARTILLERY, pvp.Last());
    }

    [Fact]
    public void ShopProducts_UnavailableAtMaxQuantityOrBelowRank_PricesFromTheServerList()
    {
        DeviceInfo.IsAndroid = false;
        Product P(UserPack u, int id) { App(u); return ShopHelper.GetList(u, null).Single(p => p.Id == id); }
        // Counts at their limit: AK magazines at 6 and an owned muffler can no longer be bought,
        // while 3 PM magazines are still under their limit. Artillery stays unavailable even at
        // rank 10.
        var top = new UserPack { Rank = 10, ShowPvP = true, AddMagazinesAK = 6, AddMagazinesPM = 3, Muffler = true };
        Assert.False(P(top, ShopProducts.MAGAZINE_AK).IsAvaible);
        Assert.True(P(top, ShopProducts.MAGAZINE_PM).IsAvaible);
        Assert.False(P(top, ShopProducts.MUFLLER).IsAvaible);
        Assert.False(P(top, ShopProducts.ARTILLERY).IsAvaible);
        var low = new UserPack { Rank = 2, ShowPvP = true };
        // At rank 2 the land mine is locked but the mine is not.
        Assert.False(P(low, ShopProducts.LAND_MINE).IsAvaible);
        Assert.True(P(low, ShopProducts.MINE).IsAvaible);
        try
        {
            // A server price list overrides the built-in price, both in the shop list and in
            // getPrice. The finally block clears it so later tests see the default prices again.
            PriceList.set(new PriceList { MAGAZINE_AK = 25 });
            Assert.Equal(25, P(low, ShopProducts.MAGAZINE_AK).Price);
            Assert.Equal(25, ShopProducts.getPrice(ShopProducts.MAGAZINE_AK));
        }
        finally { PriceList.set(null); }
    }

    /// <summary>
    /// Builds a player whose name equals its login.
    /// </summary>
    static PlayerPack Pl(string login, int life, bool cto = true, int code = 0) =>
        new PlayerPack { Login = login, Name = login, LifeLevel = life, isCTOteam = cto, BarCode = code };

    [Fact]
    public void GameUpdate_MergesPlayers_LifeDropsOrHealsToFullOnly_ShortFormWhenNoFullList()
    {
        var local = new GamePack();
        local.Players.AddRange(new[] { Pl("a", 30), Pl("b", 50), Pl("c", 100), Pl("e", 0), Pl("f", 100) });
        var a = local.Players[0];
        var news = new GamePack { GameScene = 2, IsStarted = true, CTOWins = 3 };
        news.Players.AddRange(new[] { Pl("a", 100), Pl("b", 80), Pl("c", 70, false), Pl("e", 60), Pl("d", 100) });
        // Merging the full list works player by player. a rises from 30 to 100 and is taken, while
        // b's rise from 50 to 80 is ignored. c drops to 70 and takes the new team, and e rises
        // from 0 to 60. f is removed because the update omits it, and d is appended. Scene, start
        // flag and win count are copied.
        local.Update(news, "a");
        Assert.Equal((2, true, 3), (local.GameScene, local.IsStarted, local.CTOWins));
        Assert.Equal("a:100 b:50 c:70 e:60 d:100", string.Join(" ", local.Players.Select(p => p.Login + ":" + p.LifeLevel)));
        // Existing players are updated in place, not replaced.
        Assert.Same(a, local.GetPlayer("a"));
        Assert.False(local.GetPlayer("c").isCTOteam);
        var shortNews = new GamePack { PlayersS = new List<PlayerPackS> { new PlayerPackS { Lg = "a", Lf = 10, CTO = false }, new PlayerPackS { Lg = "g", Cd = 7 } } };
        // With no full list the short form is used, and players missing from it are dropped. a
        // takes life 10 and the other team on the same object, and the new g keeps its barcode 7.
        local.Update(shortNews, "a");
        Assert.Equal("a:10 g:100", string.Join(" ", local.Players.Select(p => p.Login + ":" + p.LifeLevel)));
        Assert.False(a.isCTOteam);
        Assert.Equal(7, local.GetPlayer("g").BarCode);
    }

    [Fact]
    public void Decompress_FillsPlayersFromShortFormOnlyWhenEmpty_TeamCountsAliveOnly()
    {
        var g = new GamePack { PlayersS = new List<PlayerPackS> {
            new PlayerPackS { Lg = "a", Cd = 1200 }, new PlayerPackS { Lg = "b", Lf = 0 },
            new PlayerPackS { Lg = "c", CTO = false, Lf = 50, Cd = 1200 }, null } };
        // Players is empty, so Decompress converts the short list into it, skips the null entry
        // and then sets PlayersS to null.
        g.Decompress();
        Assert.Null(g.PlayersS);
        Assert.Equal(new[] { "a", "b", "c" }, g.Players.Select(p => p.Login));
        // b has life 0, so it is left out of its team; a, with no team set, lands on the CTO side.
        Assert.Equal(new[] { "a" }, g.GetTeamAlivePlayers(true).Select(p => p.Login));
        Assert.Equal(new[] { "c" }, g.GetTeamAlivePlayers(false).Select(p => p.Login));
        var full = new GamePack { PlayersS = new List<PlayerPackS> { new PlayerPackS { Lg = "x" } } };
        full.Players.Add(Pl("y", 100));
        // Players already holds y, so the short-form entry x is not added.
        full.Decompress();
        Assert.Equal(new[] { "y" }, full.Players.Select(p => p.Login));
    }

    [Fact]
    public void FindPlayer_MatchesBarcodeSkippingSelfAndTeammates_ColourPicksAmongSuspects()
    {
        var app = App();
        var g = new GamePack();
        // Every player shares barcode 1200. me_player is the login the Listener reports, and mate
        // is on the same team.
        g.Players.AddRange(new[] { Pl("me_player", 100, true, 1200), Pl("mate", 100, true, 1200),
            Pl("e1", 40, false, 1200), Pl("e2", 90, false, 1200) });
        app.GameState = g;
        PlayerPack Hit(int code, ColorP c = null) => app.FindPlayer(new ShotResult(code, 10, 1, null, c));
        // The hit skips the shooter and the teammate and resolves to e2; a barcode nobody wears
        // gives null.
        Assert.Equal("e2", Hit(1200).Login);
        Assert.Null(Hit(1000));
        // Once e1's colour is known, a near colour picks e1, and a clearly different colour picks
        // e2, whose colour is still unknown. When e2's colour is added too and neither matches,
        // the result is null.
        app.AddColor(new ColorP(30, 30, 200, "e1"));
        Assert.Equal("e1", Hit(1200, new ColorP(35, 35, 190)).Login);
        Assert.Equal("e2", Hit(1200, new ColorP(30, 200, 30)).Login);
        app.AddColor(new ColorP(200, 100, 30, "e2"));
        Assert.Null(Hit(1200, new ColorP(30, 200, 30)));
        app.AddColor(new ColorP(100, 100, 100, "e1")); // e1 now wears grey
        Assert.Equal("e1", Hit(1200, new ColorP(100, 100, 100)).Login);
        // In survival the teammate is no longer skipped, so the same barcode resolves to mate.
        g.GameScene = MatchScena.SURVIVAL;
        Assert.Equal("mate", Hit(1200).Login);
    }

    [Fact]
    public void ColorCompare_HueWrapsAround_GreysByBrightness_ListTakesNearestOfOthers()
    {
        // Red with a little blue and red with a little green lie on either side of the hue wrap,
        // so they compare as close (3).
        Assert.Equal(3, new ColorP(255, 0, 10).Compare(new ColorP(255, 10, 0)));
        // Blue against green gives 255, the value that means no match.
        Assert.Equal(255, new ColorP(30, 30, 200).Compare(new ColorP(30, 200, 30)));
        // Greys are compared by brightness: 120 - 50 gives 70, while a gap of 90 already yields
        // 255.
        Assert.Equal(70, new ColorP(50, 50, 50).Compare(new ColorP(120, 120, 120)));
        Assert.Equal(255, new ColorP(50, 50, 50).Compare(new ColorP(140, 140, 140)));
        Assert.Equal(3, new ColorP(200, 30, 40).Compare(new ColorP(200, 30, 30)));
        // Picks the nearest entry other than the one for "me". "near" wins over "far", and the
        // unnamed exact copy is not returned; a colour that matches none gives null.
        var list = new List<ColorP> { new ColorP(30, 30, 200, "me"), new ColorP(30, 60, 200, "far"),
            new ColorP(40, 30, 200, "near"), new ColorP(30, 30, 200) };
        Assert.Equal("near", new ColorP(30, 30, 200).CompareList(list, "me").Login);
        Assert.Null(new ColorP(30, 200, 30).CompareList(list, "me"));
    }

    [Fact]
    public void SocketClient_SendsOnlyFramesItsSizeHeaderHolds_AndListensOnAfterAFailedFrame()
    {
        var socket = new Loopback();
        socket.StartListening(socket);
        // 40000 bytes exceed the 32767 that a short size can carry, so this frame is never
        // recorded. Frame 4 makes the listener throw, and frame 5 must still arrive.
        socket.SendData(new byte[40000], 3);
        socket.SendData(new byte[] { 1, 2 }, 4);
        socket.SendData(new byte[] { 5 }, 5);
        // Polls for up to 100 × 20 ms = 2 s until two frames arrive, then stops listening. Frames
        // is read under its lock because the listener writes to it.
        for (int i = 0; i < 100 && socket.Frames.Count < 2; i++) System.Threading.Thread.Sleep(20);
        socket.StopListening();
        lock (socket.Frames) Assert.Equal(new (short, short)[] { (4, 2), (5, 1) }, socket.Frames);
    }

    [Fact]
    public void RadioCompression_KeepsEverySampleWithinOneStep()
    {
        // 512 samples of a sine with amplitude 8000, turned into 16-bit PCM bytes by BitConverter:
        // 1024 bytes in all.
        var pcm = Enumerable.Range(0, 512).SelectMany(i => System.BitConverter.GetBytes((short)(8000 * System.Math.Sin(i * 0.3)))).ToArray();
        var back = AudioHelper.Decompress(AudioHelper.Compress(pcm));
        Assert.Equal(pcm.Length, back.Length);
        // Compares sample by sample, stepping two bytes at a time, and allows an error of up to
        // 512 either way.
        for (int i = 0; i < pcm.Length; i += 2)
            Assert.InRange(System.BitConverter.ToInt16(back, i) - System.BitConverter.ToInt16(pcm, i), -512, 512);
    }

    [Fact]
    public void LeavingTheMainMenuWithoutAGun_ClearsTheApp_ThenSettingsSaveWithoutASocket()
    {
        // ScreenListener gives the app a GUI with no views, and the SocketService gets a loopback
        // socket.
        var app = new AppController(DispatchProxy.Create<IAppListener, ScreenListener>()) { Sound = new SoundHandler(new Pool()) };
        var menu = new MainMenuSC();
        app.SocketManager = new SocketService(new Loopback(), menu, app.UserSettings);
        // Leaving the main menu clears the app's socket manager and sound handler.
        menu.OnExit();
        Assert.Null(app.SocketManager);
        Assert.Null(app.Sound);
        // With the socket manager gone, saving settings must complete without throwing; the test
        // has no other check for it.
        new ProfileSettingsSC(app, null).SaveSettings(new LocalSettings { Name = "Renamed" });
    }

    [Fact]
    public void ServerList_NamesKnownServers_CyclesLocations_UnknownAddressBecomesMy()
    {
        // UrlConst keeps the current server as static state, so each step depends on the one
        // before. The current server is US at first, and two NextServerLocation calls move to My
        // and then to EU. An address not in the list is named My and is then reported as the
        // current IP.
        var us = UrlConst.ServersList[1];
        Assert.Equal("US", UrlConst.GetLocationName(us));
        Assert.Equal(us, UrlConst.GetCurrServerIP());
        Assert.Equal("My", UrlConst.NextServerLocation());
        Assert.Equal("EU", UrlConst.NextServerLocation());
        Assert.Equal("My", UrlConst.GetLocationName("127.0.0.1"));
        Assert.Equal("127.0.0.1", UrlConst.GetCurrServerIP());
    }

    [Fact]
    public void Geo_DistanceAzimuthAndSoundVolume()
    {
        var o = new LatLong(0, 0);
        // 0.001 degree of latitude is about 111.19 m, which is 6371 km × π / 180 × 0.001 for a
        // mean Earth radius.
        Assert.Equal(111.19, GeoHelper.Distance(o, new LatLong(0.001, 0)), 2);
        Assert.Equal(0, GeoHelper.Distance(new LatLong(50.0273, 37), new LatLong(50.0273, 37))); // rounding once gave NaN here
        foreach (var az in new[] { 45.0, 135, 225, 315 })
        {
            // Projecting 100 m at each diagonal bearing and measuring back must return the same
            // distance and bearing.
            Assert.Equal(100, GeoHelper.Distance(o, At(o, 100, az)), 1);
            Assert.Equal(az, GeoHelper.AzimutBetween(o, At(o, 100, az)), 3);
        }
        Assert.Equal(0, GeoHelper.AzimutBetween(o, new LatLong(0, 0)));
        // Without a third argument, 50 m gives half volume and 150 m gives silence. The calls with
        // a third argument give 0.5 at 10 m with 20, and full volume at 150 m with 100.
        Assert.Equal(0.5f, GeoHelper.VolumeByDistance(o, At(o, 50, 0)), 3);
        Assert.Equal(0f, GeoHelper.VolumeByDistance(o, At(o, 150, 0)));
        Assert.Equal(0.5f, GeoHelper.VolumeByDistance(o, At(o, 10, 0), 20), 3);
        Assert.Equal(1f, GeoHelper.VolumeByDistance(o, At(o, 150, 0), 100));
    }

    [Fact]
    public void NearBombAndGift_VisibilityByTypeOwnerAndSapper_AlarmPointsAtTheBomb()
    {
        var me = new PlayerPack { Login = "me", LatPosition = 10, LongPosition = 10 };
        var p = me.GetPosition();
        // Places a bomb due east of the player, at the given distance.
        BombPack B(double m, int type, string by = "x", bool on = true) =>
            new BombPack(At(p, m, 90), type) { CreatorLogin = by, isActive = on };
        BombPack Near(bool sapper, params BombPack[] bombs)
        {
            var g = new GamePack();
            g.BombsOnField.AddRange(bombs);
            return GeoHelper.FindNearBomb(g, me, new UserPack { EngeneeringEuqip = sapper });
        }
        var mine5 = B(5, 0);
        // An enemy mine 5 m away is found only by a sapper, and not at 12 m. The player's own mine
        // at 12 m is found without the sapper kit.
        Assert.Null(Near(false, mine5));
        Assert.Same(mine5, Near(true, mine5));
        Assert.Null(Near(true, B(12, 0)));
        var own = B(12, 0, "me");
        Assert.Same(own, Near(false, own));
        var gr14 = B(14, 1);
        // Among these bombs, the inactive grenade at 3 m is ignored, and of the rest only the
        // grenade at 14 m is returned.
        Assert.Same(gr14, Near(false, B(3, 1, on: false), B(16, 1), B(20, 2), gr14));
        var gifts = new GamePack();
        // The inactive gift at 2 m is skipped, so the active one at 5 m wins over the one at 11 m;
        // a lone gift at 13 m is not found.
        gifts.GiftsOnField.AddRange(new[] { new GiftPack(At(p, 2, 0), true, 1, 1) { isActive = false },
            new GiftPack(At(p, 11, 0), true, 1, 1), new GiftPack(At(p, 5, 0), true, 5, 1), });
        Assert.Equal(5, GeoHelper.FindNearGift(gifts, me, null).Type);
        gifts.GiftsOnField.RemoveRange(0, 3);
        gifts.GiftsOnField.Add(new GiftPack(At(p, 13, 0), true, 1, 1));
        Assert.Null(GeoHelper.FindNearGift(gifts, me, null));
        // The grenade lies at bearing 90, and with 30 as the third argument the alarm arrow
        // rotates 90 - 30 = 60 degrees.
        var alarm = GeoHelper.GetBombAlarm(gr14, p, 30);
        Assert.True(alarm.IsDanger);
        Assert.Equal("granate", alarm.ImageName);
        Assert.Equal(60f, alarm.Rotate, 2);
        Assert.Equal("mine_s", GeoHelper.GetBombAlarm(own, p, 0).ImageName);
    }
}
