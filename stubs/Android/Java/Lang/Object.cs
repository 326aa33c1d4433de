// Stand-in for Xamarin's Java.Lang.Object: the base of every Java-ish type (the JNI half is in Object.Jni.cs).
using System;

namespace Java.Lang
{
    public partial class Object : IDisposable
    {
        object value;

        public Object() { }

        /// <summary>
        /// Values are boxed into a plain Object, where Xamarin converts them to Java.Lang.Integer
        /// or Java.Lang.String.
        /// </summary>
        internal static Object Box(object v) => new Object { value = v };

        public static implicit operator Object(int v) => Box(v);
        public static implicit operator Object(string v) => v == null ? null : Box(v);
        public static explicit operator int(Object o) => Convert.ToInt32(o.value);
        public static explicit operator string(Object o) => o?.ToString();

        public override string ToString() => value != null ? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) : GetType().FullName + "@" + GetHashCode().ToString("x");
        public override bool Equals(object obj) => value != null && obj is Object o ? Equals(value, o.value) : base.Equals(obj);
        public override int GetHashCode() => value?.GetHashCode() ?? base.GetHashCode();

        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }
    }
}
