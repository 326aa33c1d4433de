// Stand-in for Android.App.Activity: one screen, driven by the device's back stack.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public class ContextThemeWrapper : ContextWrapper { }

    public abstract class ActionBar : Java.Lang.Object
    {
        public class LayoutParams : ViewGroup.MarginLayoutParams { public LayoutParams(int width, int height) : base(width, height) { } }
    }

    public class Activity : ContextThemeWrapper
    {
        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal View Content;

        public Intent Intent { get; set; }
        public bool IsFinishing { get; internal set; }
        public string Title { get; set; }
        public virtual Window Window { get; } = new Window();
        public IWindowManager WindowManager => Window.WindowManager;
        public Android.Content.Res.Resources.Theme Theme { get; } = new Android.Content.Res.Resources.Theme();
        public View CurrentFocus => Dev.CurrentFocus;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        internal void Call(string step, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            switch (step)
            {
                case "create": OnCreate((Bundle)arg1); break;
                // Resumed callbacks fire here after OnResume whether or not an override calls the
                // base; in Android an override must call base.OnResume, and it is that base call
                // which notifies the callbacks, with an exception thrown if it is skipped.
                case "resume": OnResume(); ((Application)Application.Context).Resumed(this); break;
                case "newintent": OnNewIntent((Intent)arg1); break;
                case "result": OnActivityResult((int)arg1, (Result)arg2, (Intent)arg3); break;
            }
        }

        public virtual void SetContentView(int layoutResId) => SetContentView(LayoutInflater.Inflate(layoutResId, null));
        public virtual void SetContentView(View view) { Content = view; }
        public T FindViewById<T>(int id) where T : View => Dev.FindView<T>(Content, id, this);
        public View FindViewById(int id) => FindViewById<View>(id);

        public override void StartActivity(Intent intent) => Dev.StartActivity(this, intent, -1);
        public void StartActivityForResult(Intent intent, int requestCode) => Dev.StartActivity(this, intent, requestCode);
        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void Finish() => Dev.Finish(this);
        public void RunOnUiThread(Action action) => Dev.Ui.Post(action);
        public void RequestPermissions(string[] permissions, int requestCode) => Dev.GrantPermissions(this, permissions, requestCode);
    }
}
