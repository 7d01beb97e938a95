using System;
using System.Linq;
using System.Text.RegularExpressions;
using RenvaLia.SocketPaskages;
using Xunit;

namespace RenvaLia.Tests;

// The game server stand-in with the app on phones (the host program), each a player of its own login;
// where a test needs a player the screens can't drive (a shooter), it talks the frames of SocketClient itself.
[Collection("Game server")]
public class GameServerTests
{
    static PhoneProcess LoggedIn(string login, string name)
    {
        var phone = new PhoneProcess("{\"ServerURL\":\"127.0.0.1\",\"Login\":\"" + login + "\",\"Name\":\"" + name + "\",\"ShowHint\":false,\"Targets\":[]}");
        phone.Do("tap button");
        phone.WaitFor("view labelMoney TextView text=\"100\"");
        return phone;
    }

    static string CreateGame(PhoneProcess phone)
    {
        phone.Do("tap ivToCreateGame");
        phone.Do("tap buttonStart");
        return Regex.Match(phone.WaitFor("Game created"), "textPincode TextView text=\"(\\d+)\"").Groups[1].Value;
    }

    static int Row(string screen, string text) =>
        int.Parse(Regex.Match(screen, "row (\\d+):[^\\n]*" + Regex.Escape(text)).Groups[1].Value);

    [Fact]
    public void Login_returns_the_user()
    {
        using var phone = LoggedIn("login_phone", "Alice");
        Assert.Contains("view labelUserName TextView text=\"Alice\"", phone.Screen);
        Assert.Contains("view labelRankName TextView text=\"Recruit\"", phone.Screen);
    }

    [Fact]
    public void Create_then_list_then_join()
    {
        using var creator = LoggedIn("creator_phone", "Carol");
        using var joiner = LoggedIn("joiner_phone", "Dave");
        string pin = CreateGame(creator);
        joiner.Do("tap ivToConnectToGame");
        joiner.Do("tap listViewGames " + Row(joiner.WaitFor("\"Carol\""), "\"Carol\""));
        joiner.Do("dialog ok " + pin);
        joiner.WaitFor("tablePlayers ListView rows=2");
        Assert.Contains("activity RenvaLia.Droid.AllActivity.StartGameActivity", joiner.Screen);
        creator.WaitFor("textPlayerCount TextView text=\"2\"");
    }

    [Fact]
    public void A_purchase_is_paid_from_the_money()
    {
        using var phone = LoggedIn("buyer_phone", "Bella");
        phone.Do("tap imageMoney");
        string shop = phone.WaitFor("Pistol ammo");
        phone.Do("tap listViewProducts " + Row(shop, "Pistol ammo") + " buttonBuy");
        phone.WaitFor("view tvCoins TextView text=\"90\"");
        phone.Do("tap listViewProducts " + Row(phone.Screen, "Sergeants School") + " buttonBuy");
        Assert.Contains("dialog", phone.Screen);
        Assert.Contains("view tvCoins TextView text=\"90\"", phone.Screen);
    }

    [Fact]
    public void A_hit_that_ends_the_game()
    {
        using var phone = LoggedIn("target_phone", "Tom");
        CreateGame(phone);
        phone.Do("tap imageButtonPlay");
        using var shooter = new Shooter();
        shooter.Send(5, new AuthorPack { Login = "shooter_player", Name = "Sam" });
        shooter.Receive<UserPack>(10);
        shooter.Send(65, null);
        var game = shooter.Receive<AllGamesPack>(66).gameInfo.Find(g => g.CreatorLogin == "target_phone");
        shooter.Send(67, new ConnectToGamePack("shooter_player", game.Id, 22));
        var target = shooter.Receive<GamePack>(70).GetPlayer("target_phone");
        phone.WaitFor("tablePlayers ListView rows=2");
        phone.Do("tap buttonInGame");
        target.LifeLevel = 0;
        shooter.Send(77, target);
        GamePack over;
        do over = shooter.Receive<GamePack>(63); while (over.IsStarted);
        Assert.False(over.TeamWinner);
        Assert.Equal(1, over.GetPlayer("shooter_player").Killing);
        phone.WaitFor("You are lose");
    }
}
