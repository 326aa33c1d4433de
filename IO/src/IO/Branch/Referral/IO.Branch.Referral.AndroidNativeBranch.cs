/*
 * Exposes the Java Branch class's initSession overloads to C# and carries calls across JNI in both
 * directions. A C# call to any InitSession overload packs its arguments into a stack array of JNI
 * values, with Java null for each null reference, and invokes the Java method named by its
 * name-and-signature id on this object's Java peer, returning Java's boolean unchanged. Each
 * overload is paired with a static connector and a static n_ method, both named through its
 * Register attribute. When Java calls initSession on an object whose C# type overrides it, the
 * connector's cached delegate runs the n_ method, which wraps the raw handles and dispatches to
 * the virtual C# InitSession. The overloads differ only in listener kind and in which of
 * isReferrable, Uri and Activity they carry, and for each one the id string, Register signature,
 * delegate Func shape and argument order must agree.
 */
using System;
using Android.App;
using Android.Runtime;
using Java.Interop;

namespace IO.Branch.Referral {
	// Metadata.xml XPath class reference: path="/api/package[@name='io.branch.referral']/class[@name='Branch']"
	public partial class AndroidNativeBranch {
#pragma warning disable 0169
		/// <summary>
		/// Connector named by the third Register argument of the (listener, Activity) overload. It
		/// builds the native-callable delegate on first request and caches it in the static field,
		/// so later requests return the same instance. The field also keeps that delegate reachable
		/// for as long as Java may call through it.
		/// </summary>
		static Delegate GetInitSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_app_Activity_Handler ()
		{
			// The Func shape (JNI env, this handle, listener handle, Activity handle, bool result)
			// must match n_InitSession's parameter list exactly. The two leading IntPtrs come
			// before the Java parameters.
			if (cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_app_Activity_ == null)
				cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_InitSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_app_Activity_);
			return cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_app_Activity_;
		}

