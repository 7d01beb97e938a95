using System.IO;
using Xunit;

namespace RenvaLia.Tests;

// Issue 6, jobs 1-3: the training game, offline (no server at 127.0.0.2), against targets seen through camera frames.
public class TrainingJobsTests
{
    static PhoneProcess Lobby(string target)
    {
        var phone = new PhoneProcess("{\"ServerURL\":\"127.0.0.2\",\"ShowHint\":false,\"showCaut\":0,\"Targets\":[" + target + "]}");
        phone.Do("tap button");
        phone.Do("tap ivToStartGame");
        return phone;
    }

    static string Frame(PhoneProcess phone, int barcode)
    {
        var file = Path.Combine(phone.DataDir, "frame" + barcode + ".png");
        if (barcode == 0) Frames.Write(file); else Frames.Write(file, barcode);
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
        Assert.Contains("rows=3", phone.Do("tap CameraPreview"));
        Assert.Matches("row 2:[^\\n]*PlayerBarcode TextView text=\"7\"", phone.Screen);
        Assert.Contains("activity RenvaLia.Droid.AllActivity.GameActivity", phone.Do("tap buttonInGame"));
    }

    [Fact]
    public void Job2_shooting_weapons_win_and_restart()
    {
        using var phone = Lobby("{\"Login\":\"t5\",\"Name\":\"T5\",\"BarCode\":5,\"isCTOteam\":false}");
        phone.Do("tap buttonInGame");
        Assert.Contains("tvWeaponName TextView text=\"PM\"", phone.Do("tap buttonChangeWeapon"));
        Assert.Contains("tvWeaponName TextView text=\"AK-74\"", phone.Do("tap tvWeaponName"));
        phone.Do("tap buttonChangeWeapon");
        Assert.Contains("sound zoom", phone.Do("tap buttonChangeZoom"));
        Frame(phone, 0);
        phone.Do("tap ivShot");
        Assert.Contains("tvAmmoCount TextView text=\"8/7\"", phone.Do("wait 500"));
        Assert.Contains("pbOtherLife TextView text=\"███████████\"", phone.Screen);
        Assert.Contains("imageViewTarget ImageView image=n_aim_black", phone.Screen);
        Frame(phone, 5);
        phone.Do("tap ivShot");
        Assert.Contains("pbOtherLife TextView text=\"████████\"", phone.Do("wait 500"));
        Assert.Contains("tvAmmoCount TextView text=\"6/8\"", phone.Do("tap buttonReloadAmmo"));
        for (int i = 0; i < 3; i++) { phone.Do("wait 700"); phone.Do("tap ivShot"); }
        phone.WaitFor("You eliminated: T5");
        Assert.Contains("ivAlarmImage ImageView image=restart", phone.WaitFor("win!"));
        phone.Do("tap ivAlarmImage");
        Assert.Contains("pbOtherLife TextView text=\"███████████\"", phone.Do("wait 500"));
    }

    [Fact]
    public void Job3_equipment_grenade_thrown_by_holding_use()
    {
        using var phone = Lobby("{\"Login\":\"t5\",\"Name\":\"T5\",\"BarCode\":5,\"isCTOteam\":false}");
        phone.Do("tap buttonInGame");
        phone.Do("gps 55.75 37.61");
        Assert.Contains("sound next_equip", phone.Do("tap buttonNextEquip"));
        Assert.Contains("tvNextEquipCount TextView text=\"2\"", phone.Screen);
        phone.Do("down ivUseEquipB");
        Assert.Contains("ivAlarmImage ImageView image=granate", phone.Do("wait 1500"));
        phone.Do("up ivUseEquipB");
        phone.Do("wait 500");
        Assert.Contains("tvNextEquipCount TextView text=\"1\"", phone.Do("tap buttonNextEquip"));
    }
}
