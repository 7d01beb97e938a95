/*
 * Declares a checkbox with on and off images and a boolean value.
 */
namespace RenvaLia.CrossGUI
{
    public interface CrossCheckBox : CrossView
    {
        void SetImageOn(string name);
        void SetImageOf(string name);
        void SetValue(bool value);
        bool GetValue();
    }
}
