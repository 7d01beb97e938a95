// Stand-in for Android's Android.Content (Context, Intent, ISharedPreferences, ContentResolver), for running the app here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater", ActivityService = "activity", LocationService = "location",
            SensorService = "sensor";
        static readonly Dictionary<string, object> services = new Dictionary<string, object>();

        public virtual Context ApplicationContext => Application.Context;
        public Context BaseContext => this;
        public string PackageName => AppFiles.Manifest.Package;
        public Resources Resources { get; } = new Resources();
        public AssetManager Assets { get; } = new AssetManager();
        public PackageManager PackageManager { get; } = new PackageManager();
        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public virtual object GetSystemService(string name)
        {
            if (name == LayoutInflaterService) return new Android.Views.LayoutInflater(this);
            lock (services)
            {
                if (!services.TryGetValue(name, out var s))
                {
                    string type = name switch
                    {
                        ActivityService => "Android.App.ActivityManager",
                        LocationService => "Android.Locations.LocationManager",
                        SensorService => "Android.Hardware.SensorManager",
                        _ => null
                    };
                    var t = type == null ? null : typeof(Context).Assembly.GetType(type);
                    services[name] = s = t == null ? null : Activator.CreateInstance(t, true);
                }
                return s;
            }
        }

        public virtual void StartActivity(Intent intent) => ActivityThread.Start(null, intent, -1);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
    }

    public class ContentResolver : Java.Lang.Object { }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        /// <summary>
        /// The context is ignored in this stub and Component holds the Type itself, unlike Android,
        /// which uses the context's package to build a ComponentName.
        /// </summary>
        public Intent(Context context, Type type) { Component = type; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Type Component { get; }
        public string Action { get; }
        public Android.Net.Uri Data { get; }
        public Intent PutExtra(string name, int value) { extras[name] = value; return this; }
        public int GetIntExtra(string name, int defaultValue) => extras.TryGetValue(name, out var v) && v is int i ? i : defaultValue;
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        void Apply();
    }

    // Kept as <data>/shared_prefs/<name>.xml, as Android keeps them.
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> all = new Dictionary<string, SharedPreferences>();
        readonly string file;
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        internal static SharedPreferences Get(string name)
        {
            lock (all)
            {
                if (!all.TryGetValue(name, out var p)) all[name] = p = new SharedPreferences(Path.Combine(AppFiles.DataDir, "shared_prefs", name + ".xml"));
                return p;
            }
        }

        SharedPreferences(string file)
        {
            this.file = file;
            if (File.Exists(file))
                foreach (var e in XDocument.Load(file).Root.Elements()) values[(string)e.Attribute("name")] = e.Value;
        }

        public string GetString(string key, string defValue) { lock (values) return values.TryGetValue(key, out var v) ? v : defValue; }
        public ISharedPreferencesEditor Edit() => new Editor(this);

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, string> changes = new Dictionary<string, string>();
            public Editor(SharedPreferences prefs) { this.prefs = prefs; }
            public ISharedPreferencesEditor PutString(string key, string value) { changes[key] = value; return this; }
            /// <summary>
            /// Writes the file synchronously while holding the lock in this stub, unlike Android's
            /// apply, which commits to memory at once and writes to disk in the background.
            /// </summary>
            public void Apply()
            {
                lock (prefs.values)
                {
                    foreach (var c in changes) prefs.values[c.Key] = c.Value;
                    Directory.CreateDirectory(Path.GetDirectoryName(prefs.file));
                    new XElement("map", prefs.values.Select(v => new XElement("string", new XAttribute("name", v.Key), v.Value))).Save(prefs.file);
                }
            }
        }
    }

    public class DialogClickEventArgs : EventArgs { }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => text;
    }
}
