// Stand-in for the framework's own resource ids (Android.Resource) and permission names (Android.Manifest).
namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Home = 16908332;
        }
    }

    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
        }
    }
}
