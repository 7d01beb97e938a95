using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using RenvaLia.Shop;
using RenvaLia.SocketPaskages;
using Xunit;

namespace RenvaLia.Tests;

// Issue 5's screen jobs, each as a new user tries it on a phone (the host program); 127.0.0.2 is a server nobody answers.
[Collection("Game server")]
public class ScreenJobsTests
{
    // Login: 5 letters or more (a shorter one is replaced by the device's); Targets: a saved setting always holds the list.
    static PhoneProcess Phone(string login, string more = "", string server = "127.0.0.1", string lang = "en_US.UTF-8") =>
        new PhoneProcess("{\"ServerURL\":\"" + server + "\",\"Login\":\"" + login + "\",\"ShowHint\":false,\"Targets\":[]" + more + "}", lang);

    // On the main menu, logged in to the server.
    static PhoneProcess LoggedIn(string login, string more = "", string money = "100", string lang = "en_US.UTF-8")
    {
        var phone = Phone(login, more, lang: lang);
        phone.Do("tap button");
        // The money label shows the server's value only after the login answer, which arrives on
        // another thread, so it is waited for; 100 is what a new login starts with.
        phone.WaitFor("view labelMoney TextView text=\"" + money + "\"");
        return phone;
    }

    /// <summary>
    /// Takes the number from the first printed "row N:" line that also holds the text, so a line
    /// such as "row 3: ... Pistol ammo" gives 3. Regex.Escape keeps quotes and other characters
    /// literal. A text that is not on the screen leaves the group empty, and int.Parse then throws
    /// and fails the test.
    /// </summary>
    static int Row(string screen, string text) =>
        int.Parse(Regex.Match(screen, "row (\\d+):[^\\n]*" + Regex.Escape(text)).Groups[1].Value);

    [Fact]
    public void Job1_start_screen_shows_the_version_and_goes_to_the_main_menu()
    {
        using var phone = Phone("phone-job1", server: "127.0.0.2");
        Assert.Matches("view textView_ver TextView text=\"Ver\\. \\d", phone.Screen);
        Assert.Contains("text=\"To connect the bluetooth gun", phone.Screen);
        Assert.Contains("activity RenvaLia.Droid.MainMenuActivity", phone.Do("tap button"));
    }

    [Fact]
    public void Job3_profile_settings_are_kept_and_keys_bound()
    {
        using var phone = Phone("phone-job3", server: "127.0.0.2");
        phone.Do("tap button");
        phone.Do("tap ivToProfileSettings");
        // Tapping a key label waits for a key press; key 24 then binds the shot to the volume-up
        // key, shown as VolumeUp.
        Assert.Contains("view TvShotBtn TextView text=\"Press a key", phone.Do("tap TvShotBtn"));
        Assert.Contains("view TvShotBtn TextView text=\"VolumeUp\"", phone.Do("key 24"));
        // These edits are checked only after the screen is left and opened again, so they must
        // have been stored.
        foreach (var c in new[] { "type EtName Ann", "type EtGameName War", "type EtBarcode 1234", "type EtPin 42", "tap CbAutofocus", "tap CbShowWeapon", "seek SbVolume 30" })
            phone.Do(c);
        phone.Do("tap TvZoomBtn");
        Assert.Contains("view EtGameName EditText text=\"War\"", phone.Do("key 25"));
        // Each tap moves the server choice on: EU, then US, then back to the address typed in the
        // settings, here 127.0.0.2.
        Assert.Contains("text=\"EU\"", phone.Do("tap bServer"));
        Assert.Contains("text=\"US\"", phone.Do("tap bServer"));
        Assert.Contains("view EtServer EditText text=\"127.0.0.2\"", phone.Do("tap bServer"));
        Assert.Contains("dialog message=\"Edit avatar is available only for VIP", phone.Do("tap bAvatar"));
        phone.Do("dialog ok");
        phone.WaitFor("toast \"Error"); // billing answers unpaid
        phone.Do("tap BtnBack");
        // Reopening the screen makes it show the values read back from the stored settings.
        var s = phone.Do("tap ivToProfileSettings");
        // Both checkboxes were tapped once and now read unchecked, so they started checked.
        foreach (var v in new[] { "EtName EditText text=\"Ann\"", "EtGameName EditText text=\"War\"", "EtBarcode EditText text=\"1234\"", "EtPin EditText text=\"42\"",
            "CbAutofocus CheckBox text=\"\" unchecked", "CbShowWeapon CheckBox text=\"\" unchecked", "SbVolume SeekBar progress=30", "TvShotBtn TextView text=\"VolumeUp\"" })
            Assert.Contains("view " + v, s);
    }

