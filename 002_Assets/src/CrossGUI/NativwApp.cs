/*
 * Declares app-wide services: keyed string storage, message dialogs with optional OK and Cancel
 * callbacks and an image, the GUI controller, starting a screen controller by Type, error logging,
 * stopping and the email.
 */
using System;
using RenvaLia.Bean;
using RenvaLia.SocketPaskages;


namespace RenvaLia.CrossGUI
{
    public interface NativwApp
    {
        void SaveString(string text, string key);
        string GetString(string key);
        void ShowMessage(string text);
        void ShowMessage(string message, Action OnOK, Action OnCancel);
        void ShowMessage(string message, Action OnOK, Action OnCancel, string image);
        NativeGUI GetGUIcontroller();
        void StartScreenController(Type type, bool hardStart = false);
        void LogErrors(string sc, string error);
        void StopApp();
        string GetEmail();
    }

  
}
