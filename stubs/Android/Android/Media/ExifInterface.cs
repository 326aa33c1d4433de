// Stand-in for Android.Media (the app imports the namespace; nothing of it is called).
namespace Android.Media
{
    public class ExifInterface : Java.Lang.Object { }
}
