/*
 * Holds the statistics for one labelled hand: win, tie and lose rates, pot and stack amounts,
 * odds, variance figures, player tendency stats and opening rates by position. All fields are
 * public and are set by outside code.
 */
using System.Collections.Generic;

using System.Collections;

namespace PokerHandStatistics
{
    class HandStatistics
    {
        public string Label;

        public double Equity;
        public double WinRate;
        public double TieRate;
        public double LoseRate;

        public double PotOdds;
        public double ExpectedValue;
        public double BetSize;
        public double CallAmount;

        public double RaiseAmount;
        public double PotSize;
        public double StackSize;
        public double FoldEquity;

        public double ImpliedOdds;
        public double ReverseImpliedOdds;
        public double Variance;
        public double StandardDeviation;

        // Stats read from the hand text's stats lines, and opening rates by position; -1 means
        // no data.
        public double Vpip = -1, Pfr = -1, ThreeBet = -1, FoldToCbet = -1;
        public double EarlyRate = -1, MiddleRate = -1, CutoffRate = -1, ButtonRate = -1, SmallBlindRate = -1, BigBlindRate = -1;
        /// <summary>
        /// Starts as an empty list, so readers can enumerate it without a null check.
        /// </summary>
        public List<double> SampleResults = new List<double>();

        private static Hashtable resultCache = new Hashtable();

        public static void ApplyHandResult(Game.HandContext context)
        {


        }

    }
}
