/*
 * Implements a byte buffer over a managed sbyte array, where buffer index i lives at m_Array[i +
 * m_Offset] and every element access goes through ix to apply that shift. Relative operations get
 * their index from position-tracking helpers inherited from ByteBuffer and move position. Absolute
 * ones take an explicit index and leave position alone. Char, short, int, long, float and double
 * values are converted with BitConverter, which works in host byte order, so their bytes are
 * reversed whenever m_BigEndian disagrees with the host. slice and duplicate build further buffers
 * over the same array, so a write through one is seen by the others.
 */
using System;

namespace java.nio
{
    [com.ms.vjsharp.cor.JavaFlags(32)]
    public class HeapByteBuffer : ByteBuffer
    {
        /// <summary>
        /// Wraps the whole array with array offset 0: off becomes the position, off + len the
        /// limit, capacity is the array length, and -1 is passed as mark. Example: a 16-byte array
        /// with off 4 and len 8 gives position 4, limit 12 and capacity 16.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public HeapByteBuffer(sbyte[] buf, int off, int len) : base(-1, off, off + len, buf.Length, buf, 0)
        {
        }

        /// <summary>
        /// Takes every piece of state directly; slice and duplicate use it to make buffers that
        /// share buf but keep their own mark, position, limit, capacity and array offset.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public HeapByteBuffer(sbyte[] buf, int mark, int pos, int lim, int cap, int off) : base(mark, pos, lim, cap, buf, off)
        {
        }

        /// <summary>
        /// Makes a buffer covering only the bytes from position to limit. Its index 0 maps to the
        /// current position, so its array offset is position() + m_Offset, and both its limit and
        /// capacity equal remaining(). Example: offset 0, position 3, limit 10 gives a slice with
        /// capacity 7 whose index 0 is m_Array[3], starting with mark -1 and position 0.
        /// </summary>
        public override ByteBuffer slice()
        {
            return new HeapByteBuffer(m_Array, -1, 0, remaining(), remaining(), position() + m_Offset);
        }

        /// <summary>
        /// Copies mark, position, limit, capacity and offset into a new buffer over the same array,
        /// so later position changes are independent but the bytes are shared.
        /// </summary>
        public override ByteBuffer duplicate()
        {
            return new HeapByteBuffer(m_Array, markValue(), position(), limit(), capacity(), m_Offset);
        }

        /// <summary>
        /// Maps a buffer index to an array index, and every read and write in this class goes
        /// through it. Example: with m_Offset 3, buffer index 2 is m_Array[5].
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override int ix(int i)
        {
            return i + m_Offset;
        }

        public override sbyte get()
        {
            // nextGetIndex supplies the buffer index for this relative read, and ix then shifts it
            // into the array.
            return m_Array[ix(nextGetIndex())];
        }

        public override sbyte get(int i)
        {
            // checkIndex is applied to the buffer index i, before ix adds the offset.
            return m_Array[ix(checkIndex(i))];
        }

        public override ByteBuffer get(sbyte[] dst, int offset, int length)
        {
            // Checks offset and length against dst's length before the buffer is touched.
            Buffer.checkBounds(offset, length, dst.Length);
            // The underflow check runs before the copy, so a request larger than remaining()
            // throws with dst and position unchanged. Example: position 4, limit 10 and length 8
            // fail because only 6 bytes remain.
            if (length > remaining())
                throw new BufferUnderflowException();
            java.lang.System.arraycopy(m_Array, ix(position()), dst, offset, length);
            // Position moves forward by exactly the number of bytes copied, so a following
            // relative read starts after them.
            position(position() + length);
            return this;
        }

        /// <summary>
        /// Heap buffers report false for both isDirect and isReadOnly, and every put below writes
        /// straight into m_Array.
        /// </summary>
        public virtual bool isDirect()
        {
            return false;
        }

        public override bool isReadOnly()
        {
            return false;
        }

        public override ByteBuffer put(sbyte x)
        {
            // nextPutIndex gives the buffer index for this relative write, and the byte is stored
            // at that index shifted by the offset.
            m_Array[ix(nextPutIndex())] = x;
            return this;
        }

