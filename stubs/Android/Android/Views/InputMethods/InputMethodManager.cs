// Stand-in for Android.Views.InputMethods.InputMethodManager: the soft keyboard (the console types instead).
namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => true;
    }
}
