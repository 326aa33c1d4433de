// Stand-in for InteractiveAlert and Plugin.CurrentActivity: both hold the current activity.
using System;
using Android.App;

namespace InteractiveAlert
{
    public static class InteractiveAlerts
    {
        private static Func<Activity> currentActivity;

        public static Activity CurrentActivity => currentActivity?.Invoke();

        public static void Init(Func<Activity> activity) => currentActivity = activity;
    }
}

namespace Plugin.CurrentActivity
{
    public class CrossCurrentActivity
    {
        public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();

        /// <summary>The activity on top of the device's back stack.</summary>
        public Activity Activity => AndroidDevice.Device.Current?.TopActivity;
    }
}
