using System;
using StepNavigation;

namespace LeakBuster2._5
{
    public partial class UCHeader
    {
        // The window's number for the opponents view, after the eight steps.
        internal const int OpponentsStep = StepCount + 1;

        private void OnCompleteAnalysisClick(object sender, EventArgs e)
        {
            RunCompleteAnalysis(null);
        }

        // The table size and the bb/100 choice reach steps 4 and 6: step 4's Hero Table and step 6's
        // selector follow the table size, step 6's tiles show bb/100 or money.
        private void ApplyViewChoice()
        {
            if (StakeReports.StakeReportPanel.Instance != null)
                StakeReports.StakeReportPanel.Instance.SyncViewModeSelection();
            if (HandAnalysis.HandAnalysisControl.Instance == null)
                return;
            HandAnalysis.HandAnalysisControl.Instance.SyncTableSizeSelection();
            HandAnalysis.HandAnalysisControl.Instance.RefreshStatLabels();
        }

        // Opens the filter of the view shown (steps 4, 6 and 8 and the opponents view), which reruns it.
        private void OnFilterClick(object sender, EventArgs e)
        {
            if (LeakBuster2._.Mainf.instance == null)
                return;
            switch (LeakBuster2._.Mainf.instance.CurrentStep)
            {
                case 4:
                    StakeReports.StakeReportPanel.Instance.ShowFilterAndRefresh();
                    break;
                case 6:
                    HandAnalysis.HandAnalysisControl.Instance.ShowFilterDialog();
                    break;
                case 8:
                    UCStep8.Instance.ShowFilterSettings();
                    break;
                case OpponentsStep:
                    OpponentViews.OpponentStatsPanel.Instance.ShowFilterDialog();
                    break;
            }
        }

        // Shows the opponents view and runs its analysis; it is refused while unregistered.
        private void OnOpponentsClick(object sender, EventArgs e)
        {
            NavigationService.ShowStep(OpponentsStep);
            if (OpponentViews.OpponentStatsPanel.Instance != null && !OpponentViews.OpponentStatsPanel.Instance.RunAnalysis(false) && !Licensing2.LicenseState.Registered)
                new RegisterDialog().ShowDialog();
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
                if (App.Lookup.GaugeResultPage.GridDefaults != null)
                {
                    FilterDialogs.DisplayOptions filter = App.Lookup.GaugeResultPage.Navigator;
                    App.Lookup.GaugeResultPage.GridDefaults.DisplayResults(true, filter.AllDates, stake != null, sixMax, filter.CashGamesOnly, filter.FromDate, filter.ToDate, filter.PlayerName, filter.HandCount, stake, null, null, false);
                }
                if (StatPreviewForms.ReportPanel.Instance != null)
                {
                    FilterDialogs.DisplayOptions filter = StatPreviewForms.ReportPanel.Instance.Filters;
                    StatPreviewForms.ReportPanel.Instance.DisplayStats(true, filter.AllDates, stake != null, sixMax, filter.CashGamesOnly, filter.FromDate, filter.ToDate, filter.PlayerName, filter.HandCount, stake, null, null, false);
                }
                if (StakeReports.StakeReportPanel.Instance != null)
                {
                    FilterDialogs.DisplayOptions filter = StakeReports.StakeReportPanel.DateFilter;
                    StakeReports.StakeReportPanel.Instance.AnalyzeAllPeriods(stake, filter.PlayerName, filter.AllDates, filter.HandCount, sixMax, filter.CashGamesOnly, filter.FromDate, filter.ToDate);
                }
                if (HandStatsViews.PositionStatsControl.Instance != null)
                    HandStatsViews.PositionStatsControl.Instance.AnalyzeStake(stake, sixMax, HandStatsViews.PositionStatsControl.DefaultFilter);
                if (HandAnalysis.HandAnalysisControl.Instance != null)
                {
                    FilterDialogs.DisplayOptions filter = HandAnalysis.HandAnalysisControl.CurrentPromotion;
                    HandAnalysis.HandAnalysisControl.Instance.RunAllAnalyses(stake, sixMax, filter.CashGamesOnly, filter.HandCount, filter.PlayerName, filter.FromDate, filter.ToDate);
                }
                if (UCStep8.Instance != null)
                {
                    FilterDialogs.DisplayOptions filter = UCStep8.Filters;
                    UCStep8.Instance.AnalyzeStake(stake, filter.PlayerName, filter.AllDates, sixMax, filter.CashGamesOnly, filter.FromDate, filter.ToDate);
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
