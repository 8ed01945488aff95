// Stand-in for the Visual J# runtime (vjslib.dll): the com.ms.vjsharp members this project calls.
using System;
using System.Reflection;
using System.Threading;

namespace com.ms.vjsharp.cor
{
    [AttributeUsage(AttributeTargets.All)]
    public class JavaFlagsAttribute : Attribute
    {
        public JavaFlagsAttribute(int flags) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class JavaThrownExceptionsAttribute : Attribute
    {
        public JavaThrownExceptionsAttribute(string exceptions) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class InnerAttribute : Attribute
    {
    }
}

namespace com.ms.vjsharp.lang
{
    public static class ObjectImpl
    {
        public static object clone(object obj)
        {
            if (!(obj is java.lang.Cloneable))
                throw new java.lang.CloneNotSupportedException();
            return typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, null);
        }

        public static void notify(object obj)
        {
            Monitor.Pulse(obj);
        }

        public static Type getClass(object obj)
        {
            return obj.GetType();
        }

        public static string jloToString(object obj)
        {
            return obj.GetType().FullName + "@" + obj.GetHashCode().ToString("x");
        }
    }

    public static class StringImpl
    {
        public static int length(string s)
        {
            return s.Length;
        }

        public static char charAt(string s, int index)
        {
            return s[index];
        }

        public static string substring(string s, int begin, int end)
        {
            // A bad range throws .NET's ArgumentOutOfRangeException here, where Java's substring
            // throws StringIndexOutOfBoundsException.
            return s.Substring(begin, end - begin);
        }
    }
}
