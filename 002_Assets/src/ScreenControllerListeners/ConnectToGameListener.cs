/*
 * Declares the join-game screen, a NativeGUI that receives the GameInfo list to show.
 */
using System.Collections.Generic;
using RenvaLia.CrossGUI;
using RenvaLia.SocketPaskages;


namespace RenvaLia.ScreenControllerListeners
{
    public interface ConnectToGameListener : NativeGUI
    {
        void SetViewModel(List<GameInfo> list);
    }
}