		/// <summary>
		/// Java reaches this through the cached delegate. It turns each raw handle into a managed
		/// wrapper, calls the virtual InitSession so a C# override runs, and hands the bool back as
		/// the Z return of the signature.
		/// </summary>
		static bool n_InitSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback, IntPtr native_activity)
		{
			// DoNotTransfer, because the incoming references belong to the JNI call frame and the
			// wrapper must not take ownership of them. jnienv is used only for this first lookup.
			var __this = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// If Java passed null, the handle is zero and no object comes back. The trailing !
			// only silences the nullable warning and performs no check, so InitSession may still
			// receive null.
			var callback = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch.IBranchReferralInitListener> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			// The Activity is resolved the same way as the listener: the ! performs no check, and
			// a zero handle yields no wrapper.
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer)!;
			// Virtual dispatch: if the runtime type does not override this overload, the base
			// InitSession below makes the call into Java.
			bool __result = __this.InitSession (callback, activity);
			return __result;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='Branch']/method[@name='initSession' and count(parameter)=2 and parameter[1][@type='io.branch.referral.Branch.BranchReferralInitListener'] and parameter[2][@type='android.app.Activity']]"
		[Register ("initSession", "(Lio/branch/referral/Branch$BranchReferralInitListener;Landroid/app/Activity;)Z", "GetInitSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_app_Activity_Handler")]
		public virtual unsafe bool InitSession (IO.Branch.Referral.AndroidNativeBranch.IBranchReferralInitListener? callback, global::Android.App.Activity? activity)
		{
			// The id is the Java method name, a dot, and the JNI signature. L…; marks an object
			// type, $ a nested class, and the final Z the boolean return. It must match the
			// Register signature character for character, or the method lookup fails when the call
			// is made.
			const string __id = "initSession.(Lio/branch/referral/Branch$BranchReferralInitListener;Landroid/app/Activity;)Z";
			try {
				// One slot per Java parameter, two here. The buffer lives on the stack for this
				// call only, so no per-call heap allocation is made.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Null becomes IntPtr.Zero, which Java receives as null. The cast to
				// Java.Lang.Object is what exposes Handle, so a listener implementation that does
				// not derive from Java.Lang.Object throws InvalidCastException here.
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				__args [1] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				// Resolves the Java method through _members using __id, and calls it on this
				// object's Java peer with the packed arguments. The boolean is returned as Java
				// produced it.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps the managed wrappers reachable until the Java call has returned. Without
				// this they could be collected, and their Java references released, while only raw
				// handles in __args still point at them.
				GC.KeepAlive (callback);
				// The Activity needs the same protection, because its handle was copied into
				// __args[1].
				GC.KeepAlive (activity);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the (listener, Uri) overload. It has the same Func shape as the Activity
		/// connector, so only the name in Register decides which n_ method Java reaches.
		/// </summary>
		static Delegate GetInitSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_net_Uri_Handler ()
		{
			// The cache is filled once. After that the null check fails and the existing delegate
			// is returned.
			if (cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_net_Uri_ == null)
				cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_InitSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_net_Uri_);
			return cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_net_Uri_;
		}

		/// <summary>
		/// Mirror of the Activity entry point, except the second Java argument is wrapped as an
		/// Android.Net.Uri.
		/// </summary>
		static bool n_InitSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback, IntPtr native_data)
		{
			var __this = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var callback = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch.IBranchReferralInitListener> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			// A null Uri from Java arrives as a zero handle and is passed on without substitution.
			var data = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_data, JniHandleOwnership.DoNotTransfer)!;
			// In C#, InitSession(callback, null) is ambiguous between this overload and the
			// Activity one. Callers must cast null to Uri or Activity to choose.
			bool __result = __this.InitSession (callback, data);
			return __result;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='Branch']/method[@name='initSession' and count(parameter)=2 and parameter[1][@type='io.branch.referral.Branch.BranchReferralInitListener'] and parameter[2][@type='android.net.Uri']]"
		[Register ("initSession", "(Lio/branch/referral/Branch$BranchReferralInitListener;Landroid/net/Uri;)Z", "GetInitSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_net_Uri_Handler")]
		public virtual unsafe bool InitSession (IO.Branch.Referral.AndroidNativeBranch.IBranchReferralInitListener? callback, global::Android.Net.Uri? data)
		{
			// For example,
			// "(Lio/branch/referral/Branch$BranchReferralInitListener;Landroid/net/Uri;)Z" reads
			// as a nested listener object, then a Uri, returning boolean.
			const string __id = "initSession.(Lio/branch/referral/Branch$BranchReferralInitListener;Landroid/net/Uri;)Z";
			try {
				// The array is sized 2 here, matching the two object parameters in the signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Java reads the second slot as the Uri reference. Zero means null.
				__args [1] = new JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				// Only the id string separates this call from the Activity variant, since both
				// pack two handles.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// The Uri handle in __args[1] stays valid only while this wrapper is alive, hence
				// the KeepAlive.
				GC.KeepAlive (callback);
				GC.KeepAlive (data);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the (listener, Uri, Activity) overload, with one more IntPtr in the
		/// delegate than the two-argument variants.
		/// </summary>
		static Delegate GetInitSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_net_Uri_Landroid_app_Activity_Handler ()
		{
			// Func<IntPtr ×5, bool> counts as JNI env, this, listener, Uri, Activity. That gives
			// five inputs for three Java parameters.
			if (cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_net_Uri_Landroid_app_Activity_ == null)
				cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_net_Uri_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_InitSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_net_Uri_Landroid_app_Activity_);
			return cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_net_Uri_Landroid_app_Activity_;
		}

		/// <summary>
		/// Wraps three incoming handles in signature order before dispatching. Swapping native_data
		/// and native_activity would pass the wrong object to each parameter.
		/// </summary>
		static bool n_InitSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_net_Uri_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback, IntPtr native_data, IntPtr native_activity)
		{
			var __this = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var callback = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch.IBranchReferralInitListener> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			var data = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_data, JniHandleOwnership.DoNotTransfer)!;
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer)!;
			// Each of callback, data and activity may be null, because the ! operators check
			// nothing.
			bool __result = __this.InitSession (callback, data, activity);
			return __result;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='Branch']/method[@name='initSession' and count(parameter)=3 and parameter[1][@type='io.branch.referral.Branch.BranchReferralInitListener'] and parameter[2][@type='android.net.Uri'] and parameter[3][@type='android.app.Activity']]"
		[Register ("initSession", "(Lio/branch/referral/Branch$BranchReferralInitListener;Landroid/net/Uri;Landroid/app/Activity;)Z", "GetInitSession_Lio_branch_referral_Branch_BranchReferralInitListener_Landroid_net_Uri_Landroid_app_Activity_Handler")]
		public virtual unsafe bool InitSession (IO.Branch.Referral.AndroidNativeBranch.IBranchReferralInitListener? callback, global::Android.Net.Uri? data, global::Android.App.Activity? activity)
		{
			// The signature lists Uri before Activity, and __args must follow that same order.
			const string __id = "initSession.(Lio/branch/referral/Branch$BranchReferralInitListener;Landroid/net/Uri;Landroid/app/Activity;)Z";
			try {
				// Three slots, one for each Java parameter in the signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				__args [1] = new JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				// Java reads the last slot as the Activity, so its index must stay 2.
				__args [2] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// All three wrappers are kept alive, because each contributed a handle to __args.
				GC.KeepAlive (callback);
				GC.KeepAlive (data);
				GC.KeepAlive (activity);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for (listener, boolean). Its name ends in _ZHandler because the signature has
		/// a Z after the listener.
		/// </summary>
		static Delegate GetInitSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZHandler ()
		{
			// The Func has a bool in the fourth position. Java booleans travel as values, so no
			// handle wrapping is needed for them.
			if (cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_Z == null)
				cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, bool>) n_InitSession_Lio_branch_referral_Branch_BranchReferralInitListener_Z);
			return cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_Z;
		}

		/// <summary>
		/// isReferrable arrives already converted to a C# bool, so only the object handles need
		/// GetObject.
		/// </summary>
		static bool n_InitSession_Lio_branch_referral_Branch_BranchReferralInitListener_Z (IntPtr jnienv, IntPtr native__this, IntPtr native__callback, bool isReferrable)
		{
			var __this = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var callback = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch.IBranchReferralInitListener> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			// The flag is passed through unchanged to whichever InitSession override applies.
			bool __result = __this.InitSession (callback, isReferrable);
			return __result;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='Branch']/method[@name='initSession' and count(parameter)=2 and parameter[1][@type='io.branch.referral.Branch.BranchReferralInitListener'] and parameter[2][@type='boolean']]"
		[Register ("initSession", "(Lio/branch/referral/Branch$BranchReferralInitListener;Z)Z", "GetInitSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZHandler")]
		public virtual unsafe bool InitSession (IO.Branch.Referral.AndroidNativeBranch.IBranchReferralInitListener? callback, bool isReferrable)
		{
			// "(L…;Z)Z": the first Z is the boolean isReferrable parameter and the trailing Z is
			// the boolean return.
			const string __id = "initSession.(Lio/branch/referral/Branch$BranchReferralInitListener;Z)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// A bool is stored by value in the JNI argument, so it has no handle and nothing
				// to keep alive.
				__args [1] = new JniArgumentValue (isReferrable);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Only the callback needs KeepAlive here, because isReferrable is a plain value.
				GC.KeepAlive (callback);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for (listener, boolean, Activity). Its delegate mixes IntPtr, bool and IntPtr
		/// in the Java parameter order.
		/// </summary>
		static Delegate GetInitSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_app_Activity_Handler ()
		{
			// The Func is IntPtr, IntPtr, IntPtr, bool, IntPtr → bool. Moving the bool's position
			// would break the match with n_InitSession.
			if (cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_app_Activity_ == null)
				cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, IntPtr, bool>) n_InitSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_app_Activity_);
			return cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_app_Activity_;
		}

		/// <summary>
		/// Parameter order follows the signature: listener handle, then the flag, then the Activity
		/// handle.
		/// </summary>
		static bool n_InitSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback, bool isReferrable, IntPtr native_activity)
		{
			var __this = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var callback = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch.IBranchReferralInitListener> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer)!;
			// The overload is chosen by the C# types of the arguments: bool followed by Activity
			// selects this one.
			bool __result = __this.InitSession (callback, isReferrable, activity);
			return __result;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='Branch']/method[@name='initSession' and count(parameter)=3 and parameter[1][@type='io.branch.referral.Branch.BranchReferralInitListener'] and parameter[2][@type='boolean'] and parameter[3][@type='android.app.Activity']]"
		[Register ("initSession", "(Lio/branch/referral/Branch$BranchReferralInitListener;ZLandroid/app/Activity;)Z", "GetInitSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_app_Activity_Handler")]
		public virtual unsafe bool InitSession (IO.Branch.Referral.AndroidNativeBranch.IBranchReferralInitListener? callback, bool isReferrable, global::Android.App.Activity? activity)
		{
			// Z sits between the two object types, matching the C# parameter order callback,
			// isReferrable, activity.
			const string __id = "initSession.(Lio/branch/referral/Branch$BranchReferralInitListener;ZLandroid/app/Activity;)Z";
			try {
				// Three slots, of which only slots 0 and 2 hold handles.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// The flag goes to index 1, matching its place in the signature.
				__args [1] = new JniArgumentValue (isReferrable);
				__args [2] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// callback and activity are kept alive; isReferrable needs nothing.
				GC.KeepAlive (callback);
				GC.KeepAlive (activity);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for (listener, boolean, Uri). It shares its Func shape with the Activity
		/// variant, and only its name tells them apart.
		/// </summary>
		static Delegate GetInitSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_net_Uri_Handler ()
		{
			// Created on first use, then reused from the static field.
			if (cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_net_Uri_ == null)
				cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, IntPtr, bool>) n_InitSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_net_Uri_);
			return cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_net_Uri_;
		}

		/// <summary>
		/// Same unwrapping pattern as the other entry points, with the third Java argument resolved
		/// as a Uri.
		/// </summary>
		static bool n_InitSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback, bool isReferrable, IntPtr native_data)
		{
			var __this = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var callback = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch.IBranchReferralInitListener> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			var data = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_data, JniHandleOwnership.DoNotTransfer)!;
			// A C# call of InitSession(callback, true, null) is ambiguous between this overload
			// and the Activity one, so null needs a cast.
			bool __result = __this.InitSession (callback, isReferrable, data);
			return __result;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='Branch']/method[@name='initSession' and count(parameter)=3 and parameter[1][@type='io.branch.referral.Branch.BranchReferralInitListener'] and parameter[2][@type='boolean'] and parameter[3][@type='android.net.Uri']]"
		[Register ("initSession", "(Lio/branch/referral/Branch$BranchReferralInitListener;ZLandroid/net/Uri;)Z", "GetInitSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_net_Uri_Handler")]
		public virtual unsafe bool InitSession (IO.Branch.Referral.AndroidNativeBranch.IBranchReferralInitListener? callback, bool isReferrable, global::Android.Net.Uri? data)
		{
			// "ZLandroid/net/Uri;" in the id means a boolean followed by a Uri reference.
			const string __id = "initSession.(Lio/branch/referral/Branch$BranchReferralInitListener;ZLandroid/net/Uri;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// The boolean goes in slot 1, between the two handle slots.
				__args [1] = new JniArgumentValue (isReferrable);
				__args [2] = new JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps the listener and the Uri alive for the duration of the Java call.
				GC.KeepAlive (callback);
				GC.KeepAlive (data);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the widest listener overload: listener, boolean, Uri and Activity.
		/// </summary>
		static Delegate GetInitSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_net_Uri_Landroid_app_Activity_Handler ()
		{
			// The delegate has six inputs (JNI env, this, listener, flag, Uri, Activity) for four
			// Java parameters.
			if (cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_net_Uri_Landroid_app_Activity_ == null)
				cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_net_Uri_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, IntPtr, IntPtr, bool>) n_InitSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_net_Uri_Landroid_app_Activity_);
			return cb_initSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_net_Uri_Landroid_app_Activity_;
		}

		/// <summary>
		/// Four Java arguments are unwrapped here, three of them as objects and one as a value.
		/// </summary>
		static bool n_InitSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_net_Uri_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback, bool isReferrable, IntPtr native_data, IntPtr native_activity)
		{
			var __this = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var callback = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch.IBranchReferralInitListener> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			var data = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_data, JniHandleOwnership.DoNotTransfer)!;
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer)!;
			// Any of the three object arguments may be null when they reach the virtual call.
			bool __result = __this.InitSession (callback, isReferrable, data, activity);
			return __result;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='Branch']/method[@name='initSession' and count(parameter)=4 and parameter[1][@type='io.branch.referral.Branch.BranchReferralInitListener'] and parameter[2][@type='boolean'] and parameter[3][@type='android.net.Uri'] and parameter[4][@type='android.app.Activity']]"
		[Register ("initSession", "(Lio/branch/referral/Branch$BranchReferralInitListener;ZLandroid/net/Uri;Landroid/app/Activity;)Z", "GetInitSession_Lio_branch_referral_Branch_BranchReferralInitListener_ZLandroid_net_Uri_Landroid_app_Activity_Handler")]
		public virtual unsafe bool InitSession (IO.Branch.Referral.AndroidNativeBranch.IBranchReferralInitListener? callback, bool isReferrable, global::Android.Net.Uri? data, global::Android.App.Activity? activity)
		{
			// Four parameters in the order ZLandroid/net/Uri;Landroid/app/Activity; after the
			// listener, with a boolean return.
			const string __id = "initSession.(Lio/branch/referral/Branch$BranchReferralInitListener;ZLandroid/net/Uri;Landroid/app/Activity;)Z";
			try {
				// Four slots, one per Java parameter.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Slot 1 holds the flag. Slots 2 and 3 hold the Uri and Activity handles.
				__args [1] = new JniArgumentValue (isReferrable);
				__args [2] = new JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				__args [3] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Three KeepAlive calls, one for each object whose handle is in __args.
				GC.KeepAlive (callback);
				GC.KeepAlive (data);
				GC.KeepAlive (activity);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the single-argument overload that takes the universal listener type
		/// instead of the referral listener.
		/// </summary>
		static Delegate GetInitSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Handler ()
		{
			// The Func takes only JNI env, this and the listener handle, returning bool.
			if (cb_initSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_ == null)
				cb_initSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_InitSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_);
			return cb_initSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_;
		}

		/// <summary>
		/// The entry point for the one-parameter Java overload. The listener is its only argument.
		/// </summary>
		static bool n_InitSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The handle is resolved as IBranchUniversalReferralInitListener. A Java object that
			// does not map to that interface cannot satisfy this call.
			var callback = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch.IBranchUniversalReferralInitListener> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			// Dispatches to the one-argument InitSession, which only the universal listener
			// overloads offer.
			bool __result = __this.InitSession (callback);
			return __result;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='Branch']/method[@name='initSession' and count(parameter)=1 and parameter[1][@type='io.branch.referral.Branch.BranchUniversalReferralInitListener']]"
		[Register ("initSession", "(Lio/branch/referral/Branch$BranchUniversalReferralInitListener;)Z", "GetInitSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Handler")]
		public virtual unsafe bool InitSession (IO.Branch.Referral.AndroidNativeBranch.IBranchUniversalReferralInitListener? callback)
		{
			// This is the only one-argument overload, so InitSession(null) binds here without a
			// cast.
			const string __id = "initSession.(Lio/branch/referral/Branch$BranchUniversalReferralInitListener;)Z";
			try {
				// A single slot, for the single Java parameter.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The same cast rule applies: the universal listener object must derive from
				// Java.Lang.Object, or this line throws.
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps the listener wrapper alive until the call returns.
				GC.KeepAlive (callback);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for (universal listener, Activity). Its name differs from the
		/// referral-listener version only in the listener type.
		/// </summary>
		static Delegate GetInitSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_app_Activity_Handler ()
		{
			// The Func shape matches the referral (listener, Activity) connector. The Register
			// name keeps the two apart.
			if (cb_initSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_app_Activity_ == null)
				cb_initSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_InitSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_app_Activity_);
			return cb_initSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_app_Activity_;
		}

		/// <summary>
		/// Unwraps the universal listener and the Activity, then dispatches.
		/// </summary>
		static bool n_InitSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback, IntPtr native_activity)
		{
			var __this = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var callback = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch.IBranchUniversalReferralInitListener> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer)!;
			// C# chooses this overload over the referral one by the static type of callback.
			bool __result = __this.InitSession (callback, activity);
			return __result;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='Branch']/method[@name='initSession' and count(parameter)=2 and parameter[1][@type='io.branch.referral.Branch.BranchUniversalReferralInitListener'] and parameter[2][@type='android.app.Activity']]"
		[Register ("initSession", "(Lio/branch/referral/Branch$BranchUniversalReferralInitListener;Landroid/app/Activity;)Z", "GetInitSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_app_Activity_Handler")]
		public virtual unsafe bool InitSession (IO.Branch.Referral.AndroidNativeBranch.IBranchUniversalReferralInitListener? callback, global::Android.App.Activity? activity)
		{
			// The nested type Branch$BranchUniversalReferralInitListener in the id is what
			// separates this Java overload from the referral variant.
			const string __id = "initSession.(Lio/branch/referral/Branch$BranchUniversalReferralInitListener;Landroid/app/Activity;)Z";
			try {
				// Two slots for the two object parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Slot 1 is the Activity handle, or zero for null.
				__args [1] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Both handles in __args need their wrappers kept alive.
				GC.KeepAlive (callback);
				GC.KeepAlive (activity);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for (universal listener, Uri).
		/// </summary>
		static Delegate GetInitSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_net_Uri_Handler ()
		{
			// The delegate is cached the same way as in the other connectors.
			if (cb_initSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_net_Uri_ == null)
				cb_initSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_InitSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_net_Uri_);
			return cb_initSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_net_Uri_;
		}

		/// <summary>
		/// Same pattern, with the second argument resolved as an Android.Net.Uri.
		/// </summary>
		static bool n_InitSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback, IntPtr native_data)
		{
			var __this = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var callback = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch.IBranchUniversalReferralInitListener> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			var data = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_data, JniHandleOwnership.DoNotTransfer)!;
			// Passing a null Uri to this overload from C# needs a cast, since the Activity
			// overload also accepts the universal listener.
			bool __result = __this.InitSession (callback, data);
			return __result;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='Branch']/method[@name='initSession' and count(parameter)=2 and parameter[1][@type='io.branch.referral.Branch.BranchUniversalReferralInitListener'] and parameter[2][@type='android.net.Uri']]"
		[Register ("initSession", "(Lio/branch/referral/Branch$BranchUniversalReferralInitListener;Landroid/net/Uri;)Z", "GetInitSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_net_Uri_Handler")]
		public virtual unsafe bool InitSession (IO.Branch.Referral.AndroidNativeBranch.IBranchUniversalReferralInitListener? callback, global::Android.Net.Uri? data)
		{
			// The id pairs the universal listener with a Uri and returns boolean.
			const string __id = "initSession.(Lio/branch/referral/Branch$BranchUniversalReferralInitListener;Landroid/net/Uri;)Z";
			try {
				// Two slots, listener first and then the Uri.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Slot 1 holds the Uri handle, or zero for null.
				__args [1] = new JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Both wrappers are kept alive until Java returns.
				GC.KeepAlive (callback);
				GC.KeepAlive (data);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the widest universal-listener overload: listener, Uri and Activity.
		/// </summary>
		static Delegate GetInitSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_net_Uri_Landroid_app_Activity_Handler ()
		{
			// Five IntPtr inputs and a bool result, the same shape as the referral (listener, Uri,
			// Activity) connector.
			if (cb_initSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_net_Uri_Landroid_app_Activity_ == null)
				cb_initSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_net_Uri_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_InitSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_net_Uri_Landroid_app_Activity_);
			return cb_initSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_net_Uri_Landroid_app_Activity_;
		}

		/// <summary>
		/// Unwraps three object handles in signature order.
		/// </summary>
		static bool n_InitSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_net_Uri_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback, IntPtr native_data, IntPtr native_activity)
		{
			var __this = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var callback = global::Java.Lang.Object.GetObject<IO.Branch.Referral.AndroidNativeBranch.IBranchUniversalReferralInitListener> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			var data = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_data, JniHandleOwnership.DoNotTransfer)!;
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer)!;
			// The result returned to Java is whatever the dispatched InitSession returns.
			bool __result = __this.InitSession (callback, data, activity);
			return __result;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.branch.referral']/class[@name='Branch']/method[@name='initSession' and count(parameter)=3 and parameter[1][@type='io.branch.referral.Branch.BranchUniversalReferralInitListener'] and parameter[2][@type='android.net.Uri'] and parameter[3][@type='android.app.Activity']]"
		[Register ("initSession", "(Lio/branch/referral/Branch$BranchUniversalReferralInitListener;Landroid/net/Uri;Landroid/app/Activity;)Z", "GetInitSession_Lio_branch_referral_Branch_BranchUniversalReferralInitListener_Landroid_net_Uri_Landroid_app_Activity_Handler")]
		public virtual unsafe bool InitSession (IO.Branch.Referral.AndroidNativeBranch.IBranchUniversalReferralInitListener? callback, global::Android.Net.Uri? data, global::Android.App.Activity? activity)
		{
			// Uri comes before Activity in this id, and the argument slots must follow that order.
			const string __id = "initSession.(Lio/branch/referral/Branch$BranchUniversalReferralInitListener;Landroid/net/Uri;Landroid/app/Activity;)Z";
			try {
				// Three slots for the three object parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				__args [1] = new JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				// The Activity goes last, at index 2.
				__args [2] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps all three wrappers alive, because each supplied a handle in __args.
				GC.KeepAlive (callback);
				GC.KeepAlive (data);
				GC.KeepAlive (activity);
			}
		}
	}
}
