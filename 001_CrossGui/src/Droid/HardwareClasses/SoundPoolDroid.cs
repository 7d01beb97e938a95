/*
 * Plays short sounds from raw resources through an Android SoundPool with up to 10 simultaneous
 * streams on the notification stream. Load returns the id that Play takes.
 */
using Android.Media;
using RenvaLia.HardwareClasses;
using RenvaLia.HardwareInterfaces;
using Plugin.CurrentActivity;

namespace RenvaLia.Droid.HardwareClasses
{
    sealed class SoundPoolDroid : CrossSoundPool
    {
        SoundPool sp;

		public SoundPoolDroid()
		{
			sp = new SoundPool(10, Android.Media.Stream.NotificationDefault, 0);
		}


        public int Load(string name)
        {
			var ctx = CrossCurrentActivity.Current.Activity;
			// Looks the name up as a raw resource in the current activity's package, so an
			// activity must be current.
			int resId = ctx.Resources.GetIdentifier(name, "raw", ctx.ApplicationContext.PackageName);
			return sp.Load(ctx, resId, 1);
        }

        public void Play(int id, float volume)
        {
            // Same volume left and right, priority 1, no loop, normal rate.
            sp.Play(id, volume, volume, 1, 0, 1f);
        }
    }
}
