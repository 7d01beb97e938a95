/*
 * Records one shot or scan outcome: barcode hit, size, hit count, info text, direction code,
 * brightness, a ColorP sample and a creation time from Timer.GetCurrTime. The static Last slot
 * lets CheckLast reuse a recent result when a new color sample is close to it, and AddHit folds
 * later results into one. OnScanResult is the callback type GameListener.ScanScreen takes.
 */
using RenvaLia.PCLHelpers;


namespace RenvaLia.Bean
{
    public class ShotResult
    {
        /// <summary>
        /// Shared slot read by CheckLast; CheckLast only changes its Color, so callers assign it.
        /// </summary>
        public static ShotResult Last;
        public int Barcode;
        public int Size;
        public string Info = "";
        public int Direction;
        public int Bright;
        public int Hits;
        public ColorP Color;
        public long Time;

        public const int GORISONT = 1;
        public const int GORISONT_RETURN = 2;
        public const int VERTICAL = 3;
        public const int VERTICAL_RETURN = 4;
        public const int DIOGONAL_TOP = 5;
        public const int DIOGONAL_TOP_RETURN = 6;
        public const int DIOGONAL_DOWN = 7;
        public const int DIOGONAL_DOWN_RETURN = 8;

        /// <summary>
        /// The info default of null replaces the "" initializer; Direction and Bright stay 0.
        /// </summary>
        public ShotResult(int barcode, int size, int hits = 1, string info = null, ColorP color = null)
        {
            Barcode = barcode;
            Size = size;
            Info = info;
            Color = color;
            Hits = hits;
            Time = Timer.GetCurrTime();
        }
        public ShotResult(string info)
        {
            Info = info;
            Time = Timer.GetCurrTime();
        }

        /// <summary>
        /// Hits becomes 1 only for a nonzero barcode, so a miss with barcode 0 counts no hits.
        /// </summary>
        public ShotResult(int barcode, int size, int direct, int bright)
        {
            Barcode = barcode;
            Size = size;
            Direction = direct;
            Bright = bright;
            if (barcode != 0) { Hits = 1; }
            Time = Timer.GetCurrTime();
        }

        /// <summary>
        /// Results with barcode 0 are skipped; otherwise the latest barcode and size replace the
        /// current ones, so Hits 1 plus two hits gives 3.
        /// </summary>
        public void AddHit(ShotResult result)
        {
            if (result.Barcode == 0) { return; }
            Barcode = result.Barcode;
            Size = result.Size;
            Hits++;
        }

        /// <summary>
        /// Returns null unless Last has a color and is under 500 Timer units old. Barcodes below
        /// 1000 need Compare under 10; exactly 1000 allows under 13 and stores the new color so
        /// matching follows drift; above 1000 never matches.
        /// </summary>
        public static ShotResult CheckLast(ColorP color)
        {
            if (Last == null) { return null; }
            if (Last.Color == null) { return null; }
            if (Timer.GetCurrTime() - Last.Time > 500) { return null; }
            if (Last.Barcode <  1000 && color.Compare(Last.Color) < 10) { return Last; }
            if (Last.Barcode == 1000 && color.Compare(Last.Color) < 13)
            {
                Last.Color = color;
                return Last;
            }
            return null;
        }

        /// <summary>
        /// Codes 1 to 8 map to arrow text; 0 or any other value gives a single space.
        /// </summary>
        public string DirectionText()
        {
            switch (Direction)
            {
                case GORISONT: return ">-";
                case GORISONT_RETURN: return "<-";
                case VERTICAL: return ">|";
                case VERTICAL_RETURN: return "<|";
                case DIOGONAL_TOP: return @">\";
                case DIOGONAL_TOP_RETURN: return @"<\";
                case DIOGONAL_DOWN: return ">/";
                case DIOGONAL_DOWN_RETURN: return "</";
                default: return " ";
            }
        }



        public delegate void OnScanResult(ShotResult result);
    }
}
