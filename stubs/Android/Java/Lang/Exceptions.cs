// Stand-in for the Java.Lang exception types the app and the stand-ins throw.
namespace Java.Lang
{
    public class Throwable : System.Exception
    {
        /// <summary>
        /// Only a message constructor exists; Xamarin's also take a cause.
        /// </summary>
        public Throwable(string message) : base(message) { }
    }
    public class Exception : Throwable { public Exception(string message) : base(message) { } }
    public class RuntimeException : Exception { public RuntimeException(string message) : base(message) { } }
    public class IllegalStateException : RuntimeException { public IllegalStateException(string message) : base(message) { } }
    public class IllegalArgumentException : RuntimeException { public IllegalArgumentException(string message) : base(message) { } }
}
