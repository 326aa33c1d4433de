// Stand-in for the Branch Xamarin SDK's BranchAndroid: starts the Branch session through the IO binding of Branch's Java side.
using System.Collections.Generic;
using Android.App;
using IO.Branch.Referral;
using Newtonsoft.Json;
using Org.Json;

namespace BranchXamarinSDK
{
    public static class BranchAndroid
    {
        static BranchAndroid() => JavaBranch.Register();

        public static void Init(Activity activity, string branchKey, IBranchSessionInterface callback)
        {
            AndroidNativeBranch.GetAutoInstance(activity).InitSession(new SessionListener(callback), activity);
        }

        /// <summary>The Java listener Branch calls back; hands the session to the app's interface.</summary>
        sealed class SessionListener : Java.Lang.Object, AndroidNativeBranch.IBranchReferralInitListener
        {
            readonly IBranchSessionInterface callback;

            public SessionListener(IBranchSessionInterface callback) { this.callback = callback; }

            public void OnInitFinished(JSONObject referringParams, IO.Branch.Referral.BranchError error)
            {
                if (error != null)
                    callback.SessionRequestError(new BranchError(error.Message, error.ErrorCode));
                else
                    callback.InitSessionComplete(JsonConvert.DeserializeObject<Dictionary<string, object>>(referringParams.ToString()));
            }
        }
    }
}
