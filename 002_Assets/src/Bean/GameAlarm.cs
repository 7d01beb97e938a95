/*
 * Describes one on-screen hint: a danger flag, a rotation, a text, an image name and an optional
 * click action.
 */
using System;

namespace RenvaLia.Bean
{
    public class GameAlarm
    {

        public int AlarmId;
        public bool IsDanger;
        public float Rotate;
        public string Text;
        public string ImageName;
        public Action OnClick; 

        public GameAlarm()
        {
        }
        public GameAlarm(bool isDanger,float rotate, string text, string imageName)
        {
            IsDanger = isDanger;
            Rotate = rotate;
            Text = text;
            ImageName = imageName;
        }

        public GameAlarm(bool isDanger, float rotate, string text, string imageName,Action action)
        {
            IsDanger = isDanger;
            Rotate = rotate;
            Text = text;
            ImageName = imageName;
            OnClick = action;
        }

        /// <summary>
        /// Overloads rather than overrides object.Equals and ignores AlarmId and OnClick; this
        /// instance's ImageName and Text must be non-null.
        /// </summary>
        public bool Equals(GameAlarm obj)
        {
            if (obj == null) { return false; }
            if (IsDanger == obj.IsDanger && ImageName.Equals(obj.ImageName) && Rotate == obj.Rotate && Text.Equals(obj.Text))
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Shallow copy: the clone shares the same OnClick delegate and keeps AlarmId.
        /// </summary>
        public GameAlarm Clone()
        {
            return new GameAlarm(IsDanger,Rotate,Text,ImageName,OnClick) { AlarmId = AlarmId };
        }
    }
}
