// Stand-in for Android.App.Job (the app imports the namespace; nothing of it is called).
namespace Android.App.Job
{
    public abstract class JobScheduler : Java.Lang.Object { }
}
