// Stand-in for AndroidX.AppCompat.App.AppCompatActivity and its support action bar.

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity
    {
        public ActionBar SupportActionBar { get; private set; }
        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) { SupportActionBar = toolbar == null ? null : new ActionBar(); }
        public virtual bool OnSupportNavigateUp() { OnBackPressed(); return true; }
    }

    public class ActionBar : Java.Lang.Object
    {
        internal ActionBar() { }
        public bool HomeAsUp { get; private set; }
        public void SetDisplayHomeAsUpEnabled(bool value) => HomeAsUp = value;
        public void SetHomeButtonEnabled(bool value) { }
        /// <summary>
        /// Setting the indicator also turns HomeAsUp on here, while in AppCompat it only changes
        /// the icon.
        /// </summary>
        public void SetHomeAsUpIndicator(Android.Graphics.Drawables.Drawable d) { HomeAsUp = true; }
    }
}

namespace AndroidX.AppCompat.Widget
{
    [Android.Runtime.Register("androidx/appcompat/widget/Toolbar")]
    public class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Android.Content.Context context) : base(context) { }
        public Toolbar(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public Android.Graphics.Drawables.Drawable NavigationIcon { get; set; }
        public void SetNavigationIcon(int resId) => NavigationIcon = Context.Resources.GetDrawable(resId);
    }
}
