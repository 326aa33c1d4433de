// Stand-in for Android.Content.Context and ContextWrapper: the app's view of the device.
using System;
using Android.Content.PM;
using Android.Content.Res;
using AndroidDevice;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string TelephonyService = "phone", InputMethodService = "input_method", NotificationService = "notification";

        /// <summary>The device this context was made on (work the app left running after its device ended reaches that one, not the next).</summary>
        internal readonly Device Dev = Device.Current ?? throw new InvalidOperationException("No device is running.");

        public virtual Resources Resources => Dev.Resources;
        public virtual ContentResolver ContentResolver => Dev.ContentResolver;
        public virtual PackageManager PackageManager => Dev.PackageManager;
        public virtual string PackageName => Dev.PackageManager.PackageName;
        public virtual Context ApplicationContext => Android.App.Application.Context;
        public virtual Java.IO.File FilesDir => Dev.Dir("files");
        public virtual Android.Views.LayoutInflater LayoutInflater => new Android.Views.LayoutInflater(this);

        public string GetString(int resId) => Resources.GetString(resId);
        public virtual void StartActivity(Intent intent) => Dev.StartActivity(null, intent, -1);
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual Java.Lang.Object GetSystemService(string name) => Dev.GetSystemService(name);
    }

    public class ContextWrapper : Context { }
}
