namespace RenvaLia.Сonstants
{
   public class StringsTranslator
    {
       #region Languages

       public void SetLanguage(string device)
       {
           if (device.Equals("uk"))
           {
                new Translator().Ua();
           }
           if (device.Equals("ru"))
           {
                new Translator().Ru();
           }
           if (device.Equals("de"))
           {
               new Translator2().De();
           }
           if (device.Equals("fr"))
           {
               new Translator2().Fr();
           }
           if (device.Equals("es"))
           {
               new Translator2().Es();
           }
           if (device.Equals("ja"))
           {
               new Translator3().Jp();
           }
           if (device.Equals("ko"))
           {
               new Translator3().Ko();
           }
           if (device.Equals("pt"))
           {
               new Translator2().Pt();
           }
           if (device.Equals("hi"))
           {
               new Translator3().Hi();
           }
        }
    }
    #endregion
}
