/*
 * Declares what a screen's native side gives its controller: main-thread execution, going back,
 * typed view lookup by name, language and activity queries, URLs, loading bytes and images,
 * purchases and an input alert. Most screen listener interfaces extend it.
 */
using System;
using RenvaLia.Bean;
using RenvaLia.SocketPaskages;
using RenvaLia.Shop;
using RenvaLia.PCLHelpers;


namespace RenvaLia.CrossGUI
{
    public interface NativeGUI
    {
        void StartTaskOnMainThred(Action action);
        void ToBack();
        CrossView FindView(string name);
        CrossImageView FindImageView(string name);
        CrossTextLabel FindTextLabel(string name);
        CrossTextField FindTextField(string name);
        CrossButton FindButton(string name);
        CrossCheckBox FindCheckBox(string name);
        CrossImageButton FindImageButton(string name);
        CrossTable FindTable(string name);
        bool IsActive();
        string GetLanguage();
        void OpenURL(string url);
        byte[] LoadData(string url);
        CrossImage LoadImage(string name);
        void PurchaseItem(int productId);
        void ShowAlert(string Header, string MsgText, Action<string> resultAct, bool isNumber = false);
    }

}
