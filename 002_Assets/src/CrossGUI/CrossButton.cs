/*
 * Declares a button view whose text can be set and read.
 */
namespace RenvaLia.CrossGUI
{
    public interface CrossButton : CrossView
    {
        void SetText(string text);
        string GetText();
        
    }

}