        public override ByteBuffer put(int i, sbyte x)
        {
            // This is an absolute write at i, validated by checkIndex, and this method itself
            // never moves position.
            m_Array[ix(checkIndex(i))] = x;
            return this;
        }

        public virtual ByteBuffer put(sbyte[] src, int offset, int length)
        {
            // Mirrors the bulk get: src bounds are checked first, then the overflow check runs
            // before any byte is copied, so a failing call leaves the buffer unchanged.
            Buffer.checkBounds(offset, length, src.Length);
            if (length > remaining())
                throw new BufferOverflowException();
            java.lang.System.arraycopy(src, offset, m_Array, ix(position()), length); 
            position(position() + length);
            return this;
        }

        public override ByteBuffer put(ByteBuffer src)
        {
            if (src is HeapByteBuffer)
            {
                // Putting a buffer into itself is rejected with IllegalArgumentException before
                // any size check.
                if (src == this)
                {
                    throw new java.lang.IllegalArgumentException();
                }
                // All of the source's remaining bytes are transferred or none are. If they exceed
                // this buffer's remaining space, BufferOverflowException is thrown before copying.
                int n = src.remaining();
                if (n > remaining())
                {
                    throw new BufferOverflowException();
                }
                // Each side is addressed through its own ix, so both array offsets apply, even
                // when the two buffers share one array.
                java.lang.System.arraycopy(src.m_Array, src.ix(src.position()), m_Array, ix(position()), n);
                // Both positions advance by n. Example: a source with 5 remaining and a target at
                // position 2 leave the source with 0 remaining and the target at position 7.
                src.position(src.position() + n);
                position(position() + n);
            }
            return this;
        }

        public override ByteBuffer compact()
        {
            // Moves the unread bytes to index 0 of this buffer's window (ix(0) is m_Offset), sets
            // position just past them and opens the limit to capacity. remaining() is evaluated
            // before position changes, so both uses see the same count. Example: position 6, limit
            // 10 and capacity 16 copy buffer bytes 6..9 to 0..3, then set position 4 and limit 16.
            java.lang.System.arraycopy(m_Array, ix(position()), m_Array, ix(0), remaining());
            position(remaining());
            limit(capacity());
            return this;
        }

        /// <summary>
        /// This raw read at i plus the offset makes no checkIndex call. The absolute multi-byte
        /// getters use it for each byte i, i+1 and so on.
        /// </summary>
        public override sbyte _get(int i)
        {
            return m_Array[ix(i)];
        }

        /// <summary>
        /// Raw write counterpart used by the absolute multi-byte puts, with no buffer-level index
        /// check.
        /// </summary>
        public override void _put(int i, sbyte b)
        {
            m_Array[ix(i)] = b;
        }

        public override char getChar()
        {
            // Two bytes are read relatively through the bulk get, which advances position by 2 and
            // throws BufferUnderflowException when fewer than 2 remain. ubytearray is then filled
            // either reversed or copied as is.
            var bytearray = new sbyte[2];
            var ubytearray = new byte[2];

            get(bytearray, 0, 2);

            // Reversal is needed when the buffer order differs from the host order BitConverter
            // uses: x is a big-endian buffer on a little-endian host, and y is the opposite case.
            // Example: a big-endian buffer holding 0x00 0x41 on a little-endian host becomes 0x41
            // 0x00, which ToChar reads as 'A'.
            bool x = m_BigEndian && BitConverter.IsLittleEndian;
            bool y = !m_BigEndian && !BitConverter.IsLittleEndian;
            if (x || y) ubytearray = toInvertedUBytesArray(bytearray);
            else for (int k = 0; k < bytearray.Length; k++) ubytearray[k] = (byte)bytearray[k];

            return BitConverter.ToChar(ubytearray, 0);
        }

        public override char getChar(int i)
        {
            var bytearray = new sbyte[2];
            var ubytearray = new byte[2];

            // In the absolute form, bytes i and i+1 come from _get, so position is not moved.
            bytearray[0] = _get(i + 0);
            bytearray[1] = _get(i + 1);

            bool x = m_BigEndian && BitConverter.IsLittleEndian;
            bool y = !m_BigEndian && !BitConverter.IsLittleEndian;
            if (x || y) ubytearray = toInvertedUBytesArray(bytearray);
            else for (int k = 0; k < bytearray.Length; k++) ubytearray[k] = (byte)bytearray[k];

            return BitConverter.ToChar(ubytearray, 0);
        }

