/*
 * Converts between detected object classes and integer barcodes of the form 990 + id × 10, and
 * keeps id lists that SoundHandler.PlayHit uses to pick hit sounds. GetByName resolves a name
 * through an enum parse and then an alias table, and GetCode turns the result into a barcode. IsOk
 * and OptionBarcode reverse the formula with integer division, so any remainder in a barcode is
 * dropped.
 */
using RenvaLia.PCLHelpers.Helpers;
using System;
using System.Linq;

namespace RenvaLia.Bean
{
    public static class CVObjModel
    {
        /// <summary>
        /// Default id set for the one-argument IsOk; these are enum values, not barcodes.
        /// </summary>
        public static int[] ObjList = new int[] { 1, 33,27,31,62,15,85,73,76,44,86,17,16
        };

        /// <summary>
        /// Treats id as an index into NamesList, the enum names in the order Enum.GetValues returns
        /// them; an id past the end throws IndexOutOfRangeException.
        /// </summary>
        public static string Name(int id)
        {
            return NamesList[id];
        }

        public static string[] GetNames()
        {
            return ((CVObject[])Enum.GetValues(typeof(CVObject))).Select(c => c.ToString()).ToList().ToArray();
        }

        /// <summary>
        /// Reverses the barcode formula: 1610 gives (1610 − 990) / 10 = 62, which is in ObjList, so
        /// true; 995 gives 0 because integer division drops the 5.
        /// </summary>
        public static bool IsOk(int code)
        {
            int id = (code - 990) / 10;
            foreach (var item in ObjList)
            {
                if (item == id) { return true; }
            }
            return false;
        }

        public static bool IsOk(int code, int[] list)
        {
            int id = (code - 990) / 10;
            foreach (var item in list)
            {
                if (item == id) { return true; }
            }
            return false;
        }

        public static string GetName(int id)
        {
            return NamesList[id];
        }

        /// <summary>
        /// Spaces become underscores so "teddy bear" can parse as teddy_bear. Enum.Parse is
        /// case-sensitive and throws on unknown names, which the empty catch swallows. A parse
        /// yielding target also counts as no match, so both paths fall through to the alias table,
        /// which returns target when nothing matches.
        /// </summary>
        public static CVObject GetByName(string name)
        {
            CVObject res = CVObject.target;
            try
            {

                res = (CVObject)Enum.Parse(typeof(CVObject), name.Replace(" ","_"));
                if(res != CVObject.target) { return res; }
            }
            catch
            {

            }
            return  GetObjByName(name);

        }

        public static int GetCode(string name)
        {
            // Example: a name resolving to id 62 gives 990 + 620 = 1610; an unresolved name
            // encodes target's value.
            int id = (int)(GetByName(name));
            return 990 + id * 10;
        }



        /// <summary>
        /// Values below 1000 pass through unchanged. Some classes collapse into shared negative
        /// group codes from −27 to −32, and every other class keeps its barcode.
        /// </summary>
        public static int OptionBarcode(int Barcode)
        {

            if(Barcode < 1000)
            {
                return Barcode;
            }

            switch ((CVObject)((Barcode -990) / 10))
            {
                case  CVObject.laptop:
                case CVObject.keyboard:
                case CVObject.clock:
                    return -27;

                case CVObject.chair:
                case CVObject.handbag:
                    return -29;


                case CVObject.bench:
                case CVObject.suitcase:
                case CVObject.backpack:
                    return -28;

                case CVObject.bottle:
                case CVObject.vase:
                    return -32;


                case CVObject.bird:
                    return -30;
                case CVObject.cat:
                    return  -31;
                default: return Barcode;

            }
            
        }


        /// <summary>
        /// Aliases such as "tvmonitor", "aeroplane" and "sofa" map to enum members with different
        /// names; matching is on the lowercased name.
        /// </summary>
        private static CVObject GetObjByName(String name)
        {

            switch (name.ToLower())
            {
                //Покупательная
                case "person": return CVObject.person;

                //Мебель
                case "chair": return CVObject.chair;
                case "bench": return CVObject.bench;
                case "suitcase": return CVObject.suitcase;
                case "handbag": return CVObject.handbag;
                case "backpack": return CVObject.backpack;

                //Игрушки
                case "kite": return CVObject.kite;

                //Техника
                case "tvmonitor": return CVObject.tv;
                case "laptop": return CVObject.laptop;
                case "keyboard": return CVObject.keyboard;
                case "refrigerator": return CVObject.refrigerator;
                case "clock": return CVObject.clock;

                //Мягкие игрушки
                case "teddy bear": return  CVObject.teddy_bear;

                //Бумажная продукция
                case "book": return CVObject.book;

                //Пластиковая посуда
                case "bottle": return CVObject.bottle;
                case "vase": return CVObject.vase;

                //Стеклянная тара
                case "cup": return CVObject.cup;

                //Живые существа

                case "bird": return CVObject.bird;
                case "dog": return CVObject.dog;
                case "cat": return CVObject.cat;

                //Автотранспорт
                case "car": return CVObject.car;
                case "bus": return CVObject.bus;

                case "aeroplane" : return CVObject.airplane;
                case "diningtable" : return CVObject.dining_table;
                case "sofa" : return CVObject.couch;
                case "pottedplant" : return CVObject.potted_plant;
                case "wine glass" : return CVObject.wine_glass;

            }
            return CVObject.target;
        }

      

        

        public static int[] Steel = { 3, 6, 7, 8, 5, 2, 4, 9,82,10,48};
        public static int[] Glass = { 44, 86, 46, 47, 70, 51, 81};
        public static int[] Wood = { 64, 62,15, 63 , 41 ,42,67 };
        public static int[] Plact = { 73, 76, 72,74,80,89};

        public static string[] NamesList = CVObjModel.GetNames();

    }
}
