// Stand-in for Android.Media (the app imports the namespace; it only names the EXIF orientation tag).
namespace Android.Media
{
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
    }
}
