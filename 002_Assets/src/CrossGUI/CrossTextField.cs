/*
 * Declares an editable text view that calls an Action when its text changes.
 */
using System;

namespace RenvaLia.CrossGUI
{
    public interface CrossTextField : CrossView
    {
        string Text { get; set; }
        void SetText(string text);
        string GetText();
        void OnTextChenged(Action action);
    }

}
