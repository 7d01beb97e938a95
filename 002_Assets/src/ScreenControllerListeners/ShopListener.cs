/*
 * Declares the shop screen, a NativeGUI given the Product list and the UserPack.
 */
using System.Collections.Generic;
using RenvaLia.CrossGUI;
using RenvaLia.Shop;
using RenvaLia.SocketPaskages;

namespace RenvaLia.ScreenControllerListeners
{
    public interface ShopListener : NativeGUI
    {
        void SetViewModel(List<Product> list, UserPack user);
    }
}
