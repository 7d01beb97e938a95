/*
 * Geographic helpers for the game field, using latitude and longitude in degrees and distances in
 * meters. Distances use a spherical great-circle formula, while bearings and the move-by-distance
 * step use a flat approximation. The nearest gift and bomb searches feed GetGameAlarm, which
 * builds a GameAlarm rotated relative to the device azimuth. LogGameHelper keeps the newest log
 * lines, MapBuilder projects players, bombs, gifts and the X point onto a square radar drawn by
 * subclasses, and Timer gives milliseconds since local midnight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvaLia.Bean;
using RenvaLia.ScreenControllers;
using RenvaLia.SocketAPI;
using RenvaLia.SocketPaskages;
using RenvaLia.Сonstants;
using Newtonsoft.Json;
using RenvaLia.CrossGUI;

namespace RenvaLia.PCLHelpers
{
  public static class GeoHelper
  {
    /// <summary>
    /// Flat step along a bearing: 111194.93 m is one degree of latitude on a sphere of radius 6371
    /// km, and longitude is widened by 1 / cos(latitude). Example: 100 m at azimuth 0 adds about
    /// 0.000899° of latitude and no longitude.
    /// </summary>
    public static LatLong DefineFuturePosition(LatLong startPosition, double distanceMeters, double Azimuth)
    {
      float azimuthDeg = (float) Azimuth;
      double lat = startPosition.Latitude + distanceMeters * Math.Cos(azimuthDeg*Math.PI/180)/111194.92664455873;
      double lon = startPosition.Longitude + distanceMeters * Math.Sin(azimuthDeg * Math.PI / 180) / Math.Cos(startPosition.Latitude * Math.PI / 180) / 111194.92664455873;
      return new LatLong(lat, lon);
    }

    /// <summary>
    /// Treats degree differences as planar, without scaling longitude by latitude, and returns a
    /// bearing clockwise from north in 0–360. Example: Δlat −1, Δlon 1 gives atan(1) = 45, then 180
    /// − 45 = 135. With Δlat 0 the ratio is infinite, atan gives 90, and the result is 90 or 270;
    /// identical points return 0.
    /// </summary>
    public static double AzimutBetween(LatLong from, LatLong to)
    {
        double a = to.Latitude - from.Latitude;
        double b = to.Longitude - from.Longitude;
        if (a == 0 && b == 0) { return 0; }
        double f = Math.Atan(Math.Abs(b/a));
        f = rad2deg(f);
        if (a >= 0 && b >= 0) return f;
        if (a < 0 && b >= 0) return 180 - f;
        if (a <= 0 && b < 0) return  180 + f;
        if (a > 0 && b < 0) return 360 - f;
        return f;
    }
    
    public static double rad2deg(double angle)
    {
      return angle*360d/2d/Math.PI;
    }

    public static double deg2rad(double deg)
    {
        return (deg * Math.PI / 180.0);
    }

    /// <summary>
    /// Only active gifts closer than 12 m count; the closest wins and null means none.
    /// </summary>
    public static GiftPack FindNearGift(GamePack gamePack, PlayerPack player,UserPack user)
    {
      GiftPack nearGift = null;
      double min_dist = 12;
        foreach (var item in gamePack.GiftsOnField)
        {
            if (item.isActive)
            {
                double dist = distance(player.LatPosition, player.LongPosition, item.LatPosition, item.LongPosition);
                if (dist < min_dist)
                {
                    min_dist = dist;
                    nearGift = item;
                }
            }
        }
      return nearGift;
    }

    /// <summary>
    /// A bomb must be active, inside its own DestrucDistance and closer than 30 m. PMN3 mines
    /// qualify only within 10 m for a user with engineering equipment, or for their creator;
    /// grenades, artillery and radio-controlled mines always qualify, other types never. The
    /// closest qualifying bomb is returned, or null.
    /// </summary>
    public static BombPack FindNearBomb(GamePack gamePack, PlayerPack player, UserPack user)
    {
      BombPack nearBomb = null;
      double min_dist = 30;
      foreach (var item in gamePack.BombsOnField)
      {
          if (item.isActive)
          {
              double dist = distance(player.LatPosition, player.LongPosition, item.LatPosition, item.LongPosition);
              if (dist > item.DestrucDistance) continue;
              if (dist < min_dist)
              {
                  if (item.Type == BombPack.MINE_PMN3 && user.EngeneeringEuqip && dist < 10)
                  {
                      min_dist = dist;
                      nearBomb = item;
                  }
                  else if (item.Type == BombPack.MINE_PMN3 && item.CreatorLogin.Equals(player.Login))
                  {
                      min_dist = dist;
                      nearBomb = item;
                  }
                  else if (item.Type == BombPack.GRANADE_F1)
                  {
                      min_dist = dist;
                      nearBomb = item;
                  }
                  else if (item.Type == BombPack.ARTILLERY)
                  {
                      min_dist = dist;
                      nearBomb = item;
                  }
                  else if (item.Type == BombPack.RADIO_CONTROL_LANDMINE)
                  {
                      min_dist = dist;
                      nearBomb = item;
                  }
              }
          }
      }
      return nearBomb;
    }

    /// <summary>
    /// A bomb takes priority over a gift; with neither the result is null.
    /// </summary>
    public static GameAlarm GetGameAlarm(BombPack nearbomb, GiftPack nearGift, LatLong posit, GameSC game) {
        if (nearbomb != null) {
            return GetBombAlarm(nearbomb,posit,game.CurrGravity.Azimuth);
        }
        if (nearGift != null) {
            return GetGiftAlarm(nearGift,posit,game);
        }

        return null;
    }

    /// <summary>
    /// Rotation is the bearing minus the device heading and is not normalised: bearing 10 with
    /// heading 350 gives −340, the same direction as 20.
    /// </summary>
    private static GameAlarm GetGiftAlarm(GiftPack gift, LatLong posit, GameSC game)
    {
        double dist = Distance(posit, gift.GetPosition());
        string text = Math.Round(dist, 1) + "m";
        double azimut = AzimutBetween(posit, gift.GetPosition());
        
        double rotate = azimut - game.CurrGravity.Azimuth;
        Action OnClick =null;
        // Within 3 m the text becomes a pick-up prompt, and a click hands the add-gift-then-delete
        // action to CheckConnection instead of running it directly.
        if (dist <= 3)
        {
            text = Strings.GetGift;
            OnClick = new Action( () => {
                Action gift_action = new Action(() =>  {
                    game.GetApp.WeaponAndTools.AddGift(game, gift);
                    game.GetApp.SocketManager.DeleteGift(game, gift);
                });
                game.GetApp.SocketManager.CheckConnection(game, gift_action);
            });
        }

        return new GameAlarm(false, (float)rotate, text, gift.GetImageName(),OnClick);
    }

    private static GameAlarm GetBombAlarm(BombPack bomb, PlayerPack player, GameSC game)
    {
        return GetBombAlarm(bomb,player.GetPosition(), game.CurrGravity.Azimuth);
    }
    /// <summary>
    /// Same distance text and relative rotation as gift alarms, always marked as danger; the image
    /// follows the bomb type, and unknown types share the radio-controlled mine image.
    /// </summary>
    public static GameAlarm GetBombAlarm(BombPack bomb, LatLong posit, double Azimuth) {

        GameAlarm galarm = null;
        double dist = Distance(posit, bomb.GetPosition());
        string text = Math.Round(dist, 1) + "m";
        double azimut = AzimutBetween(posit, bomb.GetPosition());
        azimut = azimut - Azimuth;
        switch (bomb.Type) {
            case BombPack.GRANADE_F1: //Lethal
                galarm = new GameAlarm(true,	(float)azimut,	text,	"granate"  	);
                break;
            case BombPack.MINE_PMN3:
                galarm = new GameAlarm(true, (float)azimut, text, "mine_s");
                break;
            case BombPack.RADIO_CONTROL_LANDMINE: //Mine
                galarm = new GameAlarm(true, (float)azimut, text, "n_mine_bomb");
                break;
            case BombPack.ARTILLERY:
                galarm = new GameAlarm(true, (float)azimut, text, "artillery_shell");
                break;
            default: //Mine
                galarm = new GameAlarm(true, (float)azimut, text, "n_mine_bomb");
                break;
        }
        return galarm;

    }

    /// <summary>
    /// Linear falloff from 1 at 0 m to 0 at 100 m or more: 25 m gives 0.75.
    /// </summary>
    public static float VolumeByDistance(LatLong posit1, LatLong posit2)
    {
        double distM = distance(posit1.Latitude, posit1.Longitude, posit2.Latitude, posit2.Longitude);
        float dist = (float)distM;
        if (dist >= 100) return 0;
        return ((100 - dist) / 100);

    }
    /// <summary>
    /// A maxDist of 100 or more always gives full volume; otherwise falloff is linear over maxDist,
    /// so maxDist 50 at 10 m gives 0.8. A maxDist of 0 or less returns 0 before the division.
    /// </summary>
    public static float VolumeByDistance(LatLong posit1, LatLong posit2, float maxDist)
    {
        if (maxDist >= 100) return 1;
        double distM = distance(posit1.Latitude, posit1.Longitude, posit2.Latitude, posit2.Longitude);
        float dist = (float)distM;
        if (dist >= maxDist) return 0;
        return (maxDist - dist)/maxDist;

    }

    public static double Distance(LatLong posit1, LatLong posit2) {
        return  distance(posit1.Latitude, posit1.Longitude, posit2.Latitude, posit2.Longitude);
    }

    /// <summary>
    /// Spherical law of cosines; Min clamps rounding just above 1, which would make Acos return NaN
    /// for identical points. Degrees of arc become nautical miles (×60), statute miles (×1.1515),
    /// then meters, about 111.2 km per degree.
    /// </summary>
    private static double distance(double lat1, double lon1, double lat2, double lon2)
    {
        double theta = lon1 - lon2;
        double dist = Math.Sin(deg2rad(lat1)) * Math.Sin(deg2rad(lat2)) + Math.Cos(deg2rad(lat1)) * Math.Cos(deg2rad(lat2)) * Math.Cos(deg2rad(theta));
        dist = Math.Acos(Math.Min(dist, 1));
        dist = rad2deg(dist);
        dist = dist * 60 * 1.1515;
        dist = dist * 1.609344*1000; //в метры
      return (dist);
    }

    /// <summary>
    /// Runs on a background task for about 3 seconds: 30 updates 100 ms apart, each re-showing the
    /// same alarm rotated by the negative heading, then passes null to ShowAlarm.
    /// </summary>
    public static void ShowCompass(GameSC game)
    {
      System.Threading.Tasks.Task.Factory.StartNew(() => {
        GameAlarm alarm = new GameAlarm(false,0,"","compass");
        for (var i = 0; i < 30; i++)
        {
          alarm.Rotate = (float) (-game.CurrGravity.Azimuth);
          game.ShowAlarm(alarm); // Change Alarm to COmpass
          System.Threading.Tasks.Task.Delay(100).Wait();
        }
       game.ShowAlarm(null);
      });
    }
  }

  /// <summary>
  /// Keeps at most the three newest entries, each prefixed with the local minute and second without
  /// zero padding, e.g. "5:7-".
  /// </summary>
  public class LogGameHelper {
    private List<string> logs;
    private const int lines = 3;

    public LogGameHelper() {
      logs = new List<string>();
    }

    public void AddLog(string log) {
      DateTime date = DateTime.Now;
      logs.Add(date.Minute.ToString() + ":" + date.Second.ToString() + "-" + log );
      if (logs.Count > lines) logs.Remove(logs[0]);

    }

    /// <summary>
    /// Joins the stored entries with newlines, oldest first; an empty log gives an empty string.
    /// </summary>
    public string GetText()
    {
        string text = "";
        if (logs.Count == 0) { return text; }
      if (logs.Count < lines + 1)
      {
        text = logs[0];
        for (var i = 1; i < logs.Count; i++)
        {
          text += '\n';
          text += logs[i];
        }
      }
      else {
        text = logs[logs.Count - lines - 1];
        for (var i = logs.Count - lines; i < logs.Count; i++)
        {
          text += '\n';
          text += logs[i];
        }
      }
      return text;
    }
  }

  /// <summary>
  /// Base class for the radar map; platform subclasses draw through AddObject, Update, Hide and
  /// Clear, which do nothing here.
  /// </summary>
  public class MapBuilder {
        protected int Height = 200;
        protected int Widht = 200;
        protected int ObjectsSize = 8;
        protected float Scale = 1f;
        private float MaxDist;
        public const int CTO_soldier = 1;
        public const int Terror_soldier = 2;
        public const int Gift = 3;
        public const int Bomb = 4;
        public const int XPoint = 5;

        private LatLong myPosition;
        private bool myTeam;
        private float az;
        protected volatile bool isBusy = false;

        /// <summary>
        /// With the defaults MaxDist is 200 / 2 × 1 = 100 m, and a point at distance d and bearing
        /// θ goes to (100 + d sin θ, 100 − d cos θ), so north is up: a player 50 m due east lands
        /// at (150, 100). isBusy stays true while building and is cleared before Update gets the
        /// stored rotation.
        /// </summary>
        public void ShowMap(GamePack game, UserPack user, float rotate) {
            isBusy = true;
            MaxDist = (Height / 2) * Scale;
            az = rotate;
            Clear();

            PlayerPack myPlayer = game.GetPlayer(user.Login);
            myPosition = myPlayer.GetPosition();
            myTeam = myPlayer.isCTOteam;
            //Строим игроков
            foreach (var player in game.Players) {
                // The user's own marker is always drawn at the centre; other players need the Map
                // flag, known positions for both and a living player, and enemies also need
                // AeroReconnaissance above 0.
                if (player.Login.Equals(user.Login)) AddObject(Widht / 2, Height / 2, player.isCTOteam ? CTO_soldier : Terror_soldier);
                else if (!myPosition.isEmty && user.Map && !player.GetPosition().isEmty && player.isAlive())
                {
                    double dist = GeoHelper.Distance(myPosition, player.GetPosition());
                    // Players beyond the radius are pinned at 99 m, the outer edge only with the
                    // default size and scale.
                    if (dist > MaxDist-1) dist = 99;
                    if(player.isCTOteam == myTeam || user.AeroReconnaissance > 0)
                    {
                        double angle = GeoHelper.AzimutBetween(myPosition, player.GetPosition()) * Math.PI / 180; ;
                        double x = Widht / 2 + (dist / Scale) * Math.Sin(angle);
                        double y = Height / 2 - (dist / Scale) * Math.Cos(angle);
                        AddObject(x, y, player.isCTOteam ? CTO_soldier : Terror_soldier);
                    }
                    
                }
            }
            //Строим Х точку
            if(!game.XPosition.isEmty)
            {
                double dist = GeoHelper.Distance(myPosition, game.XPosition);
                if (dist > MaxDist - 1) dist = 99;
                double angle = GeoHelper.AzimutBetween(myPosition, game.XPosition) * Math.PI / 180; ;
                double x = Widht / 2 + (dist / Scale) * Math.Sin(angle);
                double y = Height/2 - (dist / Scale) * Math.Cos(angle);
                AddObject(x, y, XPoint);
            }
           

        //Строим Бомбы
        if (!myPosition.isEmty) { 
        foreach (var bomb in game.BombsOnField)
            {
                if (bomb.GetPosition().isEmty || !bomb.isActive) continue;
                double dist = GeoHelper.Distance(myPosition, bomb.GetPosition());
                if (dist > MaxDist) continue;
                // Grenades and artillery are shown to everyone; other bombs only with engineering
                // equipment or to their creator.
                if(bomb.Type == BombPack.GRANADE_F1 || bomb.Type == BombPack.ARTILLERY || user.EngeneeringEuqip || user.Login.Equals(bomb.CreatorLogin)) { 
                    double angle = GeoHelper.AzimutBetween(myPosition, bomb.GetPosition()) * Math.PI / 180; ;
                    double x = Widht / 2 + (dist / Scale) * Math.Sin(angle);
                    double y = Height/2 - (dist / Scale) * Math.Cos(angle);
                    AddObject(x, y, Bomb);
                }                
            }
            }

            //Строим Подарки
            if (!myPosition.isEmty || user.Map)
            {
                foreach (var gift in game.GiftsOnField)
                {
                    if (gift.GetPosition().isEmty) continue;
                    double dist = GeoHelper.Distance(myPosition, gift.GetPosition());
                    if (dist > MaxDist) continue;
                    double angle = GeoHelper.AzimutBetween(myPosition, gift.GetPosition()) * Math.PI / 180; ;
                    double x = Widht / 2 + (dist / Scale) * Math.Sin(angle);
                    double y = Height / 2 - (dist / Scale) * Math.Cos(angle);
                    AddObject(x, y, Gift);
                }
            }

            isBusy = false;
            Update(az);

        }
      
        public virtual void AddObject(double x, double y,int type){}
        public virtual void Update(float rotate) {}
        public virtual void Hide() {}
        public virtual void Clear() { }
        
    }

    public class Timer
    {
      public static long GetCurrTime()
      {
        DateTime date = DateTime.Now;
        // Milliseconds since local midnight, so the value drops back to 0 each midnight;
        // 01:02:03.004 gives 3723004.
        long time = date.Hour * 60 * 60 * 1000 + date.Minute * 60 * 1000 + date.Second * 1000 + date.Millisecond;
        return time;
      }
    }
}
