// Stand-in for InteractiveAlert and Plugin.CurrentActivity: InteractiveAlert holds the current activity the app hands it; the other is only imported.
using System;
using Android.App;

namespace InteractiveAlert
{
    public static class InteractiveAlerts
    {
        public static Func<Activity> CurrentActivity { get; private set; }

        public static void Init(Func<Activity> activity) => CurrentActivity = activity;
    }
}

namespace Plugin.CurrentActivity
{
    public class CrossCurrentActivity { }
}