    [Fact]
    public void Job2_main_menu_logs_in_renames_and_exits()
    {
        using var phone = Phone("phone-job2", server: "127.0.0.2");
        phone.Do("tap button");
        // With no server reachable, creating a game is refused with a toast.
        Assert.Contains("toast \"No connection to server\"", phone.Do("tap ivToCreateGame"));
        phone.Do("tap ivToProfileSettings");
        // Typing a reachable server and going back makes the menu log in, which the money label
        // then shows.
        phone.Do("type EtServer 127.0.0.1");
        phone.Do("type EtName Alice");
        phone.Do("tap BtnBack");
        phone.WaitFor("view labelMoney TextView text=\"100\"");
        Assert.Contains("view labelUserName TextView text=\"Alice\"", phone.Screen);
        Assert.Contains("view labelRankName TextView text=\"Recruit\"", phone.Screen);
        Assert.Contains("view ivRank ImageView image=rang_0", phone.Screen);
        Assert.Contains("view labelPoints TextView text=\"0\"", phone.Screen);
        // Tapping the name opens an input dialog filled with the current name; the new name is
        // waited for because it may appear only on a later print.
        Assert.Contains("input=\"Alice\"", phone.Do("tap labelUserName"));
        phone.Do("dialog ok Bob");
        phone.WaitFor("view labelUserName TextView text=\"Bob\"");
        Assert.Contains("dialog message=\"Game with friends", phone.Do("tap ivHowToPlay"));
        phone.Do("dialog cancel");
        phone.Do("tap ivBuyVip");
        phone.WaitFor("toast \"Error");
        Assert.Contains("view ivBuyVip ImageView image=vip_buy", phone.Screen);
        // Back on the main menu closes the last activity, which the host prints as "activity
        // none".
        Assert.Contains("activity none", phone.Do("tap buttonBack"));
    }

    [Fact]
    public void Job4_shop_sells_for_the_servers_prices()
    {
        using var phone = LoggedIn("phone-job4");
        phone.Do("tap imageMoney");
        var shop = phone.WaitFor("Pistol ammo");
        // The name and the price are printed on one row line, so the match proves the price
        // belongs to that product.
        Assert.Matches("tvProductName TextView text=\"Sergeants School\"[^\\n]*tvCoins TextView text=\"1000\"", shop);
        phone.Do("tap listViewProducts " + Row(shop, "Pistol ammo") + " buttonBuy");
        // Starting from 100 coins, 90 are left, so pistol ammo costs 10 at the server's prices.
        phone.WaitFor("view tvCoins TextView text=\"90\"");
        Assert.Matches("Pistol ammo[^\\n]*Quantity: 1", phone.Screen);
        // Sergeants School costs 1000, more than the 90 left, so the dialog about missing coins
        // appears.
        Assert.Contains("dialog message=\"You do not have enough coins", phone.Do("tap listViewProducts " + Row(shop, "Sergeants School") + " buttonBuy"));
        phone.Do("dialog cancel");
        // Buying coins goes through billing, which answers with an error, so the balance stays at
        // 90.
        Assert.Contains("image=coins_add", phone.Do("tap ibAddCoins"));
        phone.Do("dialog ok");
        phone.WaitFor("toast \"Error");
        Assert.Contains("view tvCoins TextView text=\"90\"", phone.Screen);
    }

