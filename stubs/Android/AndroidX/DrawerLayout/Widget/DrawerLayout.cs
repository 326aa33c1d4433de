// Stand-in for AndroidX.DrawerLayout.Widget.DrawerLayout: content plus a drawer that opens and closes.
using Android.Content;
using Android.Util;

namespace AndroidX.DrawerLayout.Widget
{
    [Android.Runtime.Register("androidx/drawerlayout/widget/DrawerLayout")]
    public class DrawerLayout : Android.Views.ViewGroup
    {
        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool IsOpen { get; private set; }
        /// <summary>
        /// The gravity is ignored, so one flag stands for every drawer.
        /// </summary>
        public void OpenDrawer(int gravity) => IsOpen = true;
        public void CloseDrawers() => IsOpen = false;
    }
}

namespace AndroidX.Core.View
{
    public static class GravityCompat { public const int Start = 8388611; }
}
