/*
 * Plain flags and counts for a starting hand: suitedness, pocket pair and draw tallies.
 */
namespace PokerDrawStatistics
{
    class DrawStatistics
    {
        public bool IsSuited;
        public bool IsPocketPair;

        public int FlushDrawCount;
        public int StraightDrawCount;
        public int OverPairCount;
        public int UnderPairCount;
    }

}
