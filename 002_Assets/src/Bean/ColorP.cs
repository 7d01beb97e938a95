/*
 * Stores an RGB color with a login, derives byte-sized hue, saturation and brightness from it, and
 * scores how close two colors are so one color can be matched against a list. Each constructor and
 * Update recompute the derived bytes through GetHue, and the comparisons read only those bytes.
 * Lower Compare scores mean closer colors and 255 means no match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvaLia.Bean
{
    public class ColorP
    {
        public byte R;
        public byte G;
        public byte B;
        public byte Hue;
        public byte Saturation;
        public byte Brightness;
        public string Login;

        /// <summary>
        /// Reference RGB values for color ids 1 to 8; index id − 1 selects one, matching the
        /// constants below.
        /// </summary>
        static byte[] EtaloneR = { 65, 195, 195, 195, 65, 65, 65, 195 };
        static byte[] EtaloneG = { 65 ,195 ,65,195,195,195,65,65 };
        static byte[] EtaloneB = { 65 ,195,65,65,65,195,195,195 };

        /// <summary>
        /// Largest hue gap, on the 0–255 hue scale, still counted as the same color.
        /// </summary>
        private const byte maxH = 13;

        private const byte maxB = 60;

        public const byte BlackColor = 1;
        public const byte GreyColor = 2;
        public const byte RedColor = 3;
        public const byte YelowColor = 4;
        public const byte GreenColor = 5;
        public const byte BlueColor = 6;
        public const byte Blue2Color = 7;
        public const byte PinkColor = 8;

        public ColorP()
        {
            
        }

        /// <summary>
        /// login may be null, which makes CompareList skip this entry.
        /// </summary>
        public ColorP(byte red, byte green, byte blue, string login = null)
        {
            R = red;
            G = green;
            B = blue;
            Login = login;
            GetHue(R, G, B);
        }

       public void Update(ColorP colorP)
        {
            R = colorP.R;
            G = colorP.G;
            B = colorP.B;
            GetHue(R, G, B);
        }

        /// <summary>
        /// Hue wraps around, so the gap is the shorter way round: hues 250 and 5 give dh 245, 255 −
        /// 245 = 10, so dH = 10. A brightness gap over 100 always fails; two hueless colors match
        /// when brightness differs by at most 80, and otherwise the hue gap must be at most maxH.
        /// </summary>
        public bool CompareColor(ColorP color)
        {
            int dh = Math.Abs(Hue - color.Hue);
            int tmp = Math.Abs(255 - dh);
            int dH = Math.Min(dh, tmp);

            int dB = Math.Abs(Brightness - color.Brightness);
            int dS = Math.Abs(Saturation - color.Saturation);

            if(dB > 100) { return false; }

            if(color.Hue == 0 && Hue == 0)
            {
                if (dB > 80) { return false; }
                return true;
            }

            if(Hue == 0 || color.Hue == 0)
            {
                if (dH > maxH) { return false; }
                return true;
            }

            if (dH > maxH) { return false; }

            return true;
        }

        /// <summary>
        /// Scored form of CompareColor with the same rules: two hueless colors score their
        /// brightness gap, a single hueless color scores saturation gap plus hue gap, and two hued
        /// colors score the hue gap alone.
        /// </summary>
        public int Compare(ColorP color)
        {
            int dh = Math.Abs(this.Hue - color.Hue);
            int tmp = Math.Abs(255 - dh);
            int dH = Math.Min(dh, tmp);
            
            int dB = Math.Abs(this.Brightness - color.Brightness);
            int dS = Math.Abs(this.Saturation - color.Saturation);


            if (dB > 100) { return 255; }

            if (color.Hue == 0 && Hue == 0)
            {
                if (dB > 80) { return 255; }
                return dB;
            }

            if (Hue == 0 || color.Hue == 0)
            {
                if (dH > maxH) { return 255; }
                return (dS + dH);
            }
            if (dH > maxH) { return 255; }
            return dH;
        }

        /// <summary>
        /// Skips entries with a null Login or the caller's own login. Only scores below the
        /// starting limit of 60 replace the best, so ties keep the earlier entry and null comes
        /// back when nothing scores under 60.
        /// </summary>
        public ColorP CompareList(List<ColorP> colors,String myLogin="")
        {
            ColorP savedP = null;
            int dif = 60;
            foreach (var item in colors)
            {
                if (item.Login != null) {
                    if (!item.Login.Equals(myLogin))
                    {
                        int cDif = Compare(item);
                        if (cDif < dif)
                        {
                            dif = cDif;
                            savedP = item;
                        }
                    }
                   
                }
            }

            return savedP;
        }

        public bool Compare(byte red, byte green, byte blue)
        {
            return true;
        }
        /// <summary>
        /// colorId must be 1 to 8; 0 or anything above 8 throws IndexOutOfRangeException.
        /// </summary>
        public bool Compare(byte colorId)
        {
            return Compare(EtaloneR[colorId - 1], EtaloneG[colorId - 1], EtaloneB[colorId - 1]);
        }


        /// <summary>
        /// Returns the first id from 1 to 8 that Compare accepts, or 0, which ColorName turns into
        /// an empty string.
        /// </summary>
        public byte ColorID()
        {
            for (byte i = 1; i < EtaloneR.Length+1; i++)
            {
                if (Compare(i)) { return i; }
            }
            return 0;
        }

        public string ColorName()
        {
            return ColorName(ColorID());
        }

        public static string ColorName(byte id)
        {
            switch (id)
            {
                case BlackColor: return "black";
                case GreyColor: return "grey";
                case RedColor: return "red";
                case YelowColor: return "yelow";
                case GreenColor: return "green";
                case BlueColor: return "light blue";
                case Blue2Color: return "blue";
                case PinkColor: return "pink";
                default:return "";
            }
        }

        /// <summary>
        /// Standalone conversion: h in degrees 0–360, or −1 with s = 0 for grey; s is a 0–1
        /// fraction and v is the largest channel on the input scale.
        /// </summary>
        public static double[] RGBtoHSV(double r, double g, double b)
        {

            double h, s, v;
            double min, max, delta;
            min = Math.Min(Math.Min(r, g) , b);
            max = Math.Max(Math.Max(r, g), b);
            v = max;
            delta = max - min;
            if (delta != 0)
                s = delta / max;
            else
            {
                s = 0;
                h = -1;
                return new double[] {h,s,v};
            }
            if (r == max)
                h = (g - b) / delta;
            else if (g == max)
                h = 2 + (b - r) / delta;
            else
                h = 4 + (r - g) / delta;
            h *= 60;
            if (h < 0)
                h += 360;

            return new double[] { h, s, v } ;

        }

        public byte GetHue()
        {
            return GetHue(R, G, B);
        }

        /// <summary>
        /// Sets the three derived bytes as a side effect; Saturation is max − min and Brightness is
        /// max. Example: (200, 100, 50) gives delta 150, h = (100 − 50) / 150 × 60 = 20°, 20 /
        /// 1.411 ≈ 14.2, so Hue 14, Saturation 150, Brightness 200.
        /// </summary>
        public byte GetHue(byte r, byte g, byte b)
        {
            double h, tmp;

            double min = Math.Min(Math.Min(r, g), b);
            double max = Math.Max(Math.Max(r, g),b);
            double delta = max - min;
            if(max == 0)
            {
                Hue = 0;
                Saturation = 0;
                Brightness = 0;
                return 0;
            }
            try
            {
                 // Spreads of 10 or less count as grey and get Hue 0, the same value pure red
                 // produces.
                 if (delta > 10)
                {
                    if (r == max)
                        h = (g - b) / delta;
                    else if (g == max)
                        h = 2 + (b - r) / delta;
                    else
                        h = 4 + (r - g) / delta;
                    h *= 60;
                    if (h < 0)
                        h += 360;

                        // Dividing by 1.411 shrinks 0–360 degrees to at most about 255, so the
                        // byte cast fits.
                        h /= 1.411;

                    Hue = (byte)h;
                }
                else
                    Hue = 0;

                

                Saturation = (byte)delta;
                Brightness = (byte)max;

            }catch(Exception e)
            {
                e.ToString();
            }
            return Hue;

        }

        public string GetText()
        {
            return  " /"
               + Hue.ToString() + " /" + Saturation.ToString() + " /" + Brightness.ToString();
        }

        public int GetColorInt()
        {
            return ColorToInt(R,G,B);
        }

        public static int ColorToInt(byte r, byte g, byte b)
        {
            // Packs as ARGB with full alpha; the alpha byte sets the top bit, so the int is always
            // negative, e.g. (255, 0, 0) gives −65536.
            return (int)(0xFF000000 | (r << 16) | (g << 8) | (b)); ;
        }

    }
}
