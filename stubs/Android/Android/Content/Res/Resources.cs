// Stand-in for Android.Content.Res.Resources: the app's strings, drawables and display, read by the device.
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        readonly AndroidDevice.AppResources res;
        internal Resources(AndroidDevice.AppResources res) { this.res = res; }

        public DisplayMetrics DisplayMetrics => new DisplayMetrics();
        public string GetString(int id) => res.GetString(id);
        public Drawable GetDrawable(int id) => res.GetDrawable(id);
        /// <summary>
        /// The theme is ignored here, while Android applies it to themed drawables.
        /// </summary>
        public Drawable GetDrawable(int id, Theme theme) => res.GetDrawable(id);

        public class NotFoundException : Java.Lang.RuntimeException { public NotFoundException(string message) : base(message) { } }
        public class Theme : Java.Lang.Object { }
    }

}