    [Fact]
    public void Job5_create_stop_create_and_play()
    {
        using var phone = LoggedIn("phone-job5");
        phone.Do("tap ivToCreateGame");
        phone.Do("wait 500"); // the server's answer that there's no game yet
        // The scene type changes with each tap: two taps from the default reach Battle Royale, and
        // two more reach Team vs team.
        phone.Do("tap buttonSceneType");
        Assert.Contains("view buttonSceneType Button text=\"Battle Royale\"", phone.Do("tap buttonSceneType"));
        Assert.Contains("dialog message=\" This game option is for VIP players only.", phone.Do("tap buttonStart"));
        phone.Do("dialog cancel");
        phone.Do("tap buttonSceneType");
        Assert.Contains("view buttonSceneType Button text=\"Team vs team\"", phone.Do("tap buttonSceneType"));
        phone.Do("tap buttonStart");
        // A created game gets a four-digit pin, and the creator is its only player.
        Assert.Matches("textPincode TextView text=\"\\d{4}\"", phone.WaitFor("toast \"Game created\""));
        Assert.Contains("view textPlayerCount TextView text=\"1\"", phone.Screen);
        phone.Do("tap buttonStop");
        // Stopping the game clears the pin, and starting again creates a new game.
        Assert.Contains("view textPincode TextView text=\"\"", phone.WaitFor("toast \"Game stoped\""));
        phone.Do("tap buttonStart");
        phone.WaitFor("toast \"Game created\"");
        Assert.Contains("activity RenvaLia.Droid.AllActivity.StartGameActivity", phone.Do("tap imageButtonPlay"));
    }

    /// <summary>
    /// The pin is read from the create screen before imageButtonPlay leaves it for the lobby, where
    /// textPincode is not printed.
    /// </summary>
    static string CreateAndPlay(PhoneProcess phone)
    {
        phone.Do("tap ivToCreateGame");
        phone.Do("tap buttonStart");
        string pin = Regex.Match(phone.WaitFor("toast \"Game created\""), "textPincode TextView text=\"(\\d+)\"").Groups[1].Value;
        phone.Do("tap imageButtonPlay");
        return pin;
    }

    [Fact]
    public void Job6_second_phone_finds_and_joins_with_the_pin()
    {
        // The extra JSON is added to the settings; DefaultGameName gives the game a name the
        // second phone can search for.
        using var a = LoggedIn("phone-job6a", ",\"Name\":\"Ann\",\"DefaultGameName\":\"Game6\"");
        using var b = LoggedIn("phone-job6b", ",\"Name\":\"Ben\"");
        string pin = CreateAndPlay(a);
        b.Do("tap ivToConnectToGame");
        b.WaitFor("text=\"Game6\"");
        // The search filters the list by game name, so row 0 is Game6 once the filter holds only
        // that name.
        Assert.Contains("listViewGames ListView rows=0", b.Do("type editTextSearch Nothing"));
        Assert.Contains("listViewGames ListView rows=1", b.Do("type editTextSearch Game6"));
        Assert.Contains("dialog message=\"Enter pin-code\"", b.Do("tap listViewGames 0"));
        // A wrong pin gives a toast and no join, so the row is tapped again with the right pin.
        Assert.Contains("toast \"Wrong pin-code!\"", b.Do("dialog ok 1"));
        b.Do("tap listViewGames 0");
        b.Do("dialog ok " + pin);
        b.WaitFor("activity RenvaLia.Droid.AllActivity.StartGameActivity");
        // The creator's lobby table grows to two rows and shows the joined player's name.
        Assert.Matches("Name TextView text=\"Ben\"", a.WaitFor("tablePlayers ListView rows=2"));
    }

