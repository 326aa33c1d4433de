// Stand-in for Java.Interop's JniArgumentValue: one JNI call argument (a boolean, an int or an object handle).
using System;
using System.Runtime.InteropServices;

namespace Java.Interop
{
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] bool z;
        [FieldOffset(0)] int i;
        [FieldOffset(0)] IntPtr l;

        public JniArgumentValue(bool value) { this = default; z = value; }
        public JniArgumentValue(int value) { this = default; i = value; }
        public JniArgumentValue(IntPtr value) { this = default; l = value; }

        public bool Boolean => z;
        public int Int32 => i;
        public IntPtr Handle => l;
    }
}
