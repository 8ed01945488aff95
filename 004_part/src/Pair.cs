/*
 * Holds two player names; the first is the one whose registration arrived earlier.
 */
using System;

namespace MASTask2
{
    class Pair
    {
        public String firstPlayerName;
        public String secondPlayerName;

        public Pair(String firstPlayer, String secondPlayer)
        {
            firstPlayerName = firstPlayer;
            secondPlayerName = secondPlayer;
        }
    }
}
