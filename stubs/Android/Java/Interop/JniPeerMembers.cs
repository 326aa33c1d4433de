// Stand-in for Java.Interop's JniPeerMembers: the JNI calls a bound Java type makes on its instances and its class.
using System;

namespace Java.Interop
{
    public sealed class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            InstanceMethods = new JniInstanceMethods();
            StaticMethods = new JniStaticMethods(jniPeerTypeName);
        }

        public string JniPeerTypeName { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }

        public sealed class JniInstanceMethods
        {
            /// <summary>
            /// Only boolean, int and object results are offered; the real InstanceMethods has an
            /// InvokeVirtual method for each JNI return type, void included.
            /// </summary>
            public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, global::Java.Lang.Object self, JniArgumentValue* parameters)
                => Call(encodedMember, self, parameters).Boolean;

            public unsafe int InvokeVirtualInt32Method(string encodedMember, global::Java.Lang.Object self, JniArgumentValue* parameters)
                => Call(encodedMember, self, parameters).Int32;

            public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, global::Java.Lang.Object self, JniArgumentValue* parameters)
                => new JniObjectReference(Call(encodedMember, self, parameters).Handle);

            static unsafe JniArgumentValue Call(string encodedMember, global::Java.Lang.Object self, JniArgumentValue* parameters)
                => JniEnvironment.CallMethod(self.Handle, encodedMember, Arguments(encodedMember, parameters));
        }

        public sealed class JniStaticMethods
        {
            readonly string javaClass;

            internal JniStaticMethods(string javaClass) { this.javaClass = javaClass; }

            public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
                => new JniObjectReference(JniEnvironment.CallStaticMethod(javaClass, encodedMember, Arguments(encodedMember, parameters)).Handle);
        }

        // "name.(params)ret": one argument slot per JNI type in the parentheses.
        static unsafe JniArgumentValue[] Arguments(string encodedMember, JniArgumentValue* parameters)
        {
            int count = 0, i = encodedMember.IndexOf('(') + 1;
            while (encodedMember[i] != ')')
            {
                while (encodedMember[i] == '[') i++;
                i = encodedMember[i] == 'L' ? encodedMember.IndexOf(';', i) + 1 : i + 1;
                count++;
            }
            return new ReadOnlySpan<JniArgumentValue>(parameters, count).ToArray();
        }
    }
}
