using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace RenvaLia.Tests;

// Issue 6, jobs 4-7: the network game on two phones with the server stand-in, GPS and sensors, the radio set, hardware buttons.
[Collection("Game server")]
public class NetworkGameJobsTests
{
    /// <summary>
    /// MyBarCode is the code that other phones shoot at. The money label showing 100 marks that the
    /// server's login reply has arrived.
    /// </summary>
    static PhoneProcess LoggedIn(string name, int barcode)
    {
        var phone = new PhoneProcess("{\"ServerURL\":\"127.0.0.1\",\"Login\":\"net_" + name + "\",\"Name\":\"" + name + "\",\"MyBarCode\":" + barcode +
            ",\"ShowHint\":false,\"showCaut\":0,\"Targets\":[]}");
        phone.Do("tap button");
        phone.WaitFor("view labelMoney TextView text=\"100\"");
        return phone;
    }

    /// <summary>
    /// This gives the number of the first printed list row that holds the text.
    /// </summary>
    static int Row(string screen, string text) => int.Parse(Regex.Match(screen, "row (\\d+):[^\\n]*" + Regex.Escape(text)).Groups[1].Value);

    // a creates a game, the others join it with the pin, all go from the lobby to the game screen
    static void InGame(PhoneProcess a, string aName, params PhoneProcess[] others)
    {
        a.Do("tap ivToCreateGame");
        a.Do("tap buttonStart");
        // The pin is read from the creator's screen once the game exists; joiners must type it in.
        string pin = Regex.Match(a.WaitFor("Game created"), "textPincode TextView text=\"(\\d+)\"").Groups[1].Value;
        a.Do("tap imageButtonPlay");
        foreach (var b in others)
        {
            b.Do("tap ivToConnectToGame");
            // The joiner picks the creator's game by the creator's name, not by row position.
            b.Do("tap listViewGames " + Row(b.WaitFor("\"" + aName + "\""), "\"" + aName + "\""));
            b.Do("dialog ok " + pin);
        }
        var all = others.Prepend(a).ToArray();
        // Every phone must list all players before anyone taps into the game, so nobody leaves a
        // lobby that isn't full.
        foreach (var p in all)
            p.WaitFor("tablePlayers ListView rows=" + all.Length);
        foreach (var p in all)
            p.Do("tap buttonInGame");
        foreach (var p in all)
            p.WaitFor("activity RenvaLia.Droid.AllActivity.GameActivity");
    }

    [Fact]
    public void Hits_on_the_other_players_barcode_reach_his_phone_until_game_over()
    {
        using var a = LoggedIn("Hana", 11);
        using var b = LoggedIn("Hugo", 22);
        InGame(a, "Hana", b);
        // The frame sits in the phone's own data folder and is deleted with it.
        string frame = Path.Combine(a.DataDir, "hugo.png");
        // The frame carries Hugo's code 22, so the shot can only hit him.
        Frames.Write(frame, 22);
        a.Do("camera " + frame);
        a.Do("wait 500");
        a.Do("down ivShot");
        a.Do("up ivShot");
        b.WaitFor("view llEfects LinearLayout image=prorez visible"); // Hugo feels the hit
        // The life bar counts blocks. Between 1 and 10 means the shot took some life but not all
        // of it.
        string life = Regex.Match(b.Screen, "tvMyLife TextView text=\"(█*)\"").Groups[1].Value;
        Assert.InRange(life.Length, 1, 10);
        // The shooter's view of Hugo must match Hugo's own bar, since both come from the server.
        a.WaitFor("view pbOtherLife TextView text=\"" + life + "\""); // the server's life of Hugo
        // At most ten more shots, stopping as soon as the win shows.
        for (int i = 0; i < 10 && !a.Screen.Contains(" win!"); i++)
        {
            a.Do("down ivShot");
            a.Do("wait 300");
            a.Do("up ivShot");
        }
        a.WaitFor(" win!"); // the server's game over
        Assert.Contains("You eliminated: Hugo", a.Screen);
        b.WaitFor("toast \"You are lose\"");
    }

    [Fact]
    public void Positions_reach_the_server_a_grenade_alarms_the_player_near_it_the_map_shows_and_tilting_reloads()
    {
        using var a = LoggedIn("Gina", 11);
        using var b = LoggedIn("Gary", 22);
        InGame(a, "Gina", b);
        a.Do("gps 55.0 37.0");
        b.Do("gps 55.00027 37.000157"); // 30 m north and 10 m east of Gina
        a.Do("down ivUseEquipB"); // a grenade, thrown 30 m north when let go
        a.Do("wait 2000");
        a.WaitFor("view labelAlarmText TextView text=\"30m\""); // held till aimed
        a.Do("up ivUseEquipB");
        b.WaitFor("view labelAlarmText TextView text=\"10m\" visible");
        Assert.Contains("view viewAlarmArrow ImageView image=n_arrow_red rotation=270 visible", b.Screen); // the grenade lies west of Gary
        Assert.Contains("view ivAlarmImage ImageView image=granate visible", b.Screen);
        b.WaitFor("sound bomb_exploded");
        b.WaitFor("view tvMyLife TextView text=\"██████\""); // 150 power at 10 of 15 m: life 51, Gary's position was on the server
        a.WaitFor("view pbOtherLife TextView text=\"██████\"");
        // buttonGPS toggles the map, first shown, then hidden.
        Assert.Contains("view test_scan ImageView image=bitmap visible", a.Do("tap buttonGPS"));
        Assert.Contains("view test_scan ImageView image=bitmap hidden", a.Do("tap buttonGPS"));
        a.Do("down ivShot");
        a.Do("up ivShot");
        // The text reads reserve/magazine. One shot gives 30/29, and a reload moves one bullet
        // from reserve, giving 29/30, so left is both the magazine before and the reserve after.
        string left = Regex.Match(a.WaitFor("view tvAmmoCount TextView text=\"30/2"), "text=\"30/(\\d+)\"").Groups[1].Value;
        a.Do("wait 100"); // GameSC takes one gravity reading per 50 ms; the host's sensor gives one
        a.Do("sensor gravity 0 0 -9");
        a.WaitFor("view tvAmmoCount TextView text=\"" + left + "/30\"");
    }

