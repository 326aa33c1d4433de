// Stand-in for Android.Preferences (the app imports the namespace; nothing of it is called).
namespace Android.Preferences
{
    public static class PreferenceManager { }
}
