using System;

namespace RenvaLia.Bean
{
    public class GameAlarm
    {

        public int AlarmId;
        public bool IsDanger;
        public float Rotate;
        public string Text;
        public string ImageB64;
        public Action OnClick; 

        public GameAlarm()
        {
        }
        public GameAlarm(bool isDanger,float rotate, string text, string imageB64)
        {
            IsDanger = isDanger;
            Rotate = rotate;
            Text = text;
            ImageB64 = imageB64;
        }

        public GameAlarm(bool isDanger, float rotate, string text, string imageB64,Action action)
        {
            IsDanger = isDanger;
            Rotate = rotate;
            Text = text;
            ImageB64 = imageB64;
            OnClick = action;
        }

        public bool Equals(GameAlarm obj)
        {
            if (obj == null) { return false; }
            if (IsDanger == obj.IsDanger && ImageB64.Equals(obj.ImageB64) && Rotate == obj.Rotate && Text.Equals(obj.Text))
            {
                return true;
            }
            return false;

        }

        public GameAlarm Clone()
        {
            return new GameAlarm(IsDanger,Rotate,Text,ImageB64,OnClick) { AlarmId = AlarmId };
        }
    }
}
