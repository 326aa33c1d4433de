// Stand-in for Android.Views.Animations: animations loaded from the app's anim resources.
using Android.Content;

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object { }

    public static class AnimationUtils
    {
        public static Animation LoadAnimation(Context context, int id) => context.Dev.LoadAnimation(id);
    }
}
