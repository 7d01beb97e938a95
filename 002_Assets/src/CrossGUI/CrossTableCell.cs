/*
 * Declares a table cell view that finds its child views by name, returning them typed as labels,
 * fields, buttons or images.
 */
namespace RenvaLia.CrossGUI
{
    public interface CrossTableCell : CrossView
    {
        CrossView FindView(string name);
        CrossImageView FindImageView(string name);
        CrossTextLabel FindTextLabel(string name);
        CrossTextField FindTextField(string name);
        CrossButton FindButton(string name);
        CrossImageButton FindImageButton(string name);
    }

}
