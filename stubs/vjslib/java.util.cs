// Stand-in for the Visual J# runtime (vjslib.dll): the java.util basics this project calls.
using System.Collections.Generic;

namespace java.util
{
    public class Random
    {
        private readonly System.Random random = new System.Random();

        public virtual int nextInt(int n)
        {
            return random.Next(n);
        }
    }

    public class Vector
    {
        private readonly List<object> items;

        public Vector()
        {
            items = new List<object>();
        }

        public Vector(int initialCapacity)
        {
            items = new List<object>(initialCapacity);
        }

        public virtual bool add(object o)
        {
            items.Add(o);
            return true;
        }

        public virtual int size()
        {
            return items.Count;
        }

        public virtual object elementAt(int index)
        {
            // A bad index throws ArgumentOutOfRangeException here, where Java throws
            // ArrayIndexOutOfBoundsException.
            return items[index];
        }
    }

    public class Date
    {
        private readonly long time;

        public Date() : this(java.lang.System.currentTimeMillis())
        {
        }

        public Date(long time)
        {
            this.time = time;
        }

        public virtual long getTime()
        {
            return time;
        }
    }
}