        public override ByteBuffer putChar(char x)
        {
            // a and b are the cases where host and buffer order agree, so BitConverter's bytes are
            // written unchanged; otherwise they are reversed first.
            var a = (!BitConverter.IsLittleEndian && m_BigEndian);
            var b = (BitConverter.IsLittleEndian && !m_BigEndian);
            if (a || b) put(toByteArray(x));
            else put(toInvertedByteArray(x));
            return this;
        }

        public override ByteBuffer putChar(int i, char x)
        {
            var a = (!BitConverter.IsLittleEndian && m_BigEndian);
            var b = (BitConverter.IsLittleEndian && !m_BigEndian);
            if (a || b)
            {
                var bytearray = toByteArray(x);
                // This is an absolute write: the two bytes go to i and i+1 through _put without
                // moving position.
                for (int j = 0; j < 2; j++) _put(i + j, bytearray[j]);
            }
            else
            {
                var bytearray = toInvertedByteArray(x);
                for (int j = 0; j < 2; j++) _put(i + j, bytearray[j]);
            }
            return this;
        }

        public override short getShort()
        {
            // Same scheme as getChar, but the two bytes are read as a signed 16-bit value by
            // ToInt16.
            var bytearray = new sbyte[2];
            var ubytearray = new byte[2];

            get(bytearray, 0, 2);

            bool x = m_BigEndian && BitConverter.IsLittleEndian;
            bool y = !m_BigEndian && !BitConverter.IsLittleEndian;
            if (x || y) ubytearray = toInvertedUBytesArray(bytearray);
            else for (int k = 0; k < bytearray.Length; k++) ubytearray[k] = (byte)bytearray[k];

            return BitConverter.ToInt16(ubytearray, 0);
        }

        public override short getShort(int i)
        {
            var bytearray = new sbyte[2];
            var ubytearray = new byte[2];

            // Byte i is the first in buffer order, and the swap below decides whether it ends up
            // as the low or the high byte.
            bytearray[0] = _get(i + 0);
            bytearray[1] = _get(i + 1);

            bool x = m_BigEndian && BitConverter.IsLittleEndian;
            bool y = !m_BigEndian && !BitConverter.IsLittleEndian;
            if (x || y) ubytearray = toInvertedUBytesArray(bytearray);
            else for (int k = 0; k < bytearray.Length; k++) ubytearray[k] = (byte)bytearray[k];

            return BitConverter.ToInt16(ubytearray, 0);
        }

        public override ByteBuffer putShort(short x)
        {
            var a = (!BitConverter.IsLittleEndian && m_BigEndian);
            var b = (BitConverter.IsLittleEndian && !m_BigEndian);
            if (a || b) put(toByteArray(x));
            else put(toInvertedByteArray(x));
            return this;
        }

        public override ByteBuffer putShort(int i, short x)
        {
            var a = (!BitConverter.IsLittleEndian && m_BigEndian);
            var b = (BitConverter.IsLittleEndian && !m_BigEndian);
            if (a || b)
            {
                var bytearray = toByteArray(x);
                for (int j = 0; j < 2; j++) _put(i + j, bytearray[j]);
            }
            else
            {
                var bytearray = toInvertedByteArray(x);
                for (int j = 0; j < 2; j++) _put(i + j, bytearray[j]);
            }
            return this;
        }

        public override int getInt()
        {
            // Reads four bytes relatively. Example: big-endian bytes 00 00 01 02 on a
            // little-endian host are reversed to 02 01 00 00, giving 258.
            var bytearray = new sbyte[4];
            var ubytearray = new byte[4];

            get(bytearray, 0, 4);

            bool x = m_BigEndian && BitConverter.IsLittleEndian;
            bool y = !m_BigEndian && !BitConverter.IsLittleEndian;
            if (x || y) ubytearray = toInvertedUBytesArray(bytearray);
            else for (int k = 0; k < bytearray.Length; k++) ubytearray[k] = (byte)bytearray[k];

            return BitConverter.ToInt32(ubytearray, 0);
        }

