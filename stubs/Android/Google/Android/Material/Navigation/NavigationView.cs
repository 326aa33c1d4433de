// Stand-in for Google.Android.Material.Navigation.NavigationView: the drawer's menu and header.
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Google.Android.Material.Navigation
{
    [global::Android.Runtime.Register("com/google/android/material/navigation/NavigationView")]
    public class NavigationView : global::Android.Widget.FrameLayout
    {
        public NavigationView(Context context) : base(context) { }
        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Only app:menu is read; the Material view also reads app:headerLayout and its styling
            // attributes.
            var menu = attrs.GetAttributeValue("http://schemas.android.com/apk/res-auto", "menu");
            if (menu != null) Menu = context.Dev.InflateMenu(menu);
        }

        public IMenu Menu { get; private set; } = new global::Android.Views.Menu();
        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public View InflateHeaderView(int res)
        {
            var v = LayoutInflater.From(Context).Inflate(res, this, false);
            AddView(v, 0);
            return v;
        }

        internal bool Select(IMenuItem item)
        {
            var e = new NavigationItemSelectedEventArgs(true, item);
            NavigationItemSelected?.Invoke(this, e);
            return e.Handled;
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem menuItem) { Handled = handled; MenuItem = menuItem; }
            public bool Handled { get; set; }
            public IMenuItem MenuItem { get; }
        }
    }
}
