// Stand-in for the Android host (plain): Java.Lang base types as the project's code uses them.
namespace Java.Lang
{
    public class Object : global::System.IDisposable
    {
        public void Dispose() { Dispose(true); }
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
    public class RuntimeException : global::System.Exception
    {
        public RuntimeException(string message) : base(message) { }
    }
}
