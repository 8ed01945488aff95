// Stand-in for the Visual J# runtime (vjslib.dll): the java.lang members this project calls.
using System.Globalization;
using System.Text;

namespace java.lang
{
    public interface Cloneable
    {
    }

    public class Exception : global::System.Exception
    {
        private readonly string message;

        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
            this.message = message;
        }

        public virtual string getMessage()
        {
            return message;
        }

        public virtual void printStackTrace()
        {
            global::System.Console.Error.WriteLine(ToString());
        }

        public new virtual object MemberwiseClone()
        {
            return base.MemberwiseClone();
        }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }

    public class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException() { }
        public UnsupportedOperationException(string message) : base(message) { }
    }

    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException() { }
        public IndexOutOfBoundsException(string message) : base(message) { }
    }

    public class CloneNotSupportedException : Exception
    {
        public CloneNotSupportedException() { }
        public CloneNotSupportedException(string message) : base(message) { }
    }

    public sealed class Integer
    {
        public static int parseInt(string s)
        {
            // Bad or out-of-range text throws .NET's FormatException or OverflowException here,
            // where Java's parseInt throws NumberFormatException.
            return int.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
        }

        public static string toString(int i, int radix)
        {
            if (radix < 2 || radix > 36)
                radix = 10;
            if (i == 0)
                return "0";
            StringBuilder digits = new StringBuilder();
            long n = global::System.Math.Abs((long)i);
            for (; n > 0; n /= radix)
                digits.Insert(0, "0123456789abcdefghijklmnopqrstuvwxyz"[(int)(n % radix)]);
            return (i < 0 ? "-" : "") + digits;
        }
    }

    public sealed class Long
    {
        private readonly long value;

        public Long(long value)
        {
            this.value = value;
        }

        public long longValue()
        {
            return value;
        }
    }

    public sealed class StringBuffer
    {
        private readonly StringBuilder buffer = new StringBuilder();

        public StringBuffer append(string s)
        {
            buffer.Append(s ?? "null");
            return this;
        }

        public StringBuffer append(int i)
        {
            buffer.Append(i.ToString(CultureInfo.InvariantCulture));
            return this;
        }

        public StringBuffer append(char c)
        {
            buffer.Append(c);
            return this;
        }

        public override string ToString()
        {
            return buffer.ToString();
        }
    }

    public static class System
    {
        public static long currentTimeMillis()
        {
            return global::System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public static void arraycopy(object src, int srcPos, object dest, int destPos, int length)
        {
            // Bad arguments throw .NET's Array.Copy exceptions here, not Java's
            // IndexOutOfBoundsException or ArrayStoreException.
            global::System.Array.Copy((global::System.Array)src, srcPos, (global::System.Array)dest, destPos, length);
        }

        public static string getProperty(string key, string def)
        {
            // Every key but line.separator gives def in this stub, unlike Java, which also knows
            // keys such as java.version.
            return key == "line.separator" ? global::System.Environment.NewLine : def;
        }
    }

    public class Thread
    {
        private readonly global::System.Threading.Thread thread;

        public Thread()
        {
            thread = new global::System.Threading.Thread(run);
        }

        public virtual void run()
        {
        }

        public void start()
        {
            thread.Start();
        }

        public void setDaemon(bool on)
        {
            thread.IsBackground = on;
        }
    }
}
