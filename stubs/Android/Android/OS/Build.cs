// Stand-in for Android.OS.Build (a fixed phone) and Android.OS.Environment (named by a using alias only).
namespace Android.OS
{
    public static class Build
    {
        public const string Model = "Pixel 4a", Manufacturer = "Google";
        public static class VERSION
        {
            public const BuildVersionCodes SdkInt = BuildVersionCodes.R;
        }
    }

    public static class Environment { }
}
