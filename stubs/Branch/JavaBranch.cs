// Stand-in for Branch's Java side: classes io.branch.referral.Branch and io.branch.referral.BranchError of the Branch Android SDK.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Runtime;
using IO.Branch.Referral;
using Java.Interop;
using Newtonsoft.Json;
using Org.Json;

namespace BranchXamarinSDK
{
    sealed class JavaBranch : IJavaImplementation, Application.IActivityLifecycleCallbacks
    {
        const string Class = "io/branch/referral/Branch";
        static readonly Lazy<IntPtr> instance = new Lazy<IntPtr>(() => JniEnvironment.NewObject(Class, new JavaBranch()));

        internal static void Register() => JniEnvironment.RegisterClass(Class, new JavaBranch());

        /// <summary>
        /// Only getAutoInstance and initSession are answered here; any other Branch method throws
        /// MissingMethodException, whereas the Branch SDK implements them.
        /// </summary>
        public JniArgumentValue Invoke(IntPtr self, string encodedMember, JniArgumentValue[] args) => encodedMember switch
        {
            "getAutoInstance.(Landroid/content/Context;)Lio/branch/referral/Branch;" => new JniArgumentValue(instance.Value),
            "initSession.(Lio/branch/referral/Branch$BranchReferralInitListener;Landroid/app/Activity;)Z" => new JniArgumentValue(InitSession(args[0].Handle, args[1].Handle)),
            _ => throw new MissingMethodException(Class, encodedMember),
        };

        static bool InitSession(IntPtr listener, IntPtr activityHandle) => InitSession(
            Java.Lang.Object.GetObject<AndroidNativeBranch.IBranchReferralInitListener>(listener, JniHandleOwnership.DoNotTransfer),
            Java.Lang.Object.GetObject<Activity>(activityHandle, JniHandleOwnership.DoNotTransfer));

        static (AndroidNativeBranch.IBranchReferralInitListener Callback, Activity Activity, Android.Content.Intent Intent) session;
        static Application watched;

        /// <summary>As Branch watches the app's activities: the session's activity resumed with a new intent (OnNewIntent) opens the session again.</summary>
        public void OnActivityResumed(Activity activity)
        {
            if (activity == session.Activity && activity.Intent != session.Intent) InitSession(session.Callback, activity);
        }

        /// <summary>Reads the deep link in the activity's intent data and calls the listener back with its parameters.</summary>
        static bool InitSession(AndroidNativeBranch.IBranchReferralInitListener callback, Activity activity)
        {
            if (activity == null)
            {
                var error = JniEnvironment.NewObject("io/branch/referral/BranchError", new JavaBranchError("Trouble initializing Branch. No activity to read the session from.", -104));
                callback?.OnInitFinished(null, Java.Lang.Object.GetObject<IO.Branch.Referral.BranchError>(error, JniHandleOwnership.TransferLocalRef));
                return false;
            }
            session = (callback, activity, activity.Intent);
            if (Application.Context is Application app && app != watched) (watched = app).RegisterActivityLifecycleCallbacks(new JavaBranch());
            // The parameters come only from the link's own query string, with no network request,
            // whereas the Branch SDK resolves the link through Branch's servers and returns the
            // data stored for it.
            var link = activity.Intent?.Data;
            var data = new Dictionary<string, object>();
            if (link != null)
                foreach (var name in link.QueryParameterNames)
                    data[name] = link.GetQueryParameter(name);
            data["+clicked_branch_link"] = link != null;
            callback?.OnInitFinished(new JSONObject(JsonConvert.SerializeObject(data)), null);
            return true;
        }

        sealed class JavaBranchError : IJavaImplementation
        {
            readonly string message;
            readonly int code;

            public JavaBranchError(string message, int code) { this.message = message; this.code = code; }

            public JniArgumentValue Invoke(IntPtr self, string encodedMember, JniArgumentValue[] args) => encodedMember switch
            {
                "getMessage.()Ljava/lang/String;" => new JniArgumentValue(JniEnvironment.Strings.NewString(message).Handle),
                "getErrorCode.()I" => new JniArgumentValue(code),
                _ => throw new MissingMethodException("io/branch/referral/BranchError", encodedMember),
            };
        }
    }
}
