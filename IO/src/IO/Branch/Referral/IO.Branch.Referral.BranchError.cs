/*
 * Wraps the Java BranchError so .NET code can read its integer code and its message. Each property
 * getter calls the matching Java getter on this object through the shared _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Branch.Referral {

	// Metadata.xml XPath class reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchError']"
	[global::Android.Runtime.Register ("io/branch/referral/BranchError", DoNotGenerateAcw=true)]
	public partial class BranchError : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new JniPeerMembers ("io/branch/referral/BranchError", typeof (BranchError));

		protected BranchError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public virtual unsafe int ErrorCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchError']/method[@name='getErrorCode' and count(parameter)=0]"
			[Register ("getErrorCode", "()I", "")]
			get {
				const string __id = "getErrorCode.()I";
				// A virtual call, so a Java subclass's getErrorCode is the one that runs.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		public virtual unsafe string? Message {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='BranchError']/method[@name='getMessage' and count(parameter)=0]"
			[Register ("getMessage", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getMessage.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies the returned Java string into a .NET string; a null Java result comes
				// back as null.
				return JniEnvironment.Strings.ToString (__rm.Handle);
			}
		}
	}
}