        public override int getInt(int i)
        {
            var bytearray = new sbyte[4];
            var ubytearray = new byte[4];

            bytearray[0] = _get(i + 0);
            bytearray[1] = _get(i + 1);
            bytearray[2] = _get(i + 2);
            bytearray[3] = _get(i + 3);

            bool x = m_BigEndian && BitConverter.IsLittleEndian;
            bool y = !m_BigEndian && !BitConverter.IsLittleEndian;
            if (x || y) ubytearray = toInvertedUBytesArray(bytearray);
            else for (int k = 0; k < bytearray.Length; k++) ubytearray[k] = (byte)bytearray[k];

            return BitConverter.ToInt32(ubytearray, 0);
        }

        public override ByteBuffer putInt(int x)
        {
            // Example: putInt(1) on a big-endian buffer with a little-endian host takes neither a
            // nor b, so GetBytes' 01 00 00 00 is reversed to 00 00 00 01 before writing.
            var a = (!BitConverter.IsLittleEndian && m_BigEndian);
            var b = (BitConverter.IsLittleEndian && !m_BigEndian);
            if (a || b) put(toByteArray(x));
            else put(toInvertedByteArray(x));
            return this;
        }

        public override ByteBuffer putInt(int i, int x)
        {
            var a = (!BitConverter.IsLittleEndian && m_BigEndian);
            var b = (BitConverter.IsLittleEndian && !m_BigEndian);
            if (a || b)
            {
                var bytearray = toByteArray(x);
                for (int j = 0; j < 4; j++) _put(i + j, bytearray[j]);
            }
            else
            {
                var bytearray = toInvertedByteArray(x);
                for (int j = 0; j < 4; j++) _put(i + j, bytearray[j]);
            }
            return this;
        }

        public override long getLong()
        {
            // This is an eight-byte relative read; one reversal of all 8 bytes handles the order
            // change, not a per-word swap.
            var bytearray = new sbyte[8];
            var ubytearray = new byte[8];

            get(bytearray, 0, 8);

            bool x = m_BigEndian && BitConverter.IsLittleEndian;
            bool y = !m_BigEndian && !BitConverter.IsLittleEndian;
            if (x || y) ubytearray = toInvertedUBytesArray(bytearray);
            else for (int k = 0; k < bytearray.Length; k++) ubytearray[k] = (byte)bytearray[k];

            return BitConverter.ToInt64(ubytearray, 0);
        }

        public override long getLong(int i)
        {
            var bytearray = new sbyte[8];
            var ubytearray = new byte[8];

            // Absolute read of bytes i through i+7, with position left unchanged.
            bytearray[0] = _get(i + 0);
            bytearray[1] = _get(i + 1);
            bytearray[2] = _get(i + 2);
            bytearray[3] = _get(i + 3);
            bytearray[4] = _get(i + 4);
            bytearray[5] = _get(i + 5);
            bytearray[6] = _get(i + 6);
            bytearray[7] = _get(i + 7);

            bool x = m_BigEndian && BitConverter.IsLittleEndian;
            bool y = !m_BigEndian && !BitConverter.IsLittleEndian;
            if (x || y) ubytearray = toInvertedUBytesArray(bytearray);
            else for (int k = 0; k < bytearray.Length; k++) ubytearray[k] = (byte)bytearray[k];

            return BitConverter.ToInt64(ubytearray, 0);
        }

        public override ByteBuffer putLong(long x)
        {
            var a = (!BitConverter.IsLittleEndian && m_BigEndian);
            var b = (BitConverter.IsLittleEndian && !m_BigEndian);
            if (a || b) put(toByteArray(x));
            else put(toInvertedByteArray(x));
            return this;
        }

        public override ByteBuffer putLong(int i, long x)
        {
            var a = (!BitConverter.IsLittleEndian && m_BigEndian);
            var b = (BitConverter.IsLittleEndian && !m_BigEndian);
            if (a || b)
            {
                // Each of the 8 bytes is written at i + j, so bytes i..i+7 change and position
                // does not.
                var bytearray = toByteArray(x);
                for (int j = 0; j < 8; j++) _put(i + j, bytearray[j]);
            }
            else
            {
                var bytearray = toInvertedByteArray(x);
                for (int j = 0; j < 8; j++) _put(i + j, bytearray[j]);
            }
            return this;
        }

