/*
 * Keeps a two-way lookup between screen controller types and native types as two parallel lists,
 * filled in step by AddPaired so each index holds one pair.
 */
using System;
using System.Collections.Generic;

namespace RenvaLia.CrossGUI
{
    public static class ControllersConnector
    {
        private static List<Type> ScrenControlers = new List<Type>();
        private static List<Type> NativeControlers = new List<Type>();

        public static void AddPaired(Type screnController,Type native)
        {
            ScrenControlers.Add(screnController);
            NativeControlers.Add(native);
        }

        /// <summary>
        /// Linear scan by index; if a type was registered twice the first pair wins, and null means
        /// no pair.
        /// </summary>
        public static Type GetSCType(Type native)
        {
            int i = 0;
            foreach (var item in NativeControlers)
            {
                if (native.Equals(item))
                {
                    return ScrenControlers[i];
                }
                i++;
            }
            return null;
        }

        public static Type GetNativeType(Type sc)
        {
            int i = 0;
            foreach (var item in ScrenControlers)
            {
                if (sc.Equals(item))
                {
                    return NativeControlers[i];
                }
                i++;
            }
            return null;
        }

      
    }
}
