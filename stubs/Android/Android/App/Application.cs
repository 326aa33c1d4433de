// Stand-in for Android.App.Application and the [Activity]/[IntentFilter] attributes.
using System;
using Android.Content;
using Android.Content.PM;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        static Application context;
        public static Android.Content.Context Context => context ??= new Application();
        internal static void Reset() => context = null;

        /// <summary>
        /// This stub's interface has only OnActivityResumed; Android's also declares created,
        /// started, paused, stopped, save-state and destroyed callbacks, which a real implementer
        /// must supply.
        /// </summary>
        public interface IActivityLifecycleCallbacks { void OnActivityResumed(Activity activity); }
        readonly System.Collections.Generic.List<IActivityLifecycleCallbacks> callbacks = new System.Collections.Generic.List<IActivityLifecycleCallbacks>();
        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Add(callback);
        internal void Resumed(Activity activity) { foreach (var c in callbacks.ToArray()) c.OnActivityResumed(activity); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public bool NoHistory { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
    }
}
