/*
 * Declares a sealed adapter class that has no members and no base type.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using RenvaLia.SocketAPI;

namespace RenvaLia.Droid.Adapters
{
    sealed class PlayerAdapter
    {
    }
}
