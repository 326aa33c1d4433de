/*
 * Binds the Java Branch SDK class to .NET. GetAutoInstance calls the static Java getAutoInstance
 * with a Context and wraps the returned Java object in an AndroidNativeBranch. The two nested
 * interfaces mirror the SDK's init-listener callbacks. Each call is looked up through the shared
 * _members table by a "name.signature" id string; arguments go in as JNI values and results come
 * back as managed objects.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Branch.Referral {

	// Metadata.xml XPath class reference: path="/api/package[@name='io.branch.referral']/class[@name='Branch']"
	[global::Android.Runtime.Register ("io/branch/referral/Branch", DoNotGenerateAcw=true)]
	public partial class AndroidNativeBranch : global::Java.Lang.Object {
		/// <summary>
		/// Ties the Java class name io/branch/referral/Branch to this type, and every method lookup
		/// in the class goes through this one shared table.
		/// </summary>
		static readonly JniPeerMembers _members = new JniPeerMembers ("io/branch/referral/Branch", typeof (AndroidNativeBranch));

		/// <summary>
		/// Lets the runtime wrap an existing Java object handle; transfer says whether this wrapper
		/// takes over the JNI reference.
		/// </summary>
		protected AndroidNativeBranch (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

#pragma warning disable 0169
		static Delegate? cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_app_Activity_;
		static Delegate? cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_net_Uri_;
		static Delegate? cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_net_Uri_Landroid_app_Activity_;
		static Delegate? cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_Z;
		static Delegate? cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_app_Activity_;
		static Delegate? cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_net_Uri_;
		static Delegate? cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_net_Uri_Landroid_app_Activity_;
		static Delegate? cb_initSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_;
		static Delegate? cb_initSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_app_Activity_;
		static Delegate? cb_initSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_net_Uri_;
		static Delegate? cb_initSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_net_Uri_Landroid_app_Activity_;
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='Branch']/method[@name='getAutoInstance' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getAutoInstance", "(Landroid/content/Context;)Lio/branch/referral/Branch;", "")]
		public static unsafe global::IO.Branch.Referral.AndroidNativeBranch? GetAutoInstance (global::Android.Content.Context? context)
		{
			// The id joins the Java method name with its JNI signature: one Context parameter,
			// returning a Branch.
			const string __id = "getAutoInstance.(Landroid/content/Context;)Lio/branch/referral/Branch;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef hands the returned local reference to the wrapper; when Java
				// returns null the zero handle gives null here.
				return global::Java.Lang.Object.GetObject<global::IO.Branch.Referral.AndroidNativeBranch> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the managed context reachable until the Java call has returned, so its
				// handle stays valid for the whole call.
				GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='io.branch.referral']/interface[@name='Branch.BranchReferralInitListener']"
		[Register ("io/branch/referral/Branch$BranchReferralInitListener", DoNotGenerateAcw=true)]
		public partial interface IBranchReferralInitListener {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/interface[@name='Branch.BranchReferralInitListener']/method[@name='onInitFinished' and count(parameter)=2 and parameter[1][@type='org.json.JSONObject'] and parameter[2][@type='io.branch.referral.BranchError']]"
			[Register ("onInitFinished", "(Lorg/json/JSONObject;Lio/branch/referral/BranchError;)V", "")]
			void OnInitFinished (global::Org.Json.JSONObject? referringParams, global::IO.Branch.Referral.BranchError? error);
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='io.branch.referral']/interface[@name='Branch.BranchUniversalReferralInitListener']"
		[Register ("io/branch/referral/Branch$BranchUniversalReferralInitListener", DoNotGenerateAcw=true)]
		public partial interface IBranchUniversalReferralInitListener {
		}
	}
}
