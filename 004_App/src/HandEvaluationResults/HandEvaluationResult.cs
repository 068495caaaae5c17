/*
 * Holds the result of evaluating one postflop hand: the made-hand rank, strength and value fields,
 * draw and out counts, and board texture flags. HandEvaluator.Evaluate returns it, and
 * OddsCalculator.HasWinningDraw reads only Rank and RankStrength.
 */
namespace HandEvaluationResults
{
    class HandEvaluationResult
    {
        public Calculator.postflophand Rank;
        public int HighCardValue;
        /// <summary>
        /// HasWinningDraw counts a result only when this is above zero, both in its pair test and
        /// in its made-hand test.
        /// </summary>
        public int RankStrength;
        public int PairValue;
        public int TwoPairValue;
        public int ThreeOfKindValue;
        public int StraightValue;
        public int FlushValue;
        public int FullHouseValue;
        public int FourOfKindValue;
        public int StraightFlushValue;
        public int KickerValue;
        public int BoardValue;
        public bool HasFlushDraw;
        public bool HasStraightDraw;
        public bool IsPaired;
        public int OuterCards;
        public int OverCards;
        public int BackdoorFlushOuts;

        public int BackdoorStraightOuts;
        public int FlushDrawOuts;
        public int StraightDrawOuts;
        public int PairOuts;
        public int TopPairValue;
        public int SecondPairValue;
        public int BoardPairCount;
        public int BoardSuitCount;
        public int BoardRankCount;
        public bool IsMonotone;
        public bool IsConnected;
        public int HandStrengthScore;
    }
}
