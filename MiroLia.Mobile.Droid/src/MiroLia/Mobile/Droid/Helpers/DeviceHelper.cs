using Android.Content;
using Android.OS;

namespace MiroLia.Mobile.Droid.Helpers
{
    public static class DeviceHelper
    {
        /// <summary>
        /// The name an order records as its device, e.g. "Google Pixel 5".
        /// </summary>
        public static string GetDeviceName(Context context)
        {
            return Build.Manufacturer + " " + Build.Model;
        }
    }
}
