// Stand-in for the framework's own resource ids (Android.Resource) and permission names (Android.Manifest).
namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Home = 16908332;
            public const int Text1 = 16908308;
            public const int Content = 16908290;
        }
    }

    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string Camera = "android.permission.CAMERA";
            public const string Internet = "android.permission.INTERNET";
        }
    }
}
