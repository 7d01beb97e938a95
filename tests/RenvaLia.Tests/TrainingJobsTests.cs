/*
 * End-to-end tests that run the app in a PhoneProcess and drive it with text commands such as tap,
 * wait, camera and gps. They assert on the text that Do, Screen and WaitFor return. Lobby and
 * Frame cover the common steps: Lobby starts the app with inline settings and opens the game
 * setup, and Frame writes a barcode image and feeds it to the camera. Job 3 first uses a Shooter
 * to log in and buy coins over the socket, then connects the phone as the same login.
 */
using System.IO;
using System.Text.RegularExpressions;
using RenvaLia.Shop;
using RenvaLia.SocketPaskages;
using Xunit;

namespace RenvaLia.Tests;

// Issue 6, jobs 1-3: the training game against targets seen through camera frames; offline (no server at 127.0.0.2),
// but job 3's player logs in to the server stand-in first to buy his equipment in the shop.
[Collection("Game server")]
public class TrainingJobsTests
{
    const string T5 = "{\"Login\":\"t5\",\"Name\":\"T5\",\"BarCode\":5,\"isCTOteam\":false}";

    static PhoneProcess Lobby(string target)
    {
        var phone = new PhoneProcess("{\"ServerURL\":\"127.0.0.2\",\"ShowHint\":false,\"showCaut\":0,\"Targets\":[" + target + "]}");
        phone.Do("tap button");
        phone.Do("tap ivToStartGame");
        return phone;
    }

    /// <summary>
    /// Barcode 0 writes a frame without a code; otherwise the code is drawn, with the noisy and
    /// diagonal variants on request. The 300 ms wait lets the app take the frame, and its output is
    /// returned.
    /// </summary>
    static string Frame(PhoneProcess phone, int barcode, bool noisy = false, bool diagonal = false)
    {
        var file = Path.Combine(phone.DataDir, "frame" + barcode + ".png");
        if (barcode == 0) Frames.Write(file); else Frames.Write(file, barcode, noisy, diagonal);
        phone.Do("camera " + file);
        return phone.Do("wait 300");
    }

    [Fact]
    public void Job1_lobby_add_target_by_scanner_and_play()
    {
        using var phone = Lobby("{\"Login\":\"t1\",\"Name\":\"Cup1\",\"BarCode\":1460,\"isCTOteam\":false}");
        Assert.Matches("Name TextView text=\"Cup1\"[^\\n]*PlayerBarcode TextView text=\"1460\"", phone.Screen);
        Assert.Contains("activity RenvaLia.Droid.AllActivity.ScanerActivity", phone.Do("tap buttonAddTarget"));
        Frame(phone, 7);
        // Tapping the preview with code 7 in view adds it to the targets, listed as row 2 of
        // three.
        Assert.Contains("rows=3", phone.Do("tap CameraPreview"));
        Assert.Matches("row 2:[^\\n]*PlayerBarcode TextView text=\"7\"", phone.Screen);
        foreach (var (code, noisy, diagonal) in new[] { (9, true, false), (32, false, true) }) // a code beside a striped cloth; a code held at 45 degrees
        {
            phone.Do("tap buttonAddTarget");
            Frame(phone, code, noisy, diagonal);
            Assert.Matches("row \\d:[^\\n]*PlayerBarcode TextView text=\"" + code + "\"", phone.Do("tap CameraPreview"));
        }
        Assert.Contains("activity RenvaLia.Droid.AllActivity.GameActivity", phone.Do("tap buttonInGame"));
    }

    [Fact]
    public void Job2_shooting_weapons_win_and_restart()
    {
        using var phone = Lobby(T5);
        phone.Do("tap buttonInGame");
        Assert.Contains("tvWeaponName TextView text=\"PM\"", phone.Do("tap buttonChangeWeapon"));
        Assert.Contains("tvWeaponName TextView text=\"AK-74\"", phone.Do("tap tvWeaponName"));
        phone.Do("tap buttonChangeWeapon");
        Assert.Contains("sound zoom", phone.Do("tap buttonChangeZoom"));
        Frame(phone, 0);
        // A shot at a frame without a code spends a round and leaves the target's life bar full.
        phone.Do("tap ivShot");
        Assert.Contains("tvAmmoCount TextView text=\"8/7\"", phone.Do("wait 500"));
        Assert.Contains("pbOtherLife TextView text=\"███████████\"", phone.Screen);
        Assert.Contains("imageViewTarget ImageView image=n_aim_black", phone.Screen);
        Frame(phone, 5);
        phone.Do("tap ivShot");
        Assert.Contains("pbOtherLife TextView text=\"████████\"", phone.Do("wait 500"));
        Assert.Contains("tvAmmoCount TextView text=\"6/8\"", phone.Do("tap buttonReloadAmmo"));
        // Three more shots, each after 700 ms, finish the target. The win alarm then offers a
        // restart that refills its life bar.
        for (int i = 0; i < 3; i++) { phone.Do("wait 700"); phone.Do("tap ivShot"); }
        phone.WaitFor("You eliminated: T5");
        Assert.Contains("ivAlarmImage ImageView image=restart", phone.WaitFor("win!"));
        phone.Do("tap ivAlarmImage");
        Assert.Contains("pbOtherLife TextView text=\"███████████\"", phone.Do("wait 500"));
    }

