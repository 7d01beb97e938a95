/*
 * Picks a language from a code. SetLanguage compares the given string with each supported
 * two-letter code and, on a match, calls the method for that language on a new Translator. Every
 * check runs, but the codes differ, so at most one matches. Unknown codes change nothing, and a
 * null argument throws because Equals is called on it.
 */
namespace RenvaLia.Сonstants
{
   public class StringsTranslator
    {
       #region Languages

       public void SetLanguage(string device)
       {
           // The comparison is ordinal and case-sensitive, so "UK" or "uk-UA" match nothing.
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
               new Translator().De();
           }
           if (device.Equals("fr"))
           {
               new Translator().Fr();
           }
           if (device.Equals("es"))
           {
               new Translator().Es();
           }
           if (device.Equals("ja"))
           {
               new Translator().Jp();
           }
           if (device.Equals("ko"))
           {
               new Translator().Ko();
           }
           if (device.Equals("pt"))
           {
               new Translator().Pt();
           }
           if (device.Equals("hi"))
           {
               new Translator().Hi();
           }
        }
    }
    #endregion
}
