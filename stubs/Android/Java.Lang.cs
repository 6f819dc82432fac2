// Stand-in for the Android host (plain): Java.Lang base types and exceptions as the project's code uses them, and the
// Android.Runtime bridge members (casts between Java types, the generated-enum mark).
namespace Java.Lang
{
    public class Object : global::System.IDisposable
    {
        public void Dispose() { Dispose(true); }
        /// <summary>
        /// Nothing is released here, unlike Xamarin.Android, whose Dispose frees the Java peer.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }

        public static implicit operator Object(string s) { return s == null ? null : new String(s); }
        public static explicit operator string(Object o) { return (o as String)?.Value ?? o?.ToString(); }
    }

    public sealed class String : Object
    {
        public string Value { get; }
        public String(string value) { Value = value; }
        public override string ToString() { return Value; }
    }
}

namespace Java.Lang
{
    public class Throwable : global::System.Exception
    {
        public Throwable() { }
        public Throwable(string message, Throwable cause = null) : base(message, cause) { }

        public Throwable Cause { get { return InnerException as Throwable; } }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message, Throwable cause = null) : base(message, cause) { }
    }
}

namespace Java.Lang.Reflect
{
    public class InvocationTargetException : Java.Lang.Exception
    {
        public InvocationTargetException(Java.Lang.Throwable target) : base(null, target) { }
    }
}

namespace Android.Runtime
{
    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this Java.Lang.Object instance) where TResult : class
        {
            // A plain .NET cast that throws on a type mismatch, unlike Xamarin.Android, which
            // checks the Java type.
            return instance == null ? null : (TResult)(object)instance;
        }
    }

    [global::System.AttributeUsage(global::System.AttributeTargets.Parameter | global::System.AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : global::System.Attribute
    {
    }
}

namespace Java.Lang
{
    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message) { }
    }
}
