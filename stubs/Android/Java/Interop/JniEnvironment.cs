// Stand-in for the Java VM behind JNI: Java objects in a handle table, Java-side classes, and calls on them.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace Java.Interop
{
    /// <summary>Java-side code of a Java object, or of a Java class's static methods (self is zero).</summary>
    public interface IJavaImplementation
    {
        JniArgumentValue Invoke(IntPtr self, string encodedMember, JniArgumentValue[] args);
    }

    public static class JniEnvironment
    {
        sealed class Entry
        {
            public string Class;
            public IJavaImplementation Java;
            public WeakReference<global::Java.Lang.Object> Peer;
        }

        /// <summary>
        /// Entries are never removed, so each handle stays valid for the process's life, unlike JNI
        /// references, which become invalid once deleted.
        /// </summary>
        static readonly Dictionary<IntPtr, Entry> objects = new Dictionary<IntPtr, Entry>();
        static readonly Dictionary<string, IJavaImplementation> classes = new Dictionary<string, IJavaImplementation>();
        static long lastHandle;
        [ThreadStatic] static Exception pending;

        public static void RegisterClass(string javaClass, IJavaImplementation statics)
        {
            lock (objects) classes[javaClass] = statics;
        }

        /// <summary>A new Java object: Java-side code (null for a managed object's Java half) and its managed peer, if any.</summary>
        public static IntPtr NewObject(string javaClass, IJavaImplementation java, global::Java.Lang.Object peer = null)
        {
            lock (objects)
            {
                var handle = (IntPtr)(++lastHandle);
                objects[handle] = new Entry { Class = javaClass, Java = java, Peer = peer == null ? null : new WeakReference<global::Java.Lang.Object>(peer) };
                return handle;
            }
        }

        public static string GetClassName(IntPtr handle) => Get(handle).Class;

        internal static global::Java.Lang.Object GetPeer(IntPtr handle)
            => Get(handle).Peer is { } peer && peer.TryGetTarget(out var target) ? target : null;

        internal static void SetPeer(IntPtr handle, global::Java.Lang.Object peer)
            => Get(handle).Peer = new WeakReference<global::Java.Lang.Object>(peer);

        static Entry Get(IntPtr handle)
        {
            lock (objects)
                return objects.TryGetValue(handle, out var entry) ? entry : throw new ArgumentException($"JNI ERROR: invalid handle 0x{handle:x}");
        }

        public static JniArgumentValue CallMethod(IntPtr self, string encodedMember, JniArgumentValue[] args)
        {
            var entry = Get(self);
            return Returned((entry.Java ?? throw new MissingMethodException(entry.Class, encodedMember)).Invoke(self, encodedMember, args));
        }

        public static JniArgumentValue CallStaticMethod(string javaClass, string encodedMember, JniArgumentValue[] args)
        {
            IJavaImplementation java;
            lock (objects) classes.TryGetValue(javaClass, out java);
            return Returned((java ?? throw new TypeLoadException("java.lang.NoClassDefFoundError: " + javaClass)).Invoke(IntPtr.Zero, encodedMember, args));
        }

        /// <summary>A native method's exception: pending on the Java side until the JNI call returns to managed code.</summary>
        public static void Throw(Exception e) => pending = e;

        static JniArgumentValue Returned(JniArgumentValue value)
        {
            var e = pending;
            pending = null;
            if (e != null) ExceptionDispatchInfo.Throw(e);
            return value;
        }

        public static class Strings
        {
            public static JniObjectReference NewString(string value)
                => new JniObjectReference(value == null ? IntPtr.Zero : NewObject("java/lang/String", new JavaString(value)));

            public static string ToString(IntPtr handle) => handle == IntPtr.Zero ? null : ((JavaString)Get(handle).Java).Value;
        }

        sealed class JavaString : IJavaImplementation
        {
            public readonly string Value;

            public JavaString(string value) { Value = value; }

            public JniArgumentValue Invoke(IntPtr self, string encodedMember, JniArgumentValue[] args)
                => encodedMember == "toString.()Ljava/lang/String;" ? new JniArgumentValue(self) : throw new MissingMethodException("java/lang/String", encodedMember);
        }
    }
}
