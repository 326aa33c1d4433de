// Stand-in for Xamarin.Android's Android.Runtime.JNINativeWrapper: wraps a managed method Java calls as a native.
using System;
using System.Linq.Expressions;
using Java.Interop;

namespace Android.Runtime
{
    public static class JNINativeWrapper
    {
        /// <summary>Same signature as dlg; an exception it throws becomes the pending Java exception.</summary>
        public static Delegate CreateDelegate(Delegate dlg)
        {
            var parameters = Array.ConvertAll(dlg.Method.GetParameters(), p => Expression.Parameter(p.ParameterType, p.Name));
            var call = Expression.Invoke(Expression.Constant(dlg), parameters);
            var e = Expression.Parameter(typeof(Exception), "e");
            var caught = Expression.Block(Expression.Call(typeof(JniEnvironment), nameof(JniEnvironment.Throw), null, e), Expression.Default(call.Type));
            return Expression.Lambda(dlg.GetType(), Expression.TryCatch(call, Expression.Catch(e, caught)), parameters).Compile();
        }
    }
}