        public override float getFloat()
        {
            // The four bytes are reordered as for an int and then read as an IEEE 754 single by
            // ToSingle, so the float's bit pattern is stored, not a converted value.
            var bytearray = new sbyte[4];
            var ubytearray = new byte[4];

            get(bytearray, 0, 4);

            bool x = m_BigEndian && BitConverter.IsLittleEndian;
            bool y = !m_BigEndian && !BitConverter.IsLittleEndian;
            if (x || y) ubytearray = toInvertedUBytesArray(bytearray);
            else for (int k = 0; k < bytearray.Length; k++) ubytearray[k] = (byte)bytearray[k];

            return BitConverter.ToSingle(ubytearray, 0);
        }

        public override float getFloat(int i)
        {
            var bytearray = new sbyte[4];
            var ubytearray = new byte[4];

            bytearray[0] = _get(i + 0);
            bytearray[1] = _get(i + 1);
            bytearray[2] = _get(i + 2);
            bytearray[3] = _get(i + 3);

            bool x = m_BigEndian && BitConverter.IsLittleEndian;
            bool y = !m_BigEndian && !BitConverter.IsLittleEndian;
            if (x || y) ubytearray = toInvertedUBytesArray(bytearray);
            else for (int k = 0; k < bytearray.Length; k++) ubytearray[k] = (byte)bytearray[k];

            return BitConverter.ToSingle(ubytearray, 0);
        }

        public override ByteBuffer putFloat(float x)
        {
            var a = (!BitConverter.IsLittleEndian && m_BigEndian);
            var b = (BitConverter.IsLittleEndian && !m_BigEndian);
            if (a || b) put(toByteArray(x));
            else put(toInvertedByteArray(x));
            return this;
        }

        public override ByteBuffer putFloat(int i, float x)
        {
            var a = (!BitConverter.IsLittleEndian && m_BigEndian);
            var b = (BitConverter.IsLittleEndian && !m_BigEndian);
            if (a || b)
            {
                var bytearray = toByteArray(x);
                for (int j = 0; j < 4; j++) _put(i + j, bytearray[j]);
            }
            else
            {
                var bytearray = toInvertedByteArray(x);
                for (int j = 0; j < 4; j++) _put(i + j, bytearray[j]);
            }
            return this;
        }

        public override double getDouble()
        {
            var bytearray = new sbyte[8];
            var ubytearray = new byte[8];

            get(bytearray, 0, 8);

            bool x = m_BigEndian && BitConverter.IsLittleEndian;
            bool y = !m_BigEndian && !BitConverter.IsLittleEndian;
            if (x || y) ubytearray = toInvertedUBytesArray(bytearray);
            else for (int k = 0; k < bytearray.Length; k++) ubytearray[k] = (byte)bytearray[k];

            return BitConverter.ToDouble(ubytearray, 0);
        }

        public override double getDouble(int i)
        {
            var bytearray = new sbyte[8];
            var ubytearray = new byte[8];

            bytearray[0] = _get(i + 0);
            bytearray[1] = _get(i + 1);
            bytearray[2] = _get(i + 2);
            bytearray[3] = _get(i + 3);
            bytearray[4] = _get(i + 4);
            bytearray[5] = _get(i + 5);
            bytearray[6] = _get(i + 6);
            bytearray[7] = _get(i + 7);

            bool x = m_BigEndian && BitConverter.IsLittleEndian;
            bool y = !m_BigEndian && !BitConverter.IsLittleEndian;
            if (x || y) ubytearray = toInvertedUBytesArray(bytearray);
            else for (int k = 0; k < bytearray.Length; k++) ubytearray[k] = (byte)bytearray[k];

            return BitConverter.ToDouble(ubytearray, 0);
        }

        public override ByteBuffer putDouble(double x)
        {
            var a = (!BitConverter.IsLittleEndian && m_BigEndian);
            var b = (BitConverter.IsLittleEndian && !m_BigEndian);
            // The double's 8 raw bytes from GetBytes are written, reversed when host and buffer
            // order differ.
            if (a || b) put(toByteArray(x));
            else put(toInvertedByteArray(x));
            return this;
        }

