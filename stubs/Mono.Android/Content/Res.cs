// Stand-in for Android's Android.Content.Res (Resources, AssetManager) and Android.Content.PM, for running the app here.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Graphics.Drawables;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        /// <summary>
        /// The defPackage argument is ignored in this stub, unlike Android, which uses it to
        /// qualify a name that has no package.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) => AppFiles.IdOf(name, defType);

        // The file of a drawable/raw/layout resource id (Resources/<type>/<name>.<ext>), or null.
        internal string FindFile(int id, string type)
        {
            var (t, name) = AppFiles.NameOf(id);
            if (t != type) return null;
            string dir = Path.Combine(AppFiles.Dir, "Resources", type);
            if (!Directory.Exists(dir)) return null;
            var files = Directory.GetFiles(dir);
            return files.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name)
                ?? files.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name.ToLowerInvariant());
        }

        internal string NameOf(int id) => AppFiles.NameOf(id).name;

        public Drawable GetDrawable(int id)
        {
            string file = FindFile(id, "drawable") ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            Drawable d;
            // Any XML drawable is read here as a frame list, unlike Android, which inflates many
            // kinds of XML drawable (shape, selector and others).
            if (file.EndsWith(".xml"))
            {
                var anim = new AnimationDrawable();
                foreach (var item in XDocument.Load(file).Root.Elements("item"))
                    anim.AddFrame(GetDrawable(GetIdentifier(((string)item.Attribute(AppFiles.A + "drawable")).Split('/').Last(), "drawable", null)),
                        (int?)item.Attribute(AppFiles.A + "duration") ?? 0);
                d = anim;
            }
            else d = new BitmapDrawable(Android.Graphics.BitmapFactory.DecodeFile(file));
            d.Name = NameOf(id);
            return d;
        }

        /// <summary>
        /// Only the default values/strings.xml is read in this stub, unlike Android, which picks
        /// the qualified values folder that matches the locale.
        /// </summary>
        public string GetText(int id)
        {
            var (t, name) = AppFiles.NameOf(id);
            string file = AppFiles.Find(Path.Combine("Resources", "values", "strings.xml"));
            var e = t == "string" && file != null ? XDocument.Load(file).Root.Elements("string").FirstOrDefault(s => (string)s.Attribute("name") == name) : null;
            return e?.Value ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
        }
    }

    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName) => File.OpenRead(AppFiles.Find(Path.Combine("Assets", fileName)) ?? throw new FileNotFoundException(fileName));
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Landscape = 0 }
    public enum LaunchMode { Multiple = 0, SingleTask = 2 }
    public enum Permission { Granted = 0, Denied = -1 }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            var m = AppFiles.Manifest;
            if (packageName != m.Package) throw new NameNotFoundException(packageName);
            return new PackageInfo { VersionName = m.VersionName };
        }

        public Permission CheckPermission(string permName, string packageName) =>
            AppFiles.Manifest.Permissions.Contains(permName) ? Permission.Granted : Permission.Denied;

        public class NameNotFoundException : Exception { public NameNotFoundException(string name) : base(name) { } }
    }
}
