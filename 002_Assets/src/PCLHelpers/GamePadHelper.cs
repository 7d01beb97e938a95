/*
 * Exposes a gamepad button entry point that takes a screen controller and a key string, but its
 * body is empty, so calls have no effect.
 */
using System;
using RenvaLia.Bean;
using RenvaLia.ScreenControllerListeners;
using RenvaLia.ScreenControllers;
using RenvaLia.CrossGUI;
using RenvaLia.WeaponAndTools;
using RenvaLia.SocketPaskages;
using RenvaLia.HardwareInterfaces;
using RenvaLia.Сonstants;

namespace RenvaLia.PCLHelpers
{
    public static class GamePadHelper
    {
        public static void ButtonEvent(ScreenController controller, String key) 
        {
        }
    }
}
