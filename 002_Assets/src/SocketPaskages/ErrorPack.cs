using RenvaLia.Bean;
using System;

namespace RenvaLia.SocketPaskages
{
    public class ErrorPack
    {
        public int Type;
        public string Text;

        public ErrorPack(int Type, string Text)
        {
            this.Type = Type;
            this.Text = Text;
        }

        /// <summary>
        /// The parameterless form gives Type 0 and a non-null Text.
        /// </summary>
        public ErrorPack()
        {
            this.Type = 0;
            this.Text = "";
        }
    }
}
