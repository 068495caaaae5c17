using System;
using LeakBuster2._5;

namespace LeakBuster2._5
{
    public partial class UCHeader
    {
        private void OnCompleteAnalysisClick(object sender, EventArgs e)
        {
            RunCompleteAnalysis(null);
        }

        /// <summary>
        /// The complete analysis: runs the complete-analysis method of each step in the window in
        /// turn, for one stake (null for all) and the header's table size, each step with its own
        /// current filter. The steps report their passes through ReportCompleteAnalysisProgress;
        /// while it runs RunningCompleteAnalysis is set, so every saved result counts as current.
        /// </summary>
        internal void RunCompleteAnalysis(Stake stake)
        {
            RunningCompleteAnalysis = true;
            try
            {
                bool sixMax = Is6Max;
                if (HandAnalysis.HandAnalysisControl.Instance != null)
                {
                    FilterDialogs.DisplayOptions filter = HandAnalysis.HandAnalysisControl.CurrentPromotion;
                    HandAnalysis.HandAnalysisControl.Instance.RunAllAnalyses(stake, sixMax, filter.CashGamesOnly, filter.HandCount, filter.PlayerName, filter.FromDate, filter.ToDate);
                }
            }
            finally
            {
                RunningCompleteAnalysis = false;
                ReportCompleteAnalysisProgress("");
            }
        }
    }
}
