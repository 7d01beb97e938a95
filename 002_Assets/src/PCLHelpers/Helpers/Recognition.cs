/*
 * Holds one object-detection result with class id, title, confidence and bounding box, and derives
 * Code = 990 + id × 10, the barcode formula CVObjModel uses. Each constructor fills in the id or
 * title it lacks through CVObjModel.
 */
using System;

namespace RenvaLia.PCLHelpers.Helpers
{
    public class Recognition
    {
        private int id;
        public int Code;
        public string title;
        public float confidence;
        public RectD location;
        
        /// <summary>
        /// The title is looked up by index in CVObjModel.NamesList, so id must lie within that
        /// array.
        /// </summary>
        public Recognition(int id, float confidence, RectD location)
        {
           
            this.id = id;
            this.title = Bean.CVObjModel.GetName(id);
            this.confidence = confidence;
            this.location = location;
            Code = 990 + id * 10;
        }

        /// <summary>
        /// An unresolvable title gives target's id, while the title is kept exactly as passed.
        /// </summary>
        public Recognition(string title, float confidence, RectD location)
        {
           
            this.id = (int)Bean.CVObjModel.GetByName(title);
            this.title = title;

            this.confidence = confidence;
            this.location = location;
            Code = 990 + id * 10;
        }

        /// <summary>
        /// Fixed table independent of the Code field and of CVObjModel; unknown titles give 0.
        /// </summary>
        public int GetCode(string title)
        {
            switch (title.ToLower())
            {
                //Покупательная
                case "person": return 1000;

                //Мебель
                case "chair": return 1610;
                case "bench": return 1140;
                case "suitcase": return 1320;
                case "handbag": return 1610;
                case "backpack": return 1610;

                //Игрушки
                case "kite": return 1370;

                //Техника
                case "tvmonitor": return 1710;
                case "laptop": return 1720;
                case "keyboard": return 1750;
                case "refrigerator": return 1810;
                case "clock": return 1840;

                //Мягкие игрушки
                case "teddy bear": return 1870;

                //Бумажная продукция
                case "book": return 1830;

                //Пластиковая посуда
                case "bottle": return 1430;
                case "vase": return 1850;

                //Стеклянная тара
                case "cup": return 1460;

                //Живые существа

                case "bird": return 1150;
                case "dog": return 1170;
                case "cat": return 1160;

                //Автотранспорт
                case "car": return 1020;
                case "bus": return 1050;

            }
            return 0;
        }

        /// <summary>
        /// Builds "[id] title (confidence%) location"; 0.873 prints as "(87.3%)", and a null title
        /// or location is left out.
        /// </summary>
        public String toString()
        {
            String resultString = "";
            resultString += "[" + id.ToString() + "] ";

            if (title != null) resultString += title + " ";

            resultString += string.Format("({0:F1}%) ", confidence * 100.0f);


            if (location != null) resultString += location?.ToString() + " ";

            return resultString.Trim();
        }

        /// <summary>
        /// No separators between parts, e.g. "X=10Y=20W=5H=8"; location must not be null.
        /// </summary>
        public string Position()
        {
            return "X="+location.X + "Y="+location.Y + "W="+ location.Width + "H="+ location.Height;
        }
    }
}
