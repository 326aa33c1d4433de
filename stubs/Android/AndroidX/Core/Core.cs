// Stand-in for AndroidX.Core's ActivityCompat and ContextCompat: permissions are granted.
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
        /// <summary>
        /// This is always false here, so the app never shows a rationale.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => false;

        public interface IOnRequestPermissionsResultCallback
        {
            void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults);
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) => context.Dev.HasPermission(permission) ? Permission.Granted : Permission.Denied;
    }
}
