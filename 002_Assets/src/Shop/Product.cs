/*
 * Describes one shop item with display text, image key, price, quantity, purchase cap,
 * availability and minimum rank; the constructor fills placeholder values and Copy returns a
 * separate field-by-field duplicate.
 */
using System;

namespace RenvaLia.Shop
{
    public class Product
    {
        public  const string VIP = "vip";
        public  const string Coins1000 = "1000";




        public int Id;
        public String Name;
        public String Description;

        public  String ImageName;


        public int Price;
        public int Quantity;
        public short MaxQuant;

        public bool IsAvaible;

        public int MinRang;

        public Product()
        {
            Price=0;
            MinRang = 2;
            Name = "Name";
            Description = "Description Description Description Description Description Description";

            IsAvaible = true;
            MaxQuant = 1;

            ImageName = "coins_add";
        }

        public Product Copy()
        {
            // MemberwiseClone copies fields shallowly, so the copy shares the same string
            // instances with the original.
            return (Product)this.MemberwiseClone();
        }
    }
}
