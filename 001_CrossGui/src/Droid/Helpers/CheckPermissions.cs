/*
 * Checks runtime permissions for an activity and asks the user for those not yet granted. A check
 * returns true only when all listed permissions are held; otherwise it starts the request and
 * returns false, and the answer arrives later in onRequestPermissionsResult, which shows a toast
 * if anything was refused.
 */
using System.Linq;
using Android;
using Android.App;
using Android.Content.PM;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Widget;
using RenvaLia.Сonstants;

namespace RenvaLia.Droid.Helpers
{
    internal static class CheckPermissions
    {
        const int REQUEST_CODE = 1;

        // Проверяет разрешения и запрашивает недостающие у пользователя
        static bool Check(Activity activity, params string[] permissions)
        {
            // Only the missing ones are requested: with Bluetooth granted and BluetoothAdmin not,
            // CheckBluetooth asks for BluetoothAdmin alone and returns false.
            var missing = permissions.Where(p => ContextCompat.CheckSelfPermission(activity, p) != Permission.Granted).ToArray();
            if (missing.Length == 0) return true;
            ActivityCompat.RequestPermissions(activity, missing, REQUEST_CODE);
            return false;
        }

        public static bool CheckAll(Activity activity)
        {
            return Check(activity, Manifest.Permission.Camera, Manifest.Permission.RecordAudio, Manifest.Permission.AccessFineLocation,
                Manifest.Permission.Bluetooth, Manifest.Permission.BluetoothAdmin, Manifest.Permission.GetAccounts, Manifest.Permission.ReadExternalStorage);
        }

        public static bool CheckCamera(Activity activity) => Check(activity, Manifest.Permission.Camera);

        public static bool CheckLocation(Activity activity) => Check(activity, Manifest.Permission.AccessFineLocation);

        public static bool CheckBluetooth(Activity activity) => Check(activity, Manifest.Permission.Bluetooth, Manifest.Permission.BluetoothAdmin);

        public static void onRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults, Activity activity)
        {
            // An empty grantResults gives no toast, since Any over nothing is false.
            if (requestCode == REQUEST_CODE && grantResults.Any(r => r != Permission.Granted))
                Toast.MakeText(activity, Strings.You_need_permissions, ToastLength.Short).Show();
        }
    }
}
