/*
 * Ordered list of player pairs, appended to as pairs form and read by index.
 */
using System.Collections;

namespace MASTask2
{
    class GamerList
    {
        private ArrayList gamerList = new ArrayList();

        public GamerList()
        {
            
        }

        public void addPair(Pair pair)
        {
            gamerList.Add(pair);
        }

        public Pair getPair(int index)
        {
            return (Pair)gamerList[index];
        }

        public int getCount()
        {
            return gamerList.Count;
        }

        public void removePair(int index)
        {
            // Indexes past the end are clamped to the last pair; on an empty list this gives -1
            // and RemoveAt throws.
            if (index >= getCount()) index = getCount() - 1;
            gamerList.RemoveAt(index);
        }
    }
}