        public override ByteBuffer putDouble(int i, double x)
        {
            var a = (!BitConverter.IsLittleEndian && m_BigEndian);
            var b = (BitConverter.IsLittleEndian && !m_BigEndian);
            if (a || b)
            {
                var bytearray = toByteArray(x);
                for (int j = 0; j < 8; j++) _put(i + j, bytearray[j]);
            }
            else
            {
                var bytearray = toInvertedByteArray(x);
                for (int j = 0; j < 8; j++) _put(i + j, bytearray[j]);
            }
            return this;
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual sbyte[] toByteArray(int i)
        {
            // GetBytes yields host-order bytes, which toBytesArray passes on unchanged. The put
            // methods pick this form when host and buffer order agree.
            var endianBytes = BitConverter.GetBytes(i);
            return toBytesArray(endianBytes);
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual sbyte[] toInvertedByteArray(int i)
        {
            // Gives the same bytes as toByteArray but in reversed order, for when host and buffer
            // order differ.
            var endianBytes = BitConverter.GetBytes(i);
            return toInvertedBytesArray(endianBytes);
        }

        /*
         * long
        */
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual sbyte[] toByteArray(long l)
        {
            var endianBytes = BitConverter.GetBytes(l);
            return toBytesArray(endianBytes);
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual sbyte[] toInvertedByteArray(long l)
        {
            var endianBytes = BitConverter.GetBytes(l);
            return toInvertedBytesArray(endianBytes);
        }

        /*
         * float
        */
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual sbyte[] toByteArray(float f)
        {
            var endianBytes = BitConverter.GetBytes(f);
            return toBytesArray(endianBytes);
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual sbyte[] toInvertedByteArray(float f)
        {
            var endianBytes = BitConverter.GetBytes(f);
            return toInvertedBytesArray(endianBytes);
        }

        /*
         * double
        */
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual sbyte[] toByteArray(double d)
        {
            var endianBytes = BitConverter.GetBytes(d);
            return toBytesArray(endianBytes);
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual sbyte[] toInvertedByteArray(double d)
        {
            var endianBytes = BitConverter.GetBytes(d);
            return toInvertedBytesArray(endianBytes);
        }

        /*
         * short
        */
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual sbyte[] toByteArray(short s)
        {
            var endianBytes = BitConverter.GetBytes(s);
            return toBytesArray(endianBytes);
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual sbyte[] toInvertedByteArray(short s)
        {
            var endianBytes = BitConverter.GetBytes(s);
            return toInvertedBytesArray(endianBytes);
        }

        /*
         * char
        */
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual sbyte[] toByteArray(char c)
        {
            var endianBytes = BitConverter.GetBytes(c);
            return toBytesArray(endianBytes);
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual sbyte[] toInvertedByteArray(char c)
        {
            var endianBytes = BitConverter.GetBytes(c);
            return toInvertedBytesArray(endianBytes);
        }

        /*
         * Internal functions used for conversion to and from an array of bytes
        */
        private sbyte[] toBytesArray(byte[] endianBytes)
        {
            // Host-order bytes go straight to convertUbyteToByte without reordering.
            return convertUbyteToByte(endianBytes);
        }

        /// <summary>
        /// Reverses while converting sbyte to byte: element i lands at len - i - 1, so [1, 2, 3, 4]
        /// becomes [4, 3, 2, 1]. The get methods use it before BitConverter reads the bytes.
        /// </summary>
        private byte[] toInvertedUBytesArray(sbyte[] endianBytes)
        {
            int len = endianBytes.Length;
            byte[] bytearray = new byte[len];
            for (int i = 0; i < len; i++)
                bytearray[len - i - 1] = (byte)endianBytes[i];
            return bytearray;
        }

        /// <summary>
        /// Reverses into a new byte array first and then hands it to convertUbyteToByte, leaving
        /// endianBytes itself untouched.
        /// </summary>
        private sbyte[] toInvertedBytesArray(byte[] endianBytes)
        {
            var bytearray = new byte[endianBytes.Length];
            var len = endianBytes.Length;
            for (int i = 0; i < len; i++)
                bytearray[len - i - 1] = endianBytes[i];
            return convertUbyteToByte(bytearray);
        }
    }
}