    [Fact]
    public void Job7_lobby_team_role_shop_and_leave()
    {
        using var a = LoggedIn("phone-job7a", ",\"Name\":\"Ann\",\"DefaultGameName\":\"Game7\"");
        using var b = LoggedIn("phone-job7b", ",\"Name\":\"Ben\"");
        string pin = CreateAndPlay(a);
        b.Do("tap ivToConnectToGame");
        b.WaitFor("text=\"Game7\"");
        b.Do("type editTextSearch Game7");
        b.Do("tap listViewGames 0");
        b.Do("dialog ok " + pin);
        b.WaitFor("view textViewTeamName TextView text=\"TERRORISTS\""); // the server puts the second player in the other team
        // Tapping the team button moves the player to the other team, and the creator's table
        // shows him with that team's icon and avatar.
        b.Do("tap buttonTeam");
        b.WaitFor("view textViewTeamName TextView text=\"ANTI TERROR\"");
        a.WaitFor("image=icon_ato visible enabled | ibAvatar ImageButton image=n_cto_soldier visible enabled | Name TextView text=\"Ben\"");
        // Changing the role to GUNNER also changes the weapon image shown.
        var s = b.Do("tap buttonRole");
        Assert.Contains("view tvRoleName TextView text=\"GUNNER\"", s);
        Assert.Contains("view buttonWeapon ImageView image=g_pk", s);
        Assert.Contains("activity RenvaLia.Droid.AllActivity.ShopActivity", b.Do("tap buttonShop"));
        Assert.Contains("activity RenvaLia.Droid.AllActivity.StartGameActivity", b.Do("tap BtnBack"));
        // Leaving the lobby asks first; after ok the player is back on the main menu, and the
        // creator's table drops to one row.
        Assert.Contains("dialog message=\"Do you want logout from current match?\"", b.Do("tap buttonBack"));
        b.Do("dialog ok");
        b.WaitFor("activity RenvaLia.Droid.MainMenuActivity");
        a.WaitFor("tablePlayers ListView rows=1");
    }

    [Fact]
    public void Job8_german_texts_and_one_rating_prompt_at_sergeant()
    {
        // Packets are framed as a two-byte big-endian command, a two-byte big-endian body length,
        // then the UTF-8 JSON body, so a body can hold at most 65535 bytes.
        using (var tcp = new TcpClient("127.0.0.1", RenvaLia.SocketAPI.UrlConst.SOCKET_PORT))
        {
            var s = tcp.GetStream();
            void Send(short cmd, object pack)
            {
                var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(pack));
                s.Write(new[] { (byte)(cmd >> 8), (byte)cmd, (byte)(body.Length >> 8), (byte)body.Length });
                s.Write(body);
            }
            // An AuthorPack under command 5 comes first, then nine PurchasePacks of COINS_100
            // under command 105.
            Send(5, new AuthorPack { Login = "phone-job8", Name = "Udo" });
            for (int i = 0; i < 9; i++) Send(105, new PurchasePack("phone-job8", ShopProducts.COINS_100)); // coins picked up in games
            var head = new byte[4];
            // The test expects one reply for each packet sent (1 + 9 = 10). It reads each one
            // whole, header then a body of the length in bytes 2 and 3, before the connection
            // closes.
            for (int i = 0; i < 10; i++) { s.ReadExactly(head); s.ReadExactly(new byte[head[2] << 8 | head[3]]); }
        }
        // 100 starting coins plus 9 × 100 gives the 1000 waited for; the de_DE language makes the
        // app show German texts.
        using var phone = LoggedIn("phone-job8", ",\"Name\":\"Udo\"", "1000", "de_DE.UTF-8");
        Assert.Contains("view labelCreate TextView text=\"DEN MATCH SCHAFFEN\"", phone.Screen);
        phone.Do("tap imageMoney");
        var shop = phone.WaitFor("Schule für Sergeanten");
        phone.Do("tap listViewProducts " + Row(shop, "Schule für Sergeanten") + " buttonBuy");
        // Sergeants School costs all 1000 coins, leaving 0.
        phone.WaitFor("view tvCoins TextView text=\"0\"");
        // Leaving the shop after that purchase shows the rating prompt.
        Assert.Contains("dialog message=\"Wenn Ihnen unser Spiel gefällt", phone.Do("tap BtnBack"));
        Assert.Contains("url market://details?id=garriren.renvalia", phone.Do("dialog ok"));
        phone.Do("tap ivToProfileSettings");
        // A later return to the menu shows no dialog, so the prompt appears only once.
        Assert.DoesNotContain("dialog", phone.Do("tap BtnBack"));
    }
}
