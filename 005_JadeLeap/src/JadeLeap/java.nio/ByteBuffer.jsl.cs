/*
 * Adds to the cursor rules a backing sbyte array, a stored offset and a byte-order flag.
 * Subclasses supply the storage access: single and indexed bytes, slices, duplicates and
 * compaction, and char, short, int, long, float and double in relative and absolute form. This
 * class adds only order selection, a bulk put built on the single-byte put, and a byte-to-sbyte
 * conversion.
 */
namespace java.nio
{
    public abstract class ByteBuffer : Buffer
    {
        protected internal sbyte[] m_Array;

        protected internal int m_Offset;

        /// <summary>
        /// True until order() is given an order other than BIG_ENDIAN.
        /// </summary>
        protected internal bool m_BigEndian = true;

        public ByteBuffer(int mark, int pos, int lim, int cap, sbyte[] hb, int offset) : base(mark, pos, lim, cap)
        {
            m_Array = hb;
            m_Offset = offset;
        }

        /// <summary>
        /// The test compares references, so LITTLE_ENDIAN, or any other instance, sets the flag to
        /// false.
        /// </summary>
        public ByteBuffer order(ByteOrder bo)
        {
            m_BigEndian = bo == ByteOrder.BIG_ENDIAN;
            return this;
        }

        /// <summary>
        /// The whole length is checked up front, so an array that does not fit throws before any
        /// byte is written. With 3 bytes remaining, a 4-byte array leaves the position where it
        /// was.
        /// </summary>
        public ByteBuffer put(sbyte[] src)
        {
            if (src.Length > remaining())
                throw new BufferOverflowException();
            for (int i = 0; i < src.Length; i++)
                put(src[i]);
            return this;
        }

        /// <summary>
        /// The cast keeps the bits, so values above 127 wrap to negative: 200 becomes -56.
        /// </summary>
        protected static sbyte[] convertUbyteToByte(byte[] src)
        {
            sbyte[] dst = new sbyte[src.Length];
            for (int i = 0; i < src.Length; i++)
                dst[i] = (sbyte)src[i];
            return dst;
        }

        /// <summary>
        /// Each typed value has four forms: relative get, absolute get, relative put and absolute
        /// put.
        /// </summary>
        public abstract ByteBuffer slice();
        public abstract ByteBuffer duplicate();
        public abstract int ix(int i);
        public abstract sbyte get();
        public abstract sbyte get(int i);
        public abstract ByteBuffer get(sbyte[] dst, int offset, int length);
        public abstract bool isReadOnly();
        public abstract ByteBuffer put(sbyte b);
        public abstract ByteBuffer put(int i, sbyte b);
        public abstract ByteBuffer put(ByteBuffer src);
        public abstract ByteBuffer compact();
        public abstract sbyte _get(int i);
        public abstract void _put(int i, sbyte b);
        public abstract char getChar();
        public abstract char getChar(int i);
        public abstract ByteBuffer putChar(char value);
        public abstract ByteBuffer putChar(int i, char value);
        public abstract short getShort();
        public abstract short getShort(int i);
        public abstract ByteBuffer putShort(short value);
        public abstract ByteBuffer putShort(int i, short value);
        public abstract int getInt();
        public abstract int getInt(int i);
        public abstract ByteBuffer putInt(int value);
        public abstract ByteBuffer putInt(int i, int value);
        public abstract long getLong();
        public abstract long getLong(int i);
        public abstract ByteBuffer putLong(long value);
        public abstract ByteBuffer putLong(int i, long value);
        public abstract float getFloat();
        public abstract float getFloat(int i);
        public abstract ByteBuffer putFloat(float value);
        public abstract ByteBuffer putFloat(int i, float value);
        public abstract double getDouble();
        public abstract double getDouble(int i);
        public abstract ByteBuffer putDouble(double value);
        public abstract ByteBuffer putDouble(int i, double value);
    }
}
