/*
 * Declares an image button whose picture comes from a name, Base64 text, URL or bytes.
 */
namespace RenvaLia.CrossGUI
{
    public interface CrossImageButton : CrossView
    {
        void SetImage(string name);
        void SetImageBase64(string base64data);
        void SetImageByUrl(string URL);
        void SetImageData(byte[] data);
    }
}
