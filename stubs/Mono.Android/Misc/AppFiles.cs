// Stand-in part: where the running app's files (beside its assembly) and the phone's data folder (ANDROID_DATA) are.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Content
{
    internal static class AppFiles
    {
        static Assembly app;
        static Dictionary<int, (string type, string name)> byId;
        static Dictionary<string, Type> kinds;
        internal static readonly XNamespace A = "http://schemas.android.com/apk/res/android";

        internal static Assembly App
        {
            get => app;
            set { app = value; byId = null; kinds = null; manifest = null; }
        }

        internal static string Dir => Path.GetDirectoryName(App?.Location is { Length: > 0 } l ? l : AppContext.BaseDirectory + "x");

        internal static string DataDir
        {
            get
            {
                string d = Environment.GetEnvironmentVariable("ANDROID_DATA");
                if (string.IsNullOrEmpty(d)) d = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".renvalia-phone");
                Directory.CreateDirectory(d);
                return d;
            }
        }

        // A file under the app's folder: the exact name first, then lower-case.
        internal static string Find(string relative)
        {
            string p = Path.Combine(Dir, relative);
            if (File.Exists(p)) return p;
            p = Path.Combine(Path.GetDirectoryName(p), Path.GetFileName(p).ToLowerInvariant());
            return File.Exists(p) ? p : null;
        }

        // The app's Resource class: nested classes Layout, Id, Drawable, String, Raw with int fields.
        static Dictionary<string, Type> Kinds
        {
            get
            {
                if (kinds != null) return kinds;
                var d = new Dictionary<string, Type>();
                var res = App?.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.DeclaringType == null);
                if (res != null)
                    foreach (var n in res.GetNestedTypes()) d[n.Name.ToLowerInvariant()] = n;
                return kinds = d;
            }
        }

        internal static int IdOf(string name, string type)
        {
            if (name == null || !Kinds.TryGetValue(type.ToLowerInvariant(), out var t)) return 0;
            var f = t.GetField(name, BindingFlags.Public | BindingFlags.Static) ?? t.GetField(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            return f == null ? 0 : Convert.ToInt32(f.GetValue(null));
        }

        internal static (string type, string name) NameOf(int id)
        {
            if (byId == null)
            {
                var d = new Dictionary<int, (string, string)>();
                foreach (var k in Kinds)
                    foreach (var f in k.Value.GetFields(BindingFlags.Public | BindingFlags.Static))
                        if (f.FieldType == typeof(int)) d.TryAdd((int)f.GetValue(null), (k.Key, f.Name));
                byId = d;
            }
            return byId.TryGetValue(id, out var v) ? v : (null, null);
        }

        internal sealed class ManifestInfo
        {
            public string Package = "", VersionName = "";
            public HashSet<string> Permissions = new HashSet<string>();
        }

        static ManifestInfo manifest;
        internal static ManifestInfo Manifest
        {
            get
            {
                if (manifest != null) return manifest;
                var m = new ManifestInfo();
                string p = Find(Path.Combine("Properties", "AndroidManifest.xml"));
                if (p != null)
                {
                    var root = XDocument.Load(p).Root;
                    m.Package = (string)root.Attribute("package") ?? "";
                    m.VersionName = (string)root.Attribute(A + "versionName") ?? "";
                    foreach (var e in root.Elements("uses-permission")) m.Permissions.Add((string)e.Attribute(A + "name"));
                }
                return manifest = m;
            }
        }
    }
}
