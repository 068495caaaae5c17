using System.Collections.Generic;
using BorderedLabels;
using HandHistoryAnalysis;

namespace HandAnalysis
{
    internal partial class HandAnalysisControl
    {
        /// <summary>
        /// The grouping a checked radio selects, in the order ComputeFilteredHands tests the radios.
        /// </summary>
        internal enum AnalysisMode { None, ByDay, Action, Range, ByStake, ByPosition, ByHand, ByMonth, ByYear, Filter, Depth, Monthly, View }

        /// <summary>
        /// Evaluates the tiles of the last pass: every tile that holds hands gives one entry under its
        /// key, true when the tile lost money. The hands of the tile, from both hand sets, are kept
        /// under the same key in comboLookup, where GetSelectedHands finds them. With no grouping
        /// checked nothing is evaluated.
        /// </summary>
        private Dictionary<string, bool> EvaluateHands(AnalysisMode mode, List<string> keys, List<BorderedLabel> labels, int handCount, double amount, double bbResult, double secondResult, double thirdResult, double fourthResult, List<PlayerHandStats> filter1Hands, List<PlayerHandStats> filter2Hands)
        {
            Dictionary<string, bool> advices = new Dictionary<string, bool>();
            comboLookup = new Dictionary<string, List<PlayerHandStats>>();
            if (mode == AnalysisMode.None)
                return advices;
            foreach (string key in keys)
            {
                if (GetHandCount(keys, labels, key) == 0)
                    continue;
                List<PlayerHandStats> triggeredHands = filter1Hands.FindAll(h => key.Equals(h.holeCards));
                triggeredHands.AddRange(filter2Hands.FindAll(h => key.Equals(h.holeCards)));
                AddAdviceWithHands(advices, key, GetHandValue(keys, labels, key) < 0, triggeredHands);
            }
            return advices;
        }
    }
}
