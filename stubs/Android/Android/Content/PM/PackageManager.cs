// Stand-in for Android.Content.PM: the package manager (from the app's manifest), permissions, activity attribute enums.
using System.Xml.Linq;

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    public enum ScreenOrientation { Portrait = 1 }
    [System.Flags] public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }

    public class PackageInfo : Java.Lang.Object
    {
        public int VersionCode;
    }

    public class PackageManager : Java.Lang.Object
    {
        readonly XElement manifest;
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";

        internal PackageManager(string manifestPath) { manifest = System.IO.File.Exists(manifestPath) ? XElement.Load(manifestPath) : null; }

        internal string PackageName => (string)manifest?.Attribute("package") ?? "com.example.app";

        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            if (packageName != PackageName) throw new NameNotFoundException(packageName);
            // The flags are ignored and only VersionCode is filled, 0 when the manifest lacks it,
            // while Android fills the fields the flags ask for.
            int.TryParse((string)manifest?.Attribute(A + "versionCode"), out var code);
            return new PackageInfo { VersionCode = code };
        }

        public class NameNotFoundException : Java.Lang.Exception { public NameNotFoundException(string name) : base(name) { } }
    }
}
