/*
 * Carries one message: the sender's identity, a header and text, and optional image, action, time
 * and sound fields.
 */
using RenvaLia.Bean;
using System;

namespace RenvaLia.SocketPaskages
{
    public class MessagePack
    {
        public String SenderID;
        public String SenderName;
        public String SenderMail;
        public int Type;
        public String Header;
        public String Text;
        public String Img;
        public String Action;
        public long Time;
        /// <summary>
        /// Sound starts at -1, and neither constructor changes it.
        /// </summary>
        public int Sound =-1;

        public MessagePack()
        {

        }

        /// <summary>
        /// Sender login and name come from user; Type, Img, Action and Time keep their defaults.
        /// </summary>
        public MessagePack(UserPack user, String Mail, String header, String text)
        {
            SenderID = user.Login;
            SenderName = user.Name;
            SenderMail = Mail;
            Header = header;
            Text = text;
        }
    }
}
