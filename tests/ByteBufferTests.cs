/*
 * Checks a heap byte buffer over a fresh sbyte array: typed relative and absolute reads and writes
 * in both byte orders, slice and duplicate views that write through to the parent's bytes, and the
 * exceptions for crossing the limit or resetting without a mark.
 */
using java.nio;
using Xunit;

public class ByteBufferTests
{
    private static ByteBuffer Buffer(int size)
    {
        return new HeapByteBuffer(new sbyte[size], 0, size);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TypedValuesRoundTripInEitherByteOrder(bool bigEndian)
    {
        ByteBuffer b = Buffer(64).order(bigEndian ? ByteOrder.BIG_ENDIAN : ByteOrder.LITTLE_ENDIAN);
        // Relative puts advance the position by 4+2+2+8+4+8, leaving it at 28.
        b.putInt(0x01020304).putChar('x').putShort(-2).putLong(1234567890123L).putFloat(1.5f).putDouble(-0.25);
        // Absolute get(0) reads the int's first byte. That is its high byte 1 in big-endian order
        // and its low byte 4 in little-endian order.
        Assert.Equal(bigEndian ? 1 : 4, b.get(0));
        b.position(0);
        Assert.Equal(0x01020304, b.getInt());
        Assert.Equal('x', b.getChar());
        Assert.Equal(-2, b.getShort());
        Assert.Equal(1234567890123L, b.getLong());
        Assert.Equal(1.5f, b.getFloat());
        Assert.Equal(-0.25, b.getDouble());

        // Absolute writes leave the position alone. The float at 36, int at 40, double at 44, char
        // at 52, short at 54 and long at 56 fill bytes 36 to 63 without overlap.
        b.putInt(40, 7).putDouble(44, 3.5).putChar(52, 'y').putShort(54, 9).putLong(56, -5L).putFloat(36, 2f);
        Assert.Equal(7, b.getInt(40));
        Assert.Equal(3.5, b.getDouble(44));
        Assert.Equal('y', b.getChar(52));
        Assert.Equal(9, b.getShort(54));
        Assert.Equal(-5L, b.getLong(56));
        Assert.Equal(2f, b.getFloat(36));
        // Byte 43 is the int's last byte: 7 in big-endian order, the zero high byte in
        // little-endian order.
        Assert.Equal(bigEndian ? 7 : 0, b.get(43));
    }

    [Fact]
    public void SliceAndDuplicateShareTheParentsBytesAtTheirOffset()
    {
        ByteBuffer parent = Buffer(32);
        parent.position(8);
        // The slice starts at the parent's position, so slice index 4 is parent index 12 and slice
        // position 0 is parent index 8.
        ByteBuffer slice = parent.slice();
        slice.putInt(4, 0x0A0B0C0D).putShort(99);
        Assert.Equal(0x0A0B0C0D, parent.getInt(12));
        Assert.Equal(0x0A0B0C0D, slice.getInt(4));
        Assert.Equal(99, parent.getShort(8));

        parent.mark();
        // The duplicate shares the bytes and starts with the parent's position 8 and its mark,
        // which reset returns to below.
        ByteBuffer copy = parent.duplicate();
        copy.putLong(3L);
        Assert.Equal(3L, parent.getLong(8));
        Assert.Equal(8, parent.position());
        copy.reset();
        Assert.Equal(8, copy.position());
    }

    [Fact]
    public void ReadsAndWritesPastTheLimitAndResetWithoutMarkThrow()
    {
        ByteBuffer b = Buffer(4);
        Assert.Throws<BufferOverflowException>(() => b.putLong(1L));
        Assert.Equal(0, b.position());
        b.putInt(1);
        Assert.Throws<BufferUnderflowException>(() => b.get());
        b.position(2);
        Assert.Throws<BufferUnderflowException>(() => b.getInt());
        Assert.Equal(2, b.position());
        Assert.Throws<InvalidMarkException>(() => b.reset());
        Assert.Throws<java.lang.IndexOutOfBoundsException>(() => b.get(4));
    }
}