    [Fact]
    public void Holding_the_radio_button_sends_the_microphone_to_a_teammate()
    {
        using var a = LoggedIn("Rita", 11);
        using var b = LoggedIn("Rudi", 22);
        using var c = LoggedIn("Cleo", 33);
        a.Do("tap imageMoney");
        a.Do("tap listViewProducts " + Row(a.WaitFor("\"Radio set\""), "\"Radio set\"") + " buttonBuy");
        a.WaitFor("view tvCoins TextView text=\"90\"");
        a.Do("back");
        InGame(a, "Rita", b, c); // the server puts the first and the third player on one team
        string mic = Path.Combine(a.DataDir, "voice.pcm");
        // The microphone file holds 16000 16-bit samples of a sine, 32000 bytes in all.
        File.WriteAllBytes(mic, Enumerable.Range(0, 16000).SelectMany(i => System.BitConverter.GetBytes((short)(8000 * System.Math.Sin(i * 0.3)))).ToArray());
        a.Do("mic " + mic);
        a.Do("down buttonRadio");
        a.WaitFor("sound radio_on");
        a.Do("wait 500");
        a.Do("up buttonRadio");
        // Cleo, the third player, is Rita's teammate and so hears the radio.
        c.WaitFor("sound radio 4096 bytes");
        a.Do("down buttonRadio"); // a short press, then pressed again while it still sends, and held
        a.Do("up buttonRadio");
        a.Do("down buttonRadio");
        a.Do("wait 700");
        c.Do("screen");
        a.Do("wait 500");
        Assert.Contains("sound radio 4096 bytes", c.Do("screen"));
        a.Do("up buttonRadio");
    }

    [Fact]
    public void Bound_keys_game_pad_letters_and_the_gun_buttons_act_in_the_game()
    {
        // The gun is bound to the ARPin address, and its buttons get codes that no key sends. Zoom
        // and radio are bound to keys 97 and 99.
        using var p = new PhoneProcess("{\"ServerURL\":\"127.0.0.1\",\"Login\":\"net_keys\",\"ShowHint\":false,\"showCaut\":0,\"ARPin\":\"00:11:22:33:44:55\"," +
            "\"ShotButtonCode\":5555,\"ShotModeButtonCode\":6666,\"ChangeWeaponsButtonCode\":7777,\"ZoomButtonCode\":97,\"RadioSetButtonCode\":99," +
            "\"Targets\":[{\"Login\":\"box5\",\"Name\":\"Box\",\"BarCode\":5,\"LifeLevel\":100,\"isActive\":true,\"isCTOteam\":false}]}");
        // The declared gun address must equal ARPin, or the app won't take it as its gun.
        p.Do("gun declare 00:11:22:33:44:55");
        p.Do("tap button");
        p.Do("wait 1000"); // the main menu makes the gun on a task of its own; a screen opened before that doesn't get its buttons
        p.Do("tap ivToStartGame");
        p.Do("tap buttonInGame");
        Assert.Contains("sound zoom", p.Do("key 97"));
        Assert.Contains("sound radio_on", p.Do("key 99"));
        // Releasing key 99 stops the radio that key 99 started.
        p.Do("keyup 99");
        // Game pad letters D and A switch weapons.
        Assert.Contains("view tvWeaponName TextView text=\"PM\"", p.Do("key D"));
        Assert.Contains("view tvWeaponName TextView text=\"AK-74\"", p.Do("key A"));
        // the gun connects on a thread of its own (as on a phone): press till the game hears it
        for (int i = 0; i < 20 && !Regex.IsMatch(p.Screen, "tvAmmoCount TextView text=\"30/2\\d\""); i++)
        {
            p.Do("gun A down");
            p.Do("gun A up");
            p.Do("wait 200");
        }
        // The pattern 2\d means 20-29 in the magazine, so between one and ten shots went off.
        int left = int.Parse(Regex.Match(p.Screen, "tvAmmoCount TextView text=\"30/(2\\d)\"").Groups[1].Value);
        // Gun B reloads, and gun C changes the weapon.
        p.Do("gun B down");
        p.Do("gun B up");
        p.WaitFor("view tvAmmoCount TextView text=\"" + left + "/30\"");
        p.Do("gun C down");
        p.Do("gun C up");
        p.WaitFor("view tvWeaponName TextView text=\"PM\"");
    }
}
