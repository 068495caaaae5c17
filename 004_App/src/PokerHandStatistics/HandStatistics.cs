using System.Collections.Generic;

using System.Collections;

namespace PokerHandStatistics
{
    /// <summary>
    /// Per-hand figures plus a growing sample list; resultCache is static and shared by every
    /// instance.
    /// </summary>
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

        public List<double> SampleResults = new List<double>();

        private static Hashtable resultCache = new Hashtable();

        public static void ApplyHandResult(Game.HandContext context)
        {


        }

    }
}
