// Stand-in for the JNI half of Xamarin's Java.Lang.Object: the peer's handle and the handle-to-peer lookup.
using System;
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public partial class Object
    {
        IntPtr handle;

        /// <summary>This object's JNI handle; a managed object gets its Java half on first use.</summary>
        public IntPtr Handle => handle != IntPtr.Zero ? handle : handle = JniEnvironment.NewObject(JavaClassOf(GetType()), null, this);

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            this.handle = handle;
            JniEnvironment.SetPeer(handle, this);
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class
            => GetObject<T>(handle, transfer);

        /// <summary>The managed peer of a Java object; for a Java-side object, a new wrapper of its class's mapped type.</summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class
        {
            if (handle == IntPtr.Zero) return null;
            if (JniEnvironment.GetPeer(handle) is Object peer) return (T)(object)peer;
            var type = TypeManager.GetJavaToManagedType(JniEnvironment.GetClassName(handle));
            if (type == null || !typeof(T).IsAssignableFrom(type)) type = typeof(T);
            return (T)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, transfer }, null);
        }

        static string JavaClassOf(Type type)
        {
            for (; type != null; type = type.BaseType)
                if (type.GetCustomAttribute<RegisterAttribute>(false) is { } register)
                    return register.Name;
            return "java/lang/Object";
        }
    }
}