    [Fact]
    public void Job3_equipment_grenade_mine_and_first_aid_kit_with_their_counts()
    {
        using (var gifts = new Shooter()) // the same player picks up ten coin gifts in network games
        {
            gifts.Send(5, new AuthorPack { Login = "equip_user", Name = "Eve" });
            gifts.Receive<UserPack>(10);
            // Ten purchases of the 100-coin product, each awaited before the next, so the phone
            // sees the total when it logs in.
            for (int i = 0; i < 10; i++) { gifts.Send(105, new PurchasePack("equip_user", ShopProducts.COINS_100)); gifts.Receive<UserPack>(10); }
        }
        using var phone = new PhoneProcess("{\"ServerURL\":\"127.0.0.1\",\"Login\":\"equip_user\",\"Name\":\"Eve\",\"ShowHint\":false,\"showCaut\":0,\"Targets\":[" + T5 + ",{\"Login\":\"t6\",\"Name\":\"Comrade\",\"BarCode\":6,\"isCTOteam\":true}]}");
        phone.Do("tap button");
        phone.WaitFor("view labelMoney TextView text=\"1100\"");
        phone.Do("tap imageMoney");
        foreach (var (product, coins) in new[] { ("Sergeants School", 100), ("Mine", 90), ("First Aid Kit", 80) })
        {
            // Finds the product's row in the listing once it is shown and taps that row's buy
            // button.
            phone.Do("tap listViewProducts " + Regex.Match(phone.WaitFor("Pistol ammo"), "row (\\d+):[^\\n]*text=\"" + product + "\"").Groups[1].Value + " buttonBuy");
            phone.WaitFor("view tvCoins TextView text=\"" + coins + "\"");
        }
        Assert.Contains("dialog message=\"If you like our game", phone.Do("back")); // rate us, now that the rank is 3
        phone.Do("dialog cancel");
        phone.Do("tap ivToStartGame");
        phone.Do("tap buttonInGame");
        phone.Do("gps 55.75 37.61");
        // Presses the equipment button, waits for the expected view, then releases it, and returns
        // everything shown along the way.
        string Use(string shows) => phone.Do("down ivUseEquipB") + phone.Do("wait 1500") + phone.WaitFor(shows) + phone.Do("up ivUseEquipB") + phone.Do("wait 300"); // hold till it shows, then release
        Assert.Contains("tvNextEquipCount TextView text=\"2\"", phone.Screen);
        Use("ivAlarmImage ImageView image=granate");
        Assert.Contains("buttonNextEquip ImageButton image=mine_s", phone.Do("tap buttonNextEquip"));
        Assert.Contains("tvNextEquipCount TextView text=\"1\"", phone.Screen);
        Assert.Contains("toast \"The mine will be activated", Use("ivAlarmImage ImageView image=mine_s"));
        Assert.Contains("buttonNextEquip ImageButton image=first_aid", phone.Do("tap buttonNextEquip"));
        Assert.Contains("tvNextEquipCount TextView text=\"1\"", phone.Screen);
        Frame(phone, 6);
        Use("labelAlarmText TextView text=\"Comrade\""); // the kit heals a comrade it sees
        // After use, the grenade count is 1, and the mine and the kit are at 0.
        foreach (var (image, count) in new[] { ("granate", 1), ("mine_s", 0), ("first_aid", 0) })
        {
            Assert.Contains("buttonNextEquip ImageButton image=" + image, phone.Do("tap buttonNextEquip"));
            Assert.Contains("tvNextEquipCount TextView text=\"" + count + "\"", phone.Screen);
        }
    }
}
