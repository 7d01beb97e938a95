/*
 * Declares a text view whose text is read and written by property or method.
 */
namespace RenvaLia.CrossGUI
{
    public interface CrossTextLabel : CrossView
    {
        string Text { get; set; }
        void SetText(string text);
        string GetText();
    }
}
