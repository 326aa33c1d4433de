// Stand-in for InteractiveAlert and Plugin.CurrentActivity (the app hands InteractiveAlert its activity and only imports the other).
using System;
using Android.App;

namespace InteractiveAlert
{
    public static class InteractiveAlerts
    {
        public static void Init(Func<Activity> activity) { }
    }
}

namespace Plugin.CurrentActivity
{
    public class CrossCurrentActivity { }
}
