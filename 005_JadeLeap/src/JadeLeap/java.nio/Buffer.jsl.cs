/*
 * Keeps the cursor state of a fixed-size buffer: mark, position, limit and capacity, with -1 <=
 * mark <= position <= limit <= capacity, where a mark of -1 means none is set. Setters clamp or
 * clear the dependent values so the order stays true. The next-index helpers hand out the position
 * and advance it by one.
 */
namespace java.nio
{
    public abstract class Buffer
    {
        private int m_Mark = -1;
        private int m_Position = 0;
        private int m_Limit;
        private int m_Capacity;

        /// <summary>
        /// Capacity is set first, then limit, then position, because limit() checks against
        /// capacity and position() checks against limit; e.g. cap 10, lim 6, pos 2 passes, and a
        /// mark of 3 then throws because it lies past the position.
        /// </summary>
        public Buffer(int mark, int pos, int lim, int cap)
        {
            if (cap < 0)
                throw new java.lang.IllegalArgumentException();
            m_Capacity = cap;
            limit(lim);
            position(pos);
            if (mark >= 0)
            {
                if (mark > pos)
                    throw new java.lang.IllegalArgumentException();
                m_Mark = mark;
            }
        }

        public int capacity()
        {
            return m_Capacity;
        }

        public int position()
        {
            return m_Position;
        }

        public Buffer position(int newPosition)
        {
            if (newPosition > m_Limit || newPosition < 0)
                throw new java.lang.IllegalArgumentException();
            m_Position = newPosition;
            if (m_Mark > m_Position) m_Mark = -1;
            return this;
        }

        public int limit()
        {
            return m_Limit;
        }

        /// <summary>
        /// Shrinking pulls the rest in: a limit of 4 with the position at 6 moves the position to 4
        /// and drops any mark above 4.
        /// </summary>
        public Buffer limit(int newLimit)
        {
            if (newLimit > m_Capacity || newLimit < 0)
                throw new java.lang.IllegalArgumentException();
            m_Limit = newLimit;
            if (m_Position > m_Limit) m_Position = m_Limit;
            if (m_Mark > m_Limit) m_Mark = -1;
            return this;
        }

        public Buffer mark()
        {
            m_Mark = m_Position;
            return this;
        }

        public Buffer reset()
        {
            if (m_Mark < 0)
                throw new InvalidMarkException();
            m_Position = m_Mark;
            return this;
        }

        public int remaining()
        {
            return m_Limit - m_Position;
        }

        public int markValue()
        {
            return m_Mark;
        }

        /// <summary>
        /// Position 3 and limit 4 gives 3 and leaves the position at 4, so the next call throws.
        /// </summary>
        public int nextGetIndex()
        {
            if (m_Position >= m_Limit)
                throw new BufferUnderflowException();
            return m_Position++;
        }

        public int nextPutIndex()
        {
            if (m_Position >= m_Limit)
                throw new BufferOverflowException();
            return m_Position++;
        }

        /// <summary>
        /// An absolute index is checked against the limit, not the position.
        /// </summary>
        public int checkIndex(int i)
        {
            if (i < 0 || i >= m_Limit)
                throw new java.lang.IndexOutOfBoundsException();
            return i;
        }

        /// <summary>
        /// An OR of ints is negative exactly when one of them has its sign bit set. That catches a
        /// negative offset or length, an off+len sum that overflows, and a range past size; e.g.
        /// off 5, len 4, size 8 gives -1.
        /// </summary>
        public static void checkBounds(int off, int len, int size)
        {
            if ((off | len | (off + len) | (size - (off + len))) < 0)
                throw new java.lang.IndexOutOfBoundsException();
        }
    }
}
