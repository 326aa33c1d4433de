// Stand-in for Java.Interop's JniObjectReference: an object handle a JNI call returns.
using System;

namespace Java.Interop
{
    public readonly struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }

        public IntPtr Handle { get; }
    }
}
