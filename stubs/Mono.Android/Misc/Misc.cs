// Stand-in for Android's Android.Preferences, Android.Provider, Android.Accounts, Android.Runtime (attributes),
// Android.Util and the support library's ContextCompat/ActivityCompat, for running the app here.
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AndroidHost")]

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => SharedPreferences.Get(context.PackageName + "_preferences");
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            // The id is made once per data folder and kept there: two data folders are two phones.
            public static string GetString(ContentResolver resolver, string name)
            {
                // Any name other than AndroidId gives null here, while Android has values for many
                // other settings.
                if (name != AndroidId) return null;
                string file = Path.Combine(AppFiles.DataDir, "android_id");
                if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
                return File.ReadAllText(file).Trim();
            }
        }
    }
}

namespace Android.Accounts
{
    public class Account : Java.Lang.Object
    {
        /// <summary>
        /// Always null here.
        /// </summary>
        public string Name { get; }
    }

    // The phone here has no accounts.
    public class AccountManager : Java.Lang.Object
    {
        public static AccountManager Get(Context context) => new AccountManager();
        public Account[] GetAccountsByType(string type) => new Account[0];
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}

namespace Android.Util
{
    public static class Base64
    {
        /// <summary>
        /// Flags are ignored, so the URL-safe alphabet isn't decoded, and bad input throws
        /// FormatException rather than Android's IllegalArgumentException.
        /// </summary>
        public static byte[] Decode(string str, int flags) => Convert.FromBase64String(str);
    }

    public static class Log
    {
        /// <summary>
        /// Writes to standard error and returns 0, where Android logs to logcat and returns the
        /// number of bytes written.
        /// </summary>
        public static int Error(string tag, string msg) { Console.Error.WriteLine("E/" + tag + ": " + msg); return 0; }
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) => context.PackageManager.CheckPermission(permission, context.PackageName);
    }
}

namespace Android.Support.V4.App
{
    // Permissions follow the manifest: granted when it declares them, else denied (no prompt here).
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var results = permissions.Select(p => Android.Support.V4.Content.ContextCompat.CheckSelfPermission(activity, p)).ToArray();
            Android.OS.Looper.MainLooper.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, results));
        }
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA", RecordAudio = "android.permission.RECORD_AUDIO",
                AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION",
                Bluetooth = "android.permission.BLUETOOTH", BluetoothAdmin = "android.permission.BLUETOOTH_ADMIN",
                ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE", GetAccounts = "android.permission.GET_ACCOUNTS";
        }
    }
}

// Namespaces the app's files import without using anything from them.
namespace Android.Annotation { public sealed class TargetApiAttribute : Attribute { } }
namespace Android.Views.InputMethods { public class InputMethodManager : Java.Lang.Object { } }
namespace Android.Text.Style { public class ForegroundColorSpan : Java.Lang.Object { } }
namespace Android.OS { public static class Environment { } }
