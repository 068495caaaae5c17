/*
 * Runs a hand-history leak analysis for a chosen stake and shows its results. Hands are picked by
 * HandSelector into the shared PTData.FilteredSelectedHands, and ActionCandidate groups are
 * fetched for four stages. The results are kept in cmbFilterResults.Tag as an object array holding
 * the overall average equity and one list per stage. Choosing a stage in the combo rebuilds a
 * scrollable stack of UCStep8FilterResult controls, a letter-grade image and an equity gauge that
 * ZedGraph draws into a bitmap. Clicking a result fills the hand grid, and double-clicking a row
 * opens that hand in the embedded replayer. Progress arrives through the static
 * ActionCandidate.Changed event while the analysis runs on the UI thread, and Application.DoEvents
 * keeps the progress panel painted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using ZedGraph;
using Label = System.Windows.Forms.Label;
using LeakBuster.BL;
using LeakBusterModule;
using PTData = LeakBusterModule.PTData;
using Localization;
using PokerStrategy;
using PokerLeakReview;
using HandHistoryAnalysis;
using ReportExport;
using HandSelection;
using GridControls;
using CheckBoxControls;
using Licensing2;
using FilterDialogs;
using Diagnostics2;
using LeakBuster2._5.Step_8;

namespace LeakBuster2._5
{
    /// <summary>
    /// User control for the results step; the static Instance points at the most recently
    /// constructed one, and the static Filters options are shared by every instance.
    /// </summary>
    public class UCStep8 : UserControl
    {
        /// <summary>
        /// Options shared by the analysis dialog and ShowFilterSettings. StartAnalysis reads the
        /// player name, dates, cash-games flag and all-dates flag from here, so a change made in
        /// either dialog applies to the next run.
        /// </summary>
        internal static DisplayOptions Filters = new DisplayOptions("FilterSave", true, true);

        /// <summary>
        /// Dialog that supplies stake, excluded villain and table size to StartAnalysis. The Run
        /// Analysis button makes a fresh one each time, while RerunAnalysis reuses the last one so
        /// its earlier choices stay in force.
        /// </summary>
        private FilterDialog _runAnalysisPopup;

        #region Members

        /// <summary>
        /// Created in the Load handler and placed in mainStep8Pnl; double-clicked grid rows are
        /// loaded into it, so the grid handler relies on Load having run.
        /// </summary>
        Replayer.UCReplayer replayer;

        #endregion

        /// <summary>
        /// Assigned in the constructor, so it refers to the most recently constructed control.
        /// </summary>
        internal static UCStep8 Instance;

        /// <summary>
        /// True only while AnalyzeStake's call to StartAnalysis runs; while it is set, the progress
        /// handler also forwards its text to the header.
        /// </summary>
        private bool _firstPhaseAnalysis;

        #region Controls

        private IContainer components;
        private SplitContainer mainSplitContainer;
        private SplitContainer leftSplitContainer;
        private PanelEx mainStep8Pnl;
        /// <summary>
        /// Hand grid; each row's Tag holds the hand object so a double-click can replay it.
        /// </summary>
        private ResultsGrid resultGv;
        private PanelEx sidePnl;
        private PanelEx btnRefreshAnalysis;
        private Label lblHandsTitle;
        private PanelEx equityPnl;
        private Label EquityChartLabel;
        private PictureBox equityGaugePb;
        /// <summary>
        /// Never shown (Visible is false); it only renders the gauge, whose image is copied into
        /// equityGaugePb.
        /// </summary>
        private ZedGraphControl zedGraphSpeedo;
        private Label lblEq;
        /// <summary>
        /// These four toggles choose how many hands to analyse. StartAnalysis checks 10k, 50k and
        /// 100k in that order, takes the first one checked, and otherwise uses all hands.
        /// </summary>
        private ToggleCheckBox rbAllHands;
        private ToggleCheckBox rb100k;
        private ToggleCheckBox rb50k;
        private ToggleCheckBox rb10k;
        private Splitter sideSplitter;
        private PictureBox biggestLeaksPb;
        private PanelEx filterComboPnl;
        /// <summary>
        /// Its Tag carries the analysis results, an object array of the overall average equity and
        /// four stage lists, and its item index doubles as the stage index.
        /// </summary>
        private ComboBoxEx cmbFilterResults;
        private ComboItem ciPreflop;
        private ComboItem ciFlop;
        private ComboItem ciTurn;
        private ComboItem ciRiver;
        private StyleManager styleManager;
        /// <summary>
        /// Grade image set by DrawStarCircle; it is hidden when no stage is selected or the stage
        /// has no results.
        /// </summary>
        private PictureBox imgStarCircle;
        /// <summary>
        /// Fixed-height viewport; filtersResult inside it is moved up and down to scroll.
        /// </summary>
        private PanelEx filtersContainerPnl;
        private VScrollBarAdv filtersScrollBar;
        /// <summary>
        /// Grows to the bottom of its last child; AppendResultRow and UpdateFiltersScrollBar
        /// measure its height against the viewport.
        /// </summary>
        private Panel filtersResult;
        private DataGridViewTextBoxColumn colDate;
        private DataGridViewTextBoxColumn colGame;
        private DataGridViewImageColumn colHoleCards;
        private DataGridViewTextBoxColumn colPreflopActions;
        private DataGridViewImageColumn colFlop;
        private DataGridViewTextBoxColumn colFlopActions;
        private DataGridViewImageColumn colTurn;
        private DataGridViewTextBoxColumn colTurnActions;
        private DataGridViewImageColumn colRiver;
        private DataGridViewTextBoxColumn colRiverActions;
        private DataGridViewTextBoxColumn colNetWon;
        private DataGridViewTextBoxColumn colNetWonBB;
        private DataGridViewTextBoxColumn colEVDiff;
        private DataGridViewTextBoxColumn colPosition;
        private DataGridViewTextBoxColumn colFacingAction;
        private DataGridViewTextBoxColumn colAction;
        private DataGridViewTextBoxColumn colAllInStreet;
        private DataGridViewTextBoxColumn colEquity;
        private DataGridViewTextBoxColumn colWinner;
        private DataGridViewImageColumn colWinnerCards;
        private DataGridViewTextBoxColumn colWinnerNetWon;
        private Label lblAllHands;
        private Label lbl100k;
        private Label lbl50k;
        private Label lbl10k;
        private ToolTip toolTip;
        private PanelEx analysisProgressPnl;
        /// <summary>
        /// Its Tag counts progress events. InitializeAnalysisPopup sets it to 0, and while it is
        /// null the progress handler leaves the bar alone.
        /// </summary>
        private ProgressBarX analysisInicatorPb;
        private Label lblAnalysisProgress;

        #endregion

        #region Constructor        
        /// <summary>
        /// The dialog is created before InitializeComponent. InitializeFilters runs after it
        /// because it writes cmbFilterResults.Tag, which the combo handler casts and indexes on
        /// every selection change.
        /// </summary>
        public UCStep8()
        {
            _runAnalysisPopup = new FilterDialog(Filters);
            InitializeComponent();
            Instance = this;
            this.DoubleBuffered = true;
            this.InitializeFilters();
        }
        #endregion

        internal void ApplyLanguage()
        {
            // Chooses the banner image matching the current UI language; any language not listed
            // falls through to the default image.
            this.biggestLeaksPb.Image = (Localizer.GetCurrentLanguage() == Translations.Languages.French) ? LeakBuster2._5.Properties.Resources.biggestLeaks_FRA :
                                               (Localizer.GetCurrentLanguage() == Translations.Languages.Italian) ? LeakBuster2._5.Properties.Resources.biggestLeaks_ITA :
                                               (Localizer.GetCurrentLanguage() == Translations.Languages.Russian) ? LeakBuster2._5.Properties.Resources.biggestLeaks_RSN :
                                               (Localizer.GetCurrentLanguage() == Translations.Languages.Spanish) ? LeakBuster2._5.Properties.Resources.biggestLeaks_SPN :
                                               (Localizer.GetCurrentLanguage() == Translations.Languages.German) ? LeakBuster2._5.Properties.Resources.biggestLeaks_GERMAN :
                                               (Localizer.GetCurrentLanguage() == Translations.Languages.Dutch) ? LeakBuster2._5.Properties.Resources.biggestLeaks_DUTCH : LeakBuster2._5.Properties.Resources.biggestLeaks1
                                               ;
            this.lblHandsTitle.Text = Localizer.Translate("C8Q6");
            this.btnRefreshAnalysis.Text = Localizer.Translate("C8Q7");
            this.lblAllHands.Text = Localizer.Translate("C8Q8");
            this.EquityChartLabel.Text = Localizer.Translate("C8Q9");
            // Calling the combo handler with null arguments rebuilds the result stack, grade and
            // gauge for the current selection; with no selection it just redraws the overall
            // gauge.
            cmbFilterResults_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Load handler: subscribes to the progress event, then builds the replayer and fills the
        /// main panel with it.
        /// </summary>
        private void UCStep3_Load(object sender, EventArgs e)
        {
            Logger.LogAdvanced("User control step 8 load.");

            #region Replayer

            // This subscription exists before any analysis; StartAnalysis removes and re-adds the
            // handler so that repeated runs do not stack more subscriptions.
            ActionCandidate.Changed += new EventHandler(OnStep8_AllAnalysisProgress);
            replayer = new Replayer.UCReplayer();
            replayer.Dock = DockStyle.Fill;

            mainStep8Pnl.Controls.Add(replayer);
            // The replayer was just added to the same panel, so the progress panel is raised to
            // stay above it when shown.
            analysisProgressPnl.BringToFront();
            Logger.LogAdvanced("Exiting step 8 load.");
            #endregion
        }

        /// <summary>
        /// Grades a stage's results. An action-weighted average of BlindsWonPercent gives a score
        /// from 0 to 10, and the number of result groups against a per-stage divisor gives a second
        /// score. Their blend picks one of the grade images.
        /// </summary>
        private void DrawStarCircle(int cnt, List<ActionCandidate> filtersData)
        {
            #region Calc GPA
            double netwon = 0, total = 0;
            foreach (var item in filtersData)
            {
                // Each group's percentage is weighted by its number of hands, so a group of 40
                // hands counts forty times as much as a group of 1.
                netwon += item.BlindsWonPercent * item.Actions.Count;
                total += item.Actions.Count;
            }

            // With no hands at all this is 0/0, which is NaN; every comparison below is then false
            // and the score stays 0.
            double avgnet = netwon / total;
            // Averages below -1100 keep a score of 0.
            double vpipGPA = 0;
            // Bands are checked from the top down and the first bound met wins: an average of -180
            // fails -50 and -150 but meets -200, giving 8.
            if (avgnet > -50)
                vpipGPA = 10;
            else if (avgnet >= -150)
                vpipGPA = 9;
            else if (avgnet >= -200)
                vpipGPA = 8;
            else if (avgnet >= -250)
                vpipGPA = 7;
            else if (avgnet >= -350)
                vpipGPA = 6;
            else if (avgnet >= -450)
                vpipGPA = 5;
            else if (avgnet >= -600)
                vpipGPA = 4;
            else if (avgnet >= -750)
                vpipGPA = 3;
            else if (avgnet >= -900)
                vpipGPA = 2;
            else if (avgnet >= -1100)
                vpipGPA = 1;
            // Divisor for the group-count score, picked by stage index: 0 gives 5, 1 gives 7, 2
            // gives 3, and 3 (or any other value) gives 4.
            int divby = (cnt == 2) ? 3 : (cnt == 1) ? 7 : (cnt == 0) ? 5 : 4;
            // The second term is 10 times the share of the divisor left over, rounded half to
            // even; more groups lower it, and more groups than the divisor make it negative.
            // Example: score 8, stage 0, 2 groups gives (5-2)*10/5 = 6, and gpa = (8+6)/(8+10)*100
            // = 77.8, which lands in the B+ band.
            double gpa = (vpipGPA + Math.Round((double)((divby - filtersData.Count) * 10) / divby)) / (vpipGPA + 10) * 100;

            #endregion

            #region Get image
            // F is kept when gpa falls below 20, including negative values; 100 is the highest gpa
            // the formula can reach.
            Image image = LeakBuster2._5.Properties.Resources.grade_circled_f_pt_res;
            if (gpa >= 90 && gpa <= 100)
                image = LeakBuster2._5.Properties.Resources.grade_circled_a_plus_pt_res;
            else if (gpa >= 85 && gpa <= 100)
                image = LeakBuster2._5.Properties.Resources.grade_circled_a_pt_res;
            else if (gpa >= 80 && gpa <= 100)
                image = LeakBuster2._5.Properties.Resources.grade_circled_a_minus_pt_res;
            else if (gpa >= 70 && gpa <= 100)
                image = LeakBuster2._5.Properties.Resources.grade_circled_b_plus_pt_res;
            else if (gpa >= 60 && gpa <= 100)
                image = LeakBuster2._5.Properties.Resources.grade_circled_b_pt_res;
            else if (gpa >= 50 && gpa <= 100)
                image = LeakBuster2._5.Properties.Resources.grade_circled_b_minus_pt_res;
            else if (gpa >= 45 && gpa <= 100)
                image = LeakBuster2._5.Properties.Resources.grade_circled_c_plus_pt_res;
            else if (gpa >= 40 && gpa <= 100)
                image = LeakBuster2._5.Properties.Resources.grade_circled_c_pt_res;
            else if (gpa >= 35 && gpa <= 100)
                image = LeakBuster2._5.Properties.Resources.grade_circled_c_minus_pt_res;
            else if (gpa >= 30 && gpa <= 100)
                image = LeakBuster2._5.Properties.Resources.grade_circled_d_plus_pt_res;
            else if (gpa >= 25 && gpa <= 100)
                image = LeakBuster2._5.Properties.Resources.grade_circled_d_pt_res;
            else if (gpa >= 20 && gpa <= 100)
                image = LeakBuster2._5.Properties.Resources.grade_circled_d_minus_pt_res;
            imgStarCircle.Image = image;
            #endregion

            // Shown only when the stage has at least one result group.
            imgStarCircle.Visible = filtersData.Count > 0;

        }


        #region Event Handlers

        /// <summary>
        /// Progress handler for ActionCandidate.Changed; the sender is the progress value itself,
        /// shown with a percent sign under the translated caption.
        /// </summary>
        private void OnStep8_AllAnalysisProgress(object sender, EventArgs e)
        {
            #region DEV log
            Logger.LogAdvanced("OnStep8_AllAnalysisProgress started.");
            #endregion

            int total = 19;
            lblAnalysisProgress.Text = Localizer.Translate("C8Q1") + Environment.NewLine + sender.ToString() + "%";
            if (_firstPhaseAnalysis)
            {
                #region DEV log
                Logger.LogAdvanced("_firstPhaseAnalysis.");
                #endregion

                // During AnalyzeStake the same caption is also passed to the header.
                UCHeader.Instance.ReportCompleteAnalysisProgress(lblAnalysisProgress.Text);
            }
            #region DEV log
            Logger.Log(sender.ToString());
            #endregion

            if (analysisInicatorPb.Tag != null) //For Step7
            {
                #region DEV log
                Logger.LogAdvanced("analysisInicatorPb.Tag != null.");
                #endregion

                // Each event bumps the counter in the bar's Tag, and the percentage is
                // analyzed*100/19/2, so 19 events fill half the bar. For example, the 10th event
                // gives 1000/19/2 = 26.3, shown as 26%.
                int analyzed = (int)analysisInicatorPb.Tag + 1;
                analysisInicatorPb.Tag = analyzed;
                int per = (int)Math.Round(analyzed * 100.0 / total / 2);
                analysisInicatorPb.Value = per;
                analysisInicatorPb.Text = per + "%";
                // Lets the bar and label repaint while the analysis keeps the UI thread busy.
                Application.DoEvents();

            }

            #region DEV log
            Logger.Log("Exiting OnStep8_AllAnalysisProgress");
            #endregion
        }

        /// <summary>
        /// Arms the progress counter and shows the progress panel; DoEvents paints it before the
        /// analysis starts.
        /// </summary>
        private void InitializeAnalysisPopup()
        {
            analysisInicatorPb.Value = 0;
            analysisInicatorPb.Tag = 0;
            analysisInicatorPb.Text = "0%";
            lblAnalysisProgress.Text = "";
            analysisProgressPnl.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Also restores the cursor that StartAnalysis set to waiting.
        /// </summary>
        private void HidePopupAnalysisProgress()
        {
            this.Cursor = Cursors.Default;
            analysisProgressPnl.Hide();
        }

        private void UCStep8_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void UCStep8_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Redraws everything for the selected stage. The Tag array holds the overall average
        /// equity at [0] and four stage lists at [1]. At index -1 only the overall gauge is shown;
        /// otherwise one result control is stacked per group and the gauge shows the stage's own
        /// equity average.
        /// </summary>
        private void cmbFilterResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearHandRows();
            object[] tagvv = cmbFilterResults.Tag as object[];
            int filterindex = cmbFilterResults.SelectedIndex;
            if (filterindex == -1)
            {
                imgStarCircle.Hide();
                CreateAllInEquityChart((double)tagvv[0]);
                return;
            }
            List<ActionCandidate> resultlist = (tagvv[1] as List<List<ActionCandidate>>)[filterindex];
            DrawStarCircle(filterindex, resultlist);

            double netwon = 0;
            double total = 0.0;
            foreach (ActionCandidate item in resultlist)
            {
                AppendResultRow(item);
                total += item.EquityCount;
                netwon += item.TotalEquity;
            }

            // Weighted by equity counts, and 0 when there are none: groups with TotalEquity 120
            // and 60 and EquityCount 2 and 1 give 180/3 = 60.
            double avgwinnetn = total == 0 ? 0 : netwon / total;
            CreateAllInEquityChart(avgwinnetn);

        }

        private void resultGv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the header row give index -1 and are ignored.
            if (e.RowIndex == -1)
                return;
            // The row Tag set in FillHandRows supplies the hand, which plays in the replayer
            // created on Load.
            FrmReplayer.LoadHand(resultGv.Rows[e.RowIndex].Tag as HM2PlayerHand, replayer, null);
        }

        /// <summary>
        /// Raised by a result control with its ActionCandidate as the sender; a null sender resets
        /// the gauge to 0 and empties the grid.
        /// </summary>
        private void FilterResult_FilterClicked(object sender, EventArgs e)
        {
            ActionCandidate filter = sender as ActionCandidate;
            Logger.Log("Filter result clicked: " + (filter == null ? "null" : filter.Messages.Count.ToString()) + "; hands: " + (filter == null ? "null" : filter.Actions.Count.ToString()));
            if (filter == null)
            {
                CreateAllInEquityChart(0);
                FillHandRows(new List<PlayerHandStats>());
                return;
            }
            CreateAllInEquityChart(filter.AverageEquity);
            // Hands can arrive as ids only. They are loaded on the first click and HandIds is
            // cleared so the load happens once.
            if (filter.Actions.Count == 0 && filter.HandIds != null)
            {
                filter.Actions = PlayerHandStats.LoadHandsByIds(filter.HandIds);
                filter.HandIds = null;
            }
            FillHandRows(filter.Actions);
        }

        /// <summary>
        /// Restacks the result controls after one expands or collapses. Each is moved 5 pixels
        /// below the previous one in Controls order, then the panel height and scroll range are
        /// refreshed. The handler is attached only in AppendResultRow, to controls placed in this
        /// panel.
        /// </summary>
        private void FilterResult_ExpandedChanged(object sender, EventArgs e)
        {
            List<UCStep8FilterResult> results = GetFilterResultControls();
            for (int i = 0; i < results.Count - 1; i++)
                results[i + 1].Location = new Point(results[i + 1].Left, results[i].Bottom + 5);
            filtersResult.Height = results[results.Count - 1].Bottom;
            UpdateFiltersScrollBar();
        }

        /// <summary>
        /// Scrolls by moving the inner panel up: a scroll value of 120 puts its top at -120.
        /// </summary>
        private void filtersScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            filtersResult.Location = new Point(0, -e.NewValue);
        }

        /// <summary>
        /// Always opens the analysis dialog first; cancelling it leaves the current results
        /// untouched.
        /// </summary>
        private void btnRefreshAnalysis_Click(object sender, EventArgs e)
        {
            RunAnalysis(false);
        }

        #endregion

        /// <summary>
        /// Create equity gauge chart
        /// </summary>
        /// <param name="avgEquity">Average equity (0 to 100) value</param>
        public void CreateAllInEquityChart(double avgEquity)
        {
            zedGraphSpeedo.BackColor = Color.Green;
            // Titles, legend, borders and axes are hidden and both fills are black, so only the
            // needle and the coloured regions appear in the rendered image.
            GraphPane pane = zedGraphSpeedo.GraphPane;

            pane.Title.IsVisible = false;
            pane.Title.FontSpec.Size = 80;
            pane.Legend.IsVisible = false;
            zedGraphSpeedo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            pane.Chart.Border.IsVisible = false;
            pane.Border.IsVisible = false;
            pane.Border.Width = 0;
            pane.Chart.Border.Width = 0;
            pane.Fill.Type = FillType.Solid;
            pane.Chart.Fill.Type = FillType.Solid;
            pane.Fill.Color = Color.Black;
            pane.Chart.Fill.Color = Color.Black;
            pane.XAxis.IsVisible = false;
            pane.Y2Axis.IsVisible = false;
            pane.YAxis.IsVisible = false;
            // Clearing the curves keeps needles and regions from piling up over repeated calls.
            pane.CurveList.Clear();

            // Add a needle gauge curve
            GasGaugeNeedle curve2 = new GasGaugeNeedle("Spot A", (float)(100 - avgEquity), Color.Black);
            // The needle sits at 100 minus the equity, so high equity points into the green 0–33
            // region: 75% equity gives 25. The label shows the raw value.
            curve2.LabelDetail.Text = avgEquity.ToString();
            curve2.LabelDetail.IsVisible = true;
            pane.CurveList.Add(curve2);
            // Add colored regions to get the zones in the gas gauge chart
            GasGaugeRegion region1 = new GasGaugeRegion("Region 0/3", 0.0, 33, Color.Green);
            GasGaugeRegion region2 = new GasGaugeRegion("Region 3/3", 33, 66, Color.Yellow);
            GasGaugeRegion region3 = new GasGaugeRegion("Region 4/3", 66, 100, Color.Red);
            pane.CurveList.Add(region1);
            pane.CurveList.Add(region2);
            pane.CurveList.Add(region3);

            // AxisChange recalculates the scales for the new curves before the pane is rendered to
            // a bitmap.
            zedGraphSpeedo.AxisChange();
            zedGraphSpeedo.Refresh();
            zedGraphSpeedo.Update();

            Bitmap bmp = pane.GetImage();
            // The colour at pixel (1,1) is taken as background and made transparent, so the gauge
            // sits on the panel behind it.
            bmp.MakeTransparent(bmp.GetPixel(1, 1));
            equityGaugePb.Image = bmp;
            // Rounds half to even, so 62.5 shows as 62%.
            lblEq.Text = ((int)Math.Round(avgEquity)).ToString() + "%";
        }

        /// <summary>
        /// Resets the combo Tag to an average of 0 and four new empty lists, one per combo item, so
        /// stage index i in StartAnalysis addresses the i-th list.
        /// </summary>
        private void InitializeFilters()
        {
            List<List<ActionCandidate>> filterData = new List<List<ActionCandidate>>();
            filterData.Add(new List<ActionCandidate>());
            filterData.Add(new List<ActionCandidate>());
            filterData.Add(new List<ActionCandidate>());
            filterData.Add(new List<ActionCandidate>());
            cmbFilterResults.Tag = new object[] { 0d, filterData };
        }

        #region Overrides

        /// <summary>
        /// Clear results datagridview and filter results panel
        /// </summary>
        internal void ClearHandRows()
        {
            resultGv.Rows.Clear(); //Clear grid.
            #region Clear filters panel
            // Resetting the top discards any scroll offset, and height 0 makes AppendResultRow
            // place the next control at the very top.
            filtersResult.Location = new Point(0, 0); //Reset location  
            filtersResult.Height = 0;
            // Removes each result control before disposing it, until none remain.
            while (filtersResult.Controls.Count > 0)
            {
                Control cont = filtersResult.Controls[0];
                filtersResult.Controls.RemoveAt(0);
                cont.Dispose();
            }
            #endregion

        }

        #endregion

        /// <summary>
        /// Skips the dialog and reuses the last one's stake and table size along with the current
        /// Filters.
        /// </summary>
        private void RerunAnalysis()
        {
            RunAnalysis(true);
        }

        internal void ShowFilterSettings()
        {
            // Only an OK result starts a new analysis with the changed options.
            if (Filters.ShowDialog() == DialogResult.OK)
                RerunAnalysis();
        }

        /// <summary>
        /// With keepFilters false it asks for stake and table size through a new dialog and stops
        /// on cancel; with true it goes straight to the analysis.
        /// </summary>
        private void RunAnalysis(bool keepFilters)
        {
            if (!keepFilters)
            {
                _runAnalysisPopup = new FilterDialog(Filters);
                if (_runAnalysisPopup.ShowDialog() != DialogResult.OK)
                    return;
            }
            StartAnalysis(null, false);
        }

        /// <summary>
        /// Rebuilds the grid from the given hands, one row per hand, writing cells in the column
        /// order set up in InitializeComponent.
        /// </summary>
        private void FillHandRows(List<PlayerHandStats> allHands)
        {
            resultGv.Rows.Clear();
            Logger.Log("Hands: " + allHands.Count.ToString());
            try
            {
                Image holeCards = null;
                Image winnerCards, flopCards, riverCard, turnCard;
                foreach (PlayerHandStats stats in allHands)
                {
                    IHM2PlayerHand hand = stats.sourceHand;
                    // Hole cards are read as exactly two values. Winner and flop cards fall back
                    // to an empty array when they are missing or not of the expected length.
                    holeCards = PlayerHandStats.RenderHand(new string[] { hand.HoleCardsAsIntArray[0].ToString(), hand.HoleCardsAsIntArray[1].ToString() });
                    winnerCards = PlayerHandStats.RenderHand(hand.WinningHoleCards != null && hand.WinningHoleCards.Length == 2 ? new string[] { hand.WinningHoleCards[0].ToString(), hand.WinningHoleCards[1].ToString() } : new string[0]);
                    flopCards = PlayerHandStats.RenderHand(hand.FlopCardsAsIntArray != null && hand.FlopCardsAsIntArray.Length == 3 ? new string[] { hand.FlopCardsAsIntArray[0].ToString(), hand.FlopCardsAsIntArray[1].ToString(), hand.FlopCardsAsIntArray[2].ToString() } : new string[0]);
                    riverCard = PlayerHandStats.RenderHand(new string[] { hand.RiverCard.ToString() });
                    turnCard = PlayerHandStats.RenderHand(new string[] { hand.TurnCard.ToString() });

                    // Preflop situation as a short caption; values not listed give an empty cell.
                    string facing = "";
                    switch (hand.PreflopActionFacingPlayer)
                    {
                        case PreflopActionFacingPlayerType.FourBet:
                            facing = "Facing 4-Bet+";
                            break;
                        case PreflopActionFacingPlayerType.Raiser:
                            facing = "1 Raiser";
                            break;
                        case PreflopActionFacingPlayerType.RaiserPlusCallers:
                            facing = "Raiser + Callers";
                            break;
                        case PreflopActionFacingPlayerType.TwoOrMoreRaisers:
                            facing = "Facing 3-Bet";
                            break;
                        case PreflopActionFacingPlayerType.Unopened:
                            facing = "Unopened";
                            break;
                        default:
                            facing = "";
                            break;
                    }

                    // Position abbreviation from PlayerHandStats.GetPosition; positions not listed
                    // give an empty cell.
                    string position = "";
                    switch (PlayerHandStats.GetPosition(hand))
                    {
                        case PositionType.BigBlind:
                            position = "BB";
                            break;
                        case PositionType.Button:
                            position = "BTN";
                            break;
                        case PositionType.Cutoff:
                            position = "CO";
                            break;
                        case PositionType.EarlyPosition:
                            position = "EP";
                            break;
                        case PositionType.MiddlePosition:
                            position = "MP";
                            break;
                        case PositionType.SmallBlind:
                            position = "SB";
                            break;
                        default:
                            position = "";
                            break;
                    }

                    // The amount in big blinds is net won divided by the big blind size. The EV
                    // difference is turned from cents to units and rounded to 2 places, so 1234
                    // becomes 12.34.
                    int rowIndex = resultGv.Rows.Add(new object[] { hand.HandTimestamp, hand.GameTypeDescription, holeCards, hand.PreflopActionsString, flopCards, hand.FlopActionsString, turnCard, hand.TurnActionsString, riverCard, hand.RiverActionsString, hand.NetAmountWon, hand.NetAmountWon / hand.HandBigBlindSize, Math.Round((double)hand.EVDifferenceInCents / 100d, 2), position, facing, hand.Action, hand.StreetWentAllIn == StreetType.NoStreetType ? "" : hand.StreetWentAllIn.ToString(), hand.EVEquityString, hand.WinningPlayerName, winnerCards, hand.WinningPlayerNetAmountWon });
                    // Losing hands get a red row and a dark red amount; zero or positive results
                    // are green.
                    resultGv.Rows[rowIndex].DefaultCellStyle.BackColor = hand.NetAmountWon < decimal.Zero ? Color.FromArgb(247, 143, 143) : Color.FromArgb(170, 215, 189);
                    resultGv.Rows[rowIndex].Cells["colNetWon"].Style.ForeColor = hand.NetAmountWon < decimal.Zero ? Color.DarkRed : Color.DarkGreen;
                    // Kept for double-click replay.
                    resultGv.Rows[rowIndex].Tag = hand;
                    resultGv.Rows[rowIndex].Selected = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure stops filling, keeps the rows already added, restores the cursor and
                // reports the error.
                this.Cursor = Cursors.Default;
                ErrorReporter.Report(ex, "Error displaying hands");
            }
        }

        /// <summary>
        /// Appends one result control below the current stack. The first goes at 0, and later ones
        /// go 5 pixels under the panel's height. With a panel height of 80 the new control sits at
        /// 85, and the panel then grows to its bottom.
        /// </summary>
        private void AppendResultRow(ActionCandidate filter)
        {
            UCStep8FilterResult result = new UCStep8FilterResult(filter);
            if (filtersResult.Height == 0)
                result.Location = new Point(0, 0);
            else
                result.Location = new Point(0, filtersResult.Height + 5);
            filtersResult.Controls.Add(result);
            // Wires relayout on expand or collapse, and grid filling on click.
            result.ExpandedChanged += new EventHandler(FilterResult_ExpandedChanged);
            result.FilterClicked += new EventHandler(FilterResult_FilterClicked);
            filtersResult.Height = result.Bottom;
            UpdateFiltersScrollBar();
        }

        /// <summary>
        /// Starts from a disabled bar with an empty range. When the stack is taller than the
        /// viewport, the range covers the overflow: 500 pixels of content in a 381-pixel viewport
        /// gives a maximum of 119. Otherwise the bar is enabled again only while the stack is still
        /// scrolled up.
        /// </summary>
        private void UpdateFiltersScrollBar()
        {
            filtersScrollBar.Minimum = filtersScrollBar.Maximum = 0;
            filtersScrollBar.Enabled = false;
            if (filtersResult.Height > filtersContainerPnl.Height)
            {
                filtersScrollBar.Minimum = 0;
                filtersScrollBar.Maximum = filtersResult.Height - filtersContainerPnl.Height;
                filtersScrollBar.Enabled = true;
                return;
            }
            if (filtersResult.Top < 0)
            {
                filtersScrollBar.Minimum = -1 * filtersResult.Top;
                filtersScrollBar.Maximum = filtersResult.Height - filtersContainerPnl.Height;
                filtersScrollBar.Enabled = true;
            }
        }

        /// <summary>
        /// Collects result controls in Controls order, which is the order they were appended.
        /// </summary>
        private List<UCStep8FilterResult> GetFilterResultControls()
        {
            List<UCStep8FilterResult> results = new List<UCStep8FilterResult>();
            foreach (Control control in filtersResult.Controls)
            {
                if (control is UCStep8FilterResult)
                    results.Add(control as UCStep8FilterResult);
            }
            return results;
        }

        internal void OnStakeChanged(Stake playerStake, bool exclude, DisplayOptions options)
        {
        }

        /// <summary>
        /// Runs a full analysis over all hands (-1) from the header's arguments, without a dialog.
        /// Its exclude argument goes into the exclude2 slot, and the first exclude slot is fixed to
        /// false. StartAnalysis catches its own errors, so the flag is cleared once it returns.
        /// </summary>
        internal void AnalyzeStake(Stake playerStake, string opponentName, bool exclude, bool ev, bool winningsOnly, DateTime from, DateTime to)
        {
            _firstPhaseAnalysis = true;
            StartAnalysis(null, false, playerStake, false, ev, winningsOnly, opponentName, exclude, from, to, -1);
            _firstPhaseAnalysis = false;
        }

        private void StartAnalysis(List<List<ActionCandidate>> savedData, bool postHandAnalysis)
        {
            // -1 means all hands. 10k is checked by default. The table size chosen in the dialog
            // takes the place of the header's 6-max flag that AnalyzeStake passes.
            int handCount = rb10k.GetChecked() ? 10000 : rb50k.GetChecked() ? 50000 : rb100k.GetChecked() ? 100000 : -1;
            // Slot mapping: ExcludeVillain fills exclude, a table-size index of 0 fills ev,
            // Filters.CashGamesOnly fills winningsOnly, Filters.PlayerName fills opponentName and
            // Filters.AllDates fills exclude2. For example, rb50k alone checked gives a hand count
            // of 50000.
            StartAnalysis(savedData, postHandAnalysis, _runAnalysisPopup.SelectedStake,
                                        _runAnalysisPopup.ExcludeVillain, _runAnalysisPopup.TableSizeComboBox.SelectedIndex == 0, Filters.CashGamesOnly,
                                        Filters.PlayerName, Filters.AllDates,
                                        Filters.FromDate, Filters.ToDate, handCount);

        }

        /// <summary>
        /// Clears old results, selects hands and gathers groups stage by stage into the combo Tag.
        /// It then draws the overall gauge and selects a stage to trigger the result display. With
        /// postHandAnalysis true, groups come from savedData instead of being computed, and the
        /// progress panel, report export and header update are skipped.
        /// </summary>
        private void StartAnalysis(List<List<ActionCandidate>> savedData, bool postHandAnalysis, Stake playerStake, bool exclude, bool ev, bool winningsOnly, string opponentName, bool exclude2, DateTime from, DateTime to, int handCount)
        {
            try
            {
                #region DEV log
                // Removing the handler before adding it keeps the subscription made on Load from
                // turning into two.
                Logger.LogAdvanced("Reset event handler");
                #endregion

                //Reset event handler
                ActionCandidate.Changed -= OnStep8_AllAnalysisProgress;
                #region DEV log
                Logger.LogAdvanced("Add event handler");
                #endregion
                //Add event handler
                ActionCandidate.Changed += OnStep8_AllAnalysisProgress;

                if (!postHandAnalysis)
                {
                    InitializeAnalysisPopup();
                }
                this.Cursor = Cursors.WaitCursor;
                ClearHandRows();
                InitializeFilters();


                double winnings = 0;
                double hands = 0;

                // The selection is stored in the shared PTData.FilteredSelectedHands for the
                // grouping loop and set back to null on both success and failure.
                PTData.FilteredSelectedHands = HandSelector.SelectHands(ev, winningsOnly, !ev, exclude2, from, to, opponentName, playerStake, handCount, PTData.SelectedPlayerHands);
                try
                {
                    //Process filter results
                    for (int i = 0; i <= 3; i++)
                    {
                        // Without a registration only stage 0 is processed, and the other stage
                        // lists stay empty.
                        if (!LicenseState.Registered && i > 0)
                            break;
                        foreach (ActionCandidate filter in postHandAnalysis ? savedData[i] : ActionCandidate.GetGroupsByStage(i, playerStake, exclude, ev, winningsOnly, opponentName, exclude2, from, to, handCount))
                        {
                            // Groups with no hands and no hand ids are skipped, so they neither
                            // appear nor count toward the average.
                            if (filter == null || (filter.Actions.Count == 0 && (filter.HandIds == null || filter.HandIds.Count == 0)))
                                continue;

                            //Store filter result
                            ((((cmbFilterResults.Tag as object[])[1]) as List<List<ActionCandidate>>)[i]).Add(filter);
                            // These totals feed the overall average: groups with TotalEquity 100
                            // and 50 and EquityCount 2 and 1 give 150/3 = 50; with no counts the
                            // average is 0.
                            winnings += filter.TotalEquity;
                            hands += filter.EquityCount;
                        }
                    }
                    PTData.FilteredSelectedHands = null;
                }
                catch (Exception ex)
                {
                    PTData.FilteredSelectedHands = null;
                    // Rethrown to the outer catch, which reports it; the progress panel is still
                    // hidden afterwards.
                    throw ex;
                }

                //Store into combo tag array
                double avgpost = (hands == 0 ? 0 : winnings / hands);
                (cmbFilterResults.Tag as object[])[0] = avgpost;


                //Create equity chart
                CreateAllInEquityChart(avgpost);

                this.Cursor = Cursors.Default;

                //Set combo selection to force color circle displayed.

                List<List<ActionCandidate>> filterData = (cmbFilterResults.Tag as object[])[1] as List<List<ActionCandidate>>;
                if (!postHandAnalysis)
                {
                    // Report export and the step state update happen only for a fresh analysis.
                    LeakReportExporter.ExportReport(filterData, ev, winningsOnly, exclude, playerStake, exclude2, handCount, from, to, opponentName);
                    UCHeader.Instance.UpdateStepState(false, 8, false);
                }
                // Setting -1 first forces SelectedIndexChanged even when the new index equals the
                // old one. The first non-empty stage is then chosen, or 0 if all are empty: counts
                // of 0, 3, 0, 1 select index 1.
                cmbFilterResults.SelectedIndex = -1;
                cmbFilterResults.SelectedIndex = filterData[0].Count > 0 ? 0 : (filterData[1].Count > 0 ? 1 : (filterData[2].Count > 0 ? 2 : (filterData[3].Count > 0 ? 3 : 0)));
            }
            catch (Exception err)
            {
                ErrorReporter.Report(err);
            }
            // Runs after success and after a reported error, hiding the progress panel and
            // restoring the cursor.
            HidePopupAnalysisProgress();
        }

        private void ComboFilterResults_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void ComboFilterResults_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Resets the shared options; results already shown stay until the next run.
        /// </summary>
        internal void ResetFilters()
        {
            Filters.Reset();
        }

        /// <summary>
        /// Returns the hands behind one exported leak record. It rebuilds the hand selection from
        /// the record's stake and the exporter's header, regroups all four stages with no licence
        /// check, and keeps the hands of every group that shares a message key with the record's
        /// violations. record.context must hold the LeakReportExporter whose header is read.
        /// </summary>
        internal static List<IHM2PlayerHand> GetFilteredHands(LeakRecord record)
        {
            LeakReportExporter exporter = record.context as LeakReportExporter;
            List<PlayerHandStats> hands = new List<PlayerHandStats>();

            // record.isSuited fills the ev slot, its negation fills the next slot, and the
            // header's CashGamesOnly fills winningsOnly; the shared selection is cleared again
            // before returning or rethrowing.
            PTData.FilteredSelectedHands = HandSelector.SelectHands(record.isSuited, exporter.Header.CashGamesOnly, !record.isSuited, false, exporter.Header.FromDate, exporter.Header.ToDate, exporter.Header.PlayerName, record.stake, exporter.Header.HandCount, PTData.SelectedPlayerHands);
            try
            {
                //Process filter results
                for (int i = 0; i <= 3; i++)
                    foreach (ActionCandidate target in ActionCandidate.GetGroupsByStage(i, record.stake, false, record.isSuited, exporter.Header.CashGamesOnly, exporter.Header.PlayerName, exporter.Header.AllDates, exporter.Header.FromDate, exporter.Header.ToDate, exporter.Header.HandCount))
                    {
                        if (target == null || (target.Actions.Count == 0 && (target.HandIds == null || target.HandIds.Count == 0)))
                            continue;

                        bool stilldone = false;

                        // Once one message key matches a violation key, the remaining messages of
                        // that group are skipped.
                        foreach (KeyValuePair<string, string[]> tag in target.Messages)
                        {
                            foreach (KeyValuePair<string, string[]> filterTag in record.violations)
                            {
                                if (filterTag.Key.Equals(tag.Key))
                                {
                                    hands.AddRange(target.Actions);
                                    stilldone = true;
                                }
                            }

                            if (stilldone)
                                break;
                        }
                    }

                // Unwraps each PlayerHandStats to its source hand.
                List<IHM2PlayerHand> retHands = new List<IHM2PlayerHand>();
                foreach (var hand in hands)
                    retHands.Add(hand.sourceHand);

                PTData.FilteredSelectedHands = null;
                return retHands;
            }
            catch (Exception ex)
            {
                PTData.FilteredSelectedHands = null;
                throw ex;
            }
        }

        /// <summary>
        /// Disposes the component container, which owns the tool tip, along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. A fixed left area 780 pixels wide splits into the replayer panel (546
        /// high) above the hand grid. The right side panel holds the hand-count toggles, Run
        /// Analysis button, equity gauge, leaks banner, stage combo and the scrolling results
        /// viewport. The grid's column order fixes the cell order FillHandRows writes, and the
        /// combo's item order (Preflop, Flop, Turn, River) fixes the stage index used everywhere
        /// else.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle holeCardsStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UCStep8));
            DataGridViewCellStyle flopStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle turnStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle riverStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle netWonStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle netWonBBStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle evDiffStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle equityStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle winnerCardsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle winnerNetWonStyle = new DataGridViewCellStyle();
            mainSplitContainer = new SplitContainer();
            leftSplitContainer = new SplitContainer();
            mainStep8Pnl = new PanelEx();
            analysisProgressPnl = new PanelEx();
            lblAnalysisProgress = new Label();
            analysisInicatorPb = new ProgressBarX();
            zedGraphSpeedo = new ZedGraphControl();
            resultGv = new ResultsGrid();
            colDate = new DataGridViewTextBoxColumn();
            colGame = new DataGridViewTextBoxColumn();
            colHoleCards = new DataGridViewImageColumn();
            colPreflopActions = new DataGridViewTextBoxColumn();
            colFlop = new DataGridViewImageColumn();
            colFlopActions = new DataGridViewTextBoxColumn();
            colTurn = new DataGridViewImageColumn();
            colTurnActions = new DataGridViewTextBoxColumn();
            colRiver = new DataGridViewImageColumn();
            colRiverActions = new DataGridViewTextBoxColumn();
            colNetWon = new DataGridViewTextBoxColumn();
            colNetWonBB = new DataGridViewTextBoxColumn();
            colEVDiff = new DataGridViewTextBoxColumn();
            colPosition = new DataGridViewTextBoxColumn();
            colFacingAction = new DataGridViewTextBoxColumn();
            colAction = new DataGridViewTextBoxColumn();
            colAllInStreet = new DataGridViewTextBoxColumn();
            colEquity = new DataGridViewTextBoxColumn();
            colWinner = new DataGridViewTextBoxColumn();
            colWinnerCards = new DataGridViewImageColumn();
            colWinnerNetWon = new DataGridViewTextBoxColumn();
            sidePnl = new PanelEx();
            rb100k = new ToggleCheckBox();
            lbl100k = new Label();
            lbl50k = new Label();
            lbl10k = new Label();
            filtersContainerPnl = new PanelEx();
            filtersScrollBar = new VScrollBarAdv();
            filtersResult = new Panel();
            filterComboPnl = new PanelEx();
            imgStarCircle = new PictureBox();
            cmbFilterResults = new ComboBoxEx();
            ciPreflop = new ComboItem();
            ciFlop = new ComboItem();
            ciTurn = new ComboItem();
            ciRiver = new ComboItem();
            biggestLeaksPb = new PictureBox();
            sideSplitter = new Splitter();
            rbAllHands = new ToggleCheckBox();
            rb50k = new ToggleCheckBox();
            rb10k = new ToggleCheckBox();
            equityPnl = new PanelEx();
            lblEq = new Label();
            equityGaugePb = new PictureBox();
            EquityChartLabel = new Label();
            lblHandsTitle = new Label();
            btnRefreshAnalysis = new PanelEx();
            lblAllHands = new Label();
            styleManager = new StyleManager();
            toolTip = new ToolTip(components);
            ((ISupportInitialize)mainSplitContainer).BeginInit();
            mainSplitContainer.Panel1.SuspendLayout();
            mainSplitContainer.Panel2.SuspendLayout();
            mainSplitContainer.SuspendLayout();
            ((ISupportInitialize)leftSplitContainer).BeginInit();
            leftSplitContainer.Panel1.SuspendLayout();
            leftSplitContainer.Panel2.SuspendLayout();
            leftSplitContainer.SuspendLayout();
            mainStep8Pnl.SuspendLayout();
            analysisProgressPnl.SuspendLayout();
            ((ISupportInitialize)resultGv).BeginInit();
            sidePnl.SuspendLayout();
            filtersContainerPnl.SuspendLayout();
            filterComboPnl.SuspendLayout();
            ((ISupportInitialize)imgStarCircle).BeginInit();
            ((ISupportInitialize)biggestLeaksPb).BeginInit();
            equityPnl.SuspendLayout();
            ((ISupportInitialize)equityGaugePb).BeginInit();
            this.SuspendLayout();
            // 
            // mainSplitContainer
            // 
            mainSplitContainer.Dock = DockStyle.Fill;
            mainSplitContainer.FixedPanel = FixedPanel.Panel1;
            mainSplitContainer.IsSplitterFixed = true;
            mainSplitContainer.Location = new Point(0, 0);
            mainSplitContainer.Name = "mainSplitContainer";
            mainSplitContainer.Panel1.Controls.Add(leftSplitContainer);
            mainSplitContainer.Panel2.Controls.Add(sidePnl);
            mainSplitContainer.Size = new Size(978, 663);
            mainSplitContainer.SplitterDistance = 780;
            mainSplitContainer.SplitterWidth = 1;
            mainSplitContainer.TabIndex = 99999;
            mainSplitContainer.TabStop = false;
            // 
            // leftSplitContainer
            // 
            leftSplitContainer.Dock = DockStyle.Fill;
            leftSplitContainer.FixedPanel = FixedPanel.Panel1;
            leftSplitContainer.IsSplitterFixed = true;
            leftSplitContainer.Location = new Point(0, 0);
            leftSplitContainer.Name = "leftSplitContainer";
            leftSplitContainer.Orientation = Orientation.Horizontal;
            leftSplitContainer.Panel1.Controls.Add(mainStep8Pnl);
            leftSplitContainer.Panel2.Controls.Add(resultGv);
            leftSplitContainer.Size = new Size(780, 663);
            leftSplitContainer.SplitterDistance = 546;
            leftSplitContainer.SplitterWidth = 1;
            leftSplitContainer.TabIndex = 9999;
            leftSplitContainer.TabStop = false;
            // 
            // mainStep8Pnl
            // 
            mainStep8Pnl.CanvasColor = SystemColors.Control;
            mainStep8Pnl.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            mainStep8Pnl.Controls.Add(analysisProgressPnl);
            mainStep8Pnl.Controls.Add(zedGraphSpeedo);
            mainStep8Pnl.Dock = DockStyle.Fill;
            mainStep8Pnl.Location = new Point(0, 0);
            mainStep8Pnl.Name = "mainStep8Pnl";
            mainStep8Pnl.Size = new Size(780, 546);
            mainStep8Pnl.Style.Alignment = StringAlignment.Center;
            mainStep8Pnl.Style.BackColor1.Color = Color.Black;
            mainStep8Pnl.Style.BackColor2.Color = Color.Black;
            mainStep8Pnl.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            mainStep8Pnl.Style.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            mainStep8Pnl.Style.ForeColor.Color = Color.White;
            mainStep8Pnl.Style.GradientAngle = 90;
            mainStep8Pnl.TabIndex = 0;
            mainStep8Pnl.Text = "";
            // 
            // analysisProgressPnl
            // 
            analysisProgressPnl.CanvasColor = SystemColors.Control;
            analysisProgressPnl.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            analysisProgressPnl.Controls.Add(lblAnalysisProgress);
            analysisProgressPnl.Controls.Add(analysisInicatorPb);
            analysisProgressPnl.Dock = DockStyle.Fill;
            analysisProgressPnl.Location = new Point(0, 0);
            analysisProgressPnl.Name = "analysisProgressPnl";
            analysisProgressPnl.Size = new Size(780, 546);
            analysisProgressPnl.Style.Alignment = StringAlignment.Center;
            analysisProgressPnl.Style.BackColor1.Color = Color.Black;
            analysisProgressPnl.Style.BackColor2.Color = Color.FromArgb(46, 44, 45);
            analysisProgressPnl.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            analysisProgressPnl.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            analysisProgressPnl.Style.GradientAngle = 120;
            analysisProgressPnl.TabIndex = 31;
            analysisProgressPnl.Visible = false;
            // 
            // lblAnalysisProgress
            // 
            lblAnalysisProgress.Font = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblAnalysisProgress.ForeColor = Color.WhiteSmoke;
            lblAnalysisProgress.Location = new Point(3, 222);
            lblAnalysisProgress.Name = "lblAnalysisProgress";
            lblAnalysisProgress.Size = new Size(726, 34);
            lblAnalysisProgress.TabIndex = 1;
            lblAnalysisProgress.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // analysisInicatorPb
            // 
            analysisInicatorPb.BackgroundStyle.Class = "";
            analysisInicatorPb.ChunkColor = Color.DarkRed;
            analysisInicatorPb.ChunkColor2 = Color.Red;
            analysisInicatorPb.Font = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            analysisInicatorPb.Location = new Point(244, 261);
            analysisInicatorPb.Name = "analysisInicatorPb";
            analysisInicatorPb.Size = new Size(291, 23);
            analysisInicatorPb.Style = eDotNetBarStyle.Office2000;
            analysisInicatorPb.TabIndex = 0;
            analysisInicatorPb.TextVisible = true;
            // 
            // zedGraphSpeedo
            // 
            zedGraphSpeedo.BackColor = Color.Transparent;
            zedGraphSpeedo.Font = new Font(FontFamily.GenericSansSerif, 20f, FontStyle.Regular, GraphicsUnit.Point, 0);
            zedGraphSpeedo.Location = new Point(0, 0);
            zedGraphSpeedo.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            zedGraphSpeedo.Name = "zedGraphSpeedo";
            zedGraphSpeedo.ScrollGrace = 0d;
            zedGraphSpeedo.ScrollMaxX = 0d;
            zedGraphSpeedo.ScrollMaxY = 0d;
            zedGraphSpeedo.ScrollMaxY2 = 0d;
            zedGraphSpeedo.ScrollMinX = 0d;
            zedGraphSpeedo.ScrollMinY = 0d;
            zedGraphSpeedo.ScrollMinY2 = 0d;
            zedGraphSpeedo.Size = new Size(86, 47);
            zedGraphSpeedo.TabIndex = 49;
            zedGraphSpeedo.Visible = false;
            // 
            // resultGv
            // 
            resultGv.AllowUserToAddRows = false;
            resultGv.AllowUserToDeleteRows = false;
            resultGv.AllowUserToResizeColumns = false;
            resultGv.AllowUserToResizeRows = false;
            resultGv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            resultGv.BackgroundColor = SystemColors.ControlLightLight;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            resultGv.ColumnHeadersDefaultCellStyle = headerStyle;
            resultGv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resultGv.Columns.AddRange(new DataGridViewColumn[] { colDate, colGame, colHoleCards, colPreflopActions, colFlop, colFlopActions, colTurn, colTurnActions, colRiver, colRiverActions, colNetWon, colNetWonBB, colEVDiff, colPosition, colFacingAction, colAction, colAllInStreet, colEquity, colWinner, colWinnerCards, colWinnerNetWon });
            defaultStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultStyle.BackColor = SystemColors.Window;
            defaultStyle.Font = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            defaultStyle.ForeColor = SystemColors.ControlText;
            defaultStyle.SelectionBackColor = SystemColors.Highlight;
            defaultStyle.SelectionForeColor = SystemColors.ControlText;
            defaultStyle.WrapMode = DataGridViewTriState.False;
            resultGv.DefaultCellStyle = defaultStyle;
            resultGv.Dock = DockStyle.Fill;
            resultGv.GridColor = Color.FromArgb(169, 181, 205);
            resultGv.HighlightSelectedColumnHeaders = false;
            resultGv.Location = new Point(0, 0);
            resultGv.MultiSelect = false;
            resultGv.Name = "resultGv";
            resultGv.ReadOnly = true;
            resultGv.RowHeadersVisible = false;
            rowsStyle.SelectionBackColor = Color.Red;
            resultGv.RowsDefaultCellStyle = rowsStyle;
            resultGv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            resultGv.Size = new Size(780, 116);
            resultGv.TabIndex = 43;
            resultGv.CellDoubleClick += new DataGridViewCellEventHandler(resultGv_CellDoubleClick);
            // 
            // colDate
            // 
            colDate.DataPropertyName = "HandTimestamp";
            colDate.HeaderText = "Date";
            colDate.Name = "colDate";
            colDate.ReadOnly = true;
            colDate.Width = 55;
            // 
            // colGame
            // 
            colGame.DataPropertyName = "GameTypeDescription";
            colGame.HeaderText = "Game";
            colGame.Name = "colGame";
            colGame.ReadOnly = true;
            colGame.Width = 65;
            // 
            // colHoleCards
            // 
            colHoleCards.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            colHoleCards.DataPropertyName = "HoleCards";
            holeCardsStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            holeCardsStyle.NullValue = resources.GetObject("colHoleCards.DefaultCellStyle.NullValue");
            colHoleCards.DefaultCellStyle = holeCardsStyle;
            colHoleCards.HeaderText = "Hand";
            colHoleCards.Name = "colHoleCards";
            colHoleCards.ReadOnly = true;
            colHoleCards.Resizable = DataGridViewTriState.True;
            colHoleCards.SortMode = DataGridViewColumnSortMode.Automatic;
            colHoleCards.Width = 5;
            // 
            // colPreflopActions
            // 
            colPreflopActions.DataPropertyName = "PreflopActionsString";
            colPreflopActions.HeaderText = "";
            colPreflopActions.Name = "colPreflopActions";
            colPreflopActions.ReadOnly = true;
            colPreflopActions.Width = 19;
            // 
            // colFlop
            // 
            colFlop.DataPropertyName = "FlopCards";
            flopStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            flopStyle.NullValue = resources.GetObject("colFlop.DefaultCellStyle.NullValue");
            colFlop.DefaultCellStyle = flopStyle;
            colFlop.HeaderText = "Flop";
            colFlop.Name = "colFlop";
            colFlop.ReadOnly = true;
            colFlop.Resizable = DataGridViewTriState.True;
            colFlop.SortMode = DataGridViewColumnSortMode.Automatic;
            colFlop.Width = 52;
            // 
            // colFlopActions
            // 
            colFlopActions.DataPropertyName = "FlopActionsString";
            colFlopActions.HeaderText = "";
            colFlopActions.Name = "colFlopActions";
            colFlopActions.ReadOnly = true;
            colFlopActions.Width = 19;
            // 
            // colTurn
            // 
            colTurn.DataPropertyName = "TurnCard";
            turnStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            turnStyle.NullValue = resources.GetObject("colTurn.DefaultCellStyle.NullValue");
            colTurn.DefaultCellStyle = turnStyle;
            colTurn.FillWeight = 16f;
            colTurn.HeaderText = "Turn";
            colTurn.Name = "colTurn";
            colTurn.ReadOnly = true;
            colTurn.Resizable = DataGridViewTriState.True;
            colTurn.SortMode = DataGridViewColumnSortMode.Automatic;
            colTurn.Width = 54;
            // 
            // colTurnActions
            // 
            colTurnActions.DataPropertyName = "TurnActionsString";
            colTurnActions.HeaderText = "";
            colTurnActions.Name = "colTurnActions";
            colTurnActions.ReadOnly = true;
            colTurnActions.Width = 19;
            // 
            // colRiver
            // 
            colRiver.DataPropertyName = "RiverCard";
            riverStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            riverStyle.NullValue = resources.GetObject("colRiver.DefaultCellStyle.NullValue");
            colRiver.DefaultCellStyle = riverStyle;
            colRiver.FillWeight = 16f;
            colRiver.HeaderText = "River";
            colRiver.Name = "colRiver";
            colRiver.ReadOnly = true;
            colRiver.Resizable = DataGridViewTriState.True;
            colRiver.SortMode = DataGridViewColumnSortMode.Automatic;
            colRiver.Width = 57;
            // 
            // colRiverActions
            // 
            colRiverActions.DataPropertyName = "RiverActionsString";
            colRiverActions.HeaderText = "";
            colRiverActions.Name = "colRiverActions";
            colRiverActions.ReadOnly = true;
            colRiverActions.Width = 19;
            // 
            // colNetWon
            // 
            colNetWon.DataPropertyName = "NetAmountWon";
            netWonStyle.Format = "N2";
            colNetWon.DefaultCellStyle = netWonStyle;
            colNetWon.HeaderText = "$";
            colNetWon.Name = "colNetWon";
            colNetWon.ReadOnly = true;
            colNetWon.Width = 38;
            // 
            // colNetWonBB
            // 
            colNetWonBB.DataPropertyName = "NetAmountWonBB";
            netWonBBStyle.Format = "N2";
            colNetWonBB.DefaultCellStyle = netWonBBStyle;
            colNetWonBB.HeaderText = "BB";
            colNetWonBB.Name = "colNetWonBB";
            colNetWonBB.ReadOnly = true;
            colNetWonBB.Width = 49;
            // 
            // colEVDiff
            // 
            colEVDiff.DataPropertyName = "EVDifference";
            evDiffStyle.Format = "N2";
            colEVDiff.DefaultCellStyle = evDiffStyle;
            colEVDiff.HeaderText = "EV Diff";
            colEVDiff.Name = "colEVDiff";
            colEVDiff.ReadOnly = true;
            colEVDiff.Width = 74;
            // 
            // colPosition
            // 
            colPosition.DataPropertyName = "Position";
            colPosition.HeaderText = "Pos";
            colPosition.Name = "colPosition";
            colPosition.ReadOnly = true;
            colPosition.Width = 50;
            // 
            // colFacingAction
            // 
            colFacingAction.DataPropertyName = "PreflopActionFacingPlayer";
            colFacingAction.HeaderText = "Facing Action";
            colFacingAction.Name = "colFacingAction";
            colFacingAction.ReadOnly = true;
            // 
            // colAction
            // 
            colAction.DataPropertyName = "Action";
            colAction.HeaderText = "Action";
            colAction.Name = "colAction";
            colAction.ReadOnly = true;
            colAction.Width = 62;
            // 
            // colAllInStreet
            // 
            colAllInStreet.DataPropertyName = "StreetWentAllIn";
            colAllInStreet.HeaderText = "All-In";
            colAllInStreet.Name = "colAllInStreet";
            colAllInStreet.ReadOnly = true;
            colAllInStreet.Width = 55;
            // 
            // colEquity
            // 
            colEquity.DataPropertyName = "EVEquityString";
            equityStyle.Format = "N2";
            equityStyle.NullValue = "-";
            colEquity.DefaultCellStyle = equityStyle;
            colEquity.HeaderText = "Equity";
            colEquity.Name = "colEquity";
            colEquity.ReadOnly = true;
            colEquity.Width = 72;
            // 
            // colWinner
            // 
            colWinner.DataPropertyName = "WinningPlayerName";
            colWinner.HeaderText = "Winner";
            colWinner.Name = "colWinner";
            colWinner.ReadOnly = true;
            colWinner.Width = 66;
            // 
            // colWinnerCards
            // 
            colWinnerCards.DataPropertyName = "WinningHoleCards";
            winnerCardsStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            winnerCardsStyle.NullValue = resources.GetObject("colWinnerCards.DefaultCellStyle.NullValue");
            colWinnerCards.DefaultCellStyle = winnerCardsStyle;
            colWinnerCards.HeaderText = "Cards";
            colWinnerCards.Name = "colWinnerCards";
            colWinnerCards.ReadOnly = true;
            colWinnerCards.Resizable = DataGridViewTriState.True;
            colWinnerCards.SortMode = DataGridViewColumnSortMode.Automatic;
            colWinnerCards.Width = 59;
            // 
            // colWinnerNetWon
            // 
            colWinnerNetWon.DataPropertyName = "WinningPlayerNetAmountWon";
            winnerNetWonStyle.Format = "N2";
            winnerNetWonStyle.NullValue = "-";
            colWinnerNetWon.DefaultCellStyle = winnerNetWonStyle;
            colWinnerNetWon.HeaderText = "Won";
            colWinnerNetWon.Name = "colWinnerNetWon";
            colWinnerNetWon.ReadOnly = true;
            colWinnerNetWon.Width = 64;
            // 
            // sidePnl
            // 
            sidePnl.CanvasColor = SystemColors.Control;
            sidePnl.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            sidePnl.Controls.Add(rb100k);
            sidePnl.Controls.Add(lbl100k);
            sidePnl.Controls.Add(lbl50k);
            sidePnl.Controls.Add(lbl10k);
            sidePnl.Controls.Add(filtersContainerPnl);
            sidePnl.Controls.Add(filterComboPnl);
            sidePnl.Controls.Add(biggestLeaksPb);
            sidePnl.Controls.Add(sideSplitter);
            sidePnl.Controls.Add(rbAllHands);
            sidePnl.Controls.Add(rb50k);
            sidePnl.Controls.Add(rb10k);
            sidePnl.Controls.Add(equityPnl);
            sidePnl.Controls.Add(lblHandsTitle);
            sidePnl.Controls.Add(btnRefreshAnalysis);
            sidePnl.Controls.Add(lblAllHands);
            sidePnl.Dock = DockStyle.Fill;
            sidePnl.Location = new Point(0, 0);
            sidePnl.Name = "sidePnl";
            sidePnl.Size = new Size(197, 663);
            sidePnl.Style.Alignment = StringAlignment.Center;
            sidePnl.Style.BackColor1.Color = Color.Transparent;
            sidePnl.Style.BackColor2.Color = Color.Transparent;
            sidePnl.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            sidePnl.Style.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            sidePnl.Style.ForeColor.Color = Color.White;
            sidePnl.Style.GradientAngle = 50;
            sidePnl.TabIndex = 1;
            // 
            // rb100k
            // 
            rb100k.SetChecked(false);
            rb100k.Location = new Point(105, 36);
            rb100k.Name = "rb100k";
            rb100k.Size = new Size(12, 12);
            rb100k.TabIndex = 21;
            // 
            // lbl100k
            // 
            lbl100k.AutoSize = true;
            lbl100k.Font = new Font(FontFamily.GenericSansSerif, 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lbl100k.ForeColor = Color.Black;
            lbl100k.Location = new Point(116, 35);
            lbl100k.Name = "lbl100k";
            lbl100k.Size = new Size(36, 13);
            lbl100k.TabIndex = 29;
            lbl100k.Text = "100k";
            // 
            // lbl50k
            // 
            lbl50k.AutoSize = true;
            lbl50k.Font = new Font(FontFamily.GenericSansSerif, 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lbl50k.ForeColor = Color.Black;
            lbl50k.Location = new Point(68, 35);
            lbl50k.Name = "lbl50k";
            lbl50k.Size = new Size(29, 13);
            lbl50k.TabIndex = 28;
            lbl50k.Text = "50k";
            // 
            // lbl10k
            // 
            lbl10k.AutoSize = true;
            lbl10k.Font = new Font(FontFamily.GenericSansSerif, 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lbl10k.ForeColor = Color.Black;
            lbl10k.Location = new Point(19, 35);
            lbl10k.Name = "lbl10k";
            lbl10k.Size = new Size(29, 13);
            lbl10k.TabIndex = 27;
            lbl10k.Text = "10k";
            // 
            // filtersContainerPnl
            // 
            filtersContainerPnl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            filtersContainerPnl.CanvasColor = SystemColors.Control;
            filtersContainerPnl.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            filtersContainerPnl.Controls.Add(filtersScrollBar);
            filtersContainerPnl.Controls.Add(filtersResult);
            filtersContainerPnl.Location = new Point(5, 282);
            filtersContainerPnl.Name = "filtersContainerPnl";
            filtersContainerPnl.Size = new Size(190, 381);
            filtersContainerPnl.Style.Alignment = StringAlignment.Center;
            filtersContainerPnl.Style.BackColor1.Color = Color.FromArgb(62, 61, 62);
            filtersContainerPnl.Style.BackColor2.Color = Color.FromArgb(46, 44, 45);
            filtersContainerPnl.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            filtersContainerPnl.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            filtersContainerPnl.Style.GradientAngle = 120;
            filtersContainerPnl.TabIndex = 26;
            // 
            // filtersScrollBar
            // 
            filtersScrollBar.Appearance = eScrollBarAppearance.ApplicationScroll;
            filtersScrollBar.Dock = DockStyle.Right;
            filtersScrollBar.LargeChange = 1;
            filtersScrollBar.Location = new Point(170, 0);
            filtersScrollBar.Name = "filtersScrollBar";
            filtersScrollBar.Size = new Size(20, 381);
            filtersScrollBar.TabIndex = 44;
            filtersScrollBar.Scroll += new ScrollEventHandler(filtersScrollBar_Scroll);
            // 
            // filtersResult
            // 
            filtersResult.BackColor = Color.Transparent;
            filtersResult.Location = new Point(0, 0);
            filtersResult.Name = "filtersResult";
            filtersResult.Size = new Size(182, 0);
            filtersResult.TabIndex = 45;
            // 
            // filterComboPnl
            // 
            filterComboPnl.CanvasColor = SystemColors.Control;
            filterComboPnl.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            filterComboPnl.Controls.Add(imgStarCircle);
            filterComboPnl.Controls.Add(cmbFilterResults);
            filterComboPnl.Location = new Point(5, 214);
            filterComboPnl.Name = "filterComboPnl";
            filterComboPnl.Size = new Size(190, 62);
            filterComboPnl.Style.Alignment = StringAlignment.Center;
            filterComboPnl.Style.BackColor1.Color = Color.Black;
            filterComboPnl.Style.BackColor2.Color = Color.FromArgb(46, 44, 45);
            filterComboPnl.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            filterComboPnl.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            filterComboPnl.Style.GradientAngle = 120;
            filterComboPnl.TabIndex = 25;
            // 
            // imgStarCircle
            // 
            imgStarCircle.BackColor = Color.Transparent;
            imgStarCircle.Image = LeakBuster2._5.Properties.Resources.grade_circled_a_plus_pt_res;
            imgStarCircle.Location = new Point(136, 17);
            imgStarCircle.Name = "imgStarCircle";
            imgStarCircle.Size = new Size(47, 32);
            imgStarCircle.SizeMode = PictureBoxSizeMode.StretchImage;
            imgStarCircle.TabIndex = 17;
            imgStarCircle.TabStop = false;
            imgStarCircle.Visible = false;
            // 
            // cmbFilterResults
            // 
            cmbFilterResults.DisplayMember = "Text";
            cmbFilterResults.DrawMode = DrawMode.OwnerDrawFixed;
            cmbFilterResults.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbFilterResults.FocusHighlightColor = Color.DarkRed;
            cmbFilterResults.FormattingEnabled = true;
            cmbFilterResults.ItemHeight = 14;
            cmbFilterResults.Items.AddRange(new object[] { ciPreflop, ciFlop, ciTurn, ciRiver });
            cmbFilterResults.Location = new Point(8, 24);
            cmbFilterResults.Name = "cmbFilterResults";
            cmbFilterResults.Size = new Size(122, 20);
            cmbFilterResults.Style = eDotNetBarStyle.StyleManagerControlled;
            cmbFilterResults.TabIndex = 16;
            cmbFilterResults.SelectedIndexChanged += new EventHandler(cmbFilterResults_SelectedIndexChanged);
            // 
            // combo items
            // 
            ciPreflop.Text = "Preflop";
            ciFlop.Text = "Flop";
            ciTurn.Text = "Turn";
            ciRiver.Text = "River";
            // 
            // biggestLeaksPb
            // 
            biggestLeaksPb.BackColor = Color.Transparent;
            biggestLeaksPb.Image = LeakBuster2._5.Properties.Resources.biggestLeaks1;
            biggestLeaksPb.Location = new Point(5, 165);
            biggestLeaksPb.Name = "biggestLeaksPb";
            biggestLeaksPb.Size = new Size(190, 49);
            biggestLeaksPb.SizeMode = PictureBoxSizeMode.StretchImage;
            biggestLeaksPb.TabIndex = 24;
            biggestLeaksPb.TabStop = false;
            // 
            // sideSplitter
            // 
            sideSplitter.BackColor = Color.Gray;
            sideSplitter.Location = new Point(0, 0);
            sideSplitter.Name = "sideSplitter";
            sideSplitter.Size = new Size(1, 663);
            sideSplitter.TabIndex = 23;
            sideSplitter.TabStop = false;
            // 
            // rbAllHands
            // 
            rbAllHands.SetChecked(false);
            rbAllHands.Location = new Point(159, 36);
            rbAllHands.Name = "rbAllHands";
            rbAllHands.Size = new Size(12, 12);
            rbAllHands.TabIndex = 22;
            // 
            // rb50k
            // 
            rb50k.SetChecked(false);
            rb50k.Location = new Point(56, 36);
            rb50k.Name = "rb50k";
            rb50k.Size = new Size(12, 12);
            rb50k.TabIndex = 20;
            // 
            // rb10k
            // 
            rb10k.SetChecked(true);
            rb10k.Location = new Point(7, 36);
            rb10k.Name = "rb10k";
            rb10k.Size = new Size(12, 12);
            rb10k.TabIndex = 19;
            // 
            // equityPnl
            // 
            equityPnl.CanvasColor = SystemColors.Control;
            equityPnl.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            equityPnl.Controls.Add(lblEq);
            equityPnl.Controls.Add(equityGaugePb);
            equityPnl.Controls.Add(EquityChartLabel);
            equityPnl.Location = new Point(5, 92);
            equityPnl.Name = "equityPnl";
            equityPnl.Size = new Size(190, 73);
            equityPnl.Style.Alignment = StringAlignment.Center;
            equityPnl.Style.BackColor1.Color = Color.Black;
            equityPnl.Style.BackColor2.Color = Color.FromArgb(46, 44, 45);
            equityPnl.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            equityPnl.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            equityPnl.Style.GradientAngle = 120;
            equityPnl.TabIndex = 18;
            // 
            // lblEq
            // 
            lblEq.Font = new Font(FontFamily.GenericSansSerif, 7f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblEq.ForeColor = Color.Green;
            lblEq.Location = new Point(97, 1);
            lblEq.Name = "lblEq";
            lblEq.Size = new Size(86, 16);
            lblEq.TabIndex = 16;
            lblEq.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // equityGaugePb
            // 
            equityGaugePb.BackColor = Color.Transparent;
            equityGaugePb.Location = new Point(97, 14);
            equityGaugePb.Name = "equityGaugePb";
            equityGaugePb.Size = new Size(86, 50);
            equityGaugePb.TabIndex = 15;
            equityGaugePb.TabStop = false;
            // 
            // EquityChartLabel
            // 
            EquityChartLabel.Font = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            EquityChartLabel.ForeColor = Color.White;
            EquityChartLabel.Location = new Point(9, 11);
            EquityChartLabel.Name = "EquityChartLabel";
            EquityChartLabel.Size = new Size(79, 51);
            EquityChartLabel.TabIndex = 14;
            EquityChartLabel.Text = "Average all-in equity";
            // 
            // lblHandsTitle
            // 
            lblHandsTitle.AutoSize = true;
            lblHandsTitle.Font = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblHandsTitle.ForeColor = Color.Black;
            lblHandsTitle.Location = new Point(6, 15);
            lblHandsTitle.Name = "lblHandsTitle";
            lblHandsTitle.Size = new Size(87, 15);
            lblHandsTitle.TabIndex = 13;
            lblHandsTitle.Text = "Last hands:";
            // 
            // btnRefreshAnalysis
            // 
            btnRefreshAnalysis.CanvasColor = SystemColors.Control;
            btnRefreshAnalysis.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            btnRefreshAnalysis.Location = new Point(5, 60);
            btnRefreshAnalysis.Name = "btnRefreshAnalysis";
            btnRefreshAnalysis.Size = new Size(190, 23);
            btnRefreshAnalysis.Style.Alignment = StringAlignment.Center;
            btnRefreshAnalysis.Style.BackColor1.Color = Color.FromArgb(187, 187, 162);
            btnRefreshAnalysis.Style.BackColor2.Color = Color.FromArgb(242, 241, 235);
            btnRefreshAnalysis.Style.Border = eBorderType.SingleLine;
            btnRefreshAnalysis.Style.BorderColor.Color = Color.FromArgb(146, 146, 118);
            btnRefreshAnalysis.Style.Font = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnRefreshAnalysis.Style.ForeColor.Color = Color.Black;
            btnRefreshAnalysis.Style.GradientAngle = 90;
            btnRefreshAnalysis.StyleMouseOver.Alignment = StringAlignment.Center;
            btnRefreshAnalysis.StyleMouseOver.BackColor1.Color = Color.FromArgb(155, 186, 237);
            btnRefreshAnalysis.StyleMouseOver.BackColor2.Color = Color.FromArgb(155, 186, 237);
            btnRefreshAnalysis.StyleMouseOver.Border = eBorderType.SingleLine;
            btnRefreshAnalysis.StyleMouseOver.BorderColor.Color = Color.FromArgb(49, 106, 197);
            btnRefreshAnalysis.TabIndex = 12;
            btnRefreshAnalysis.Text = "Run Analysis";
            btnRefreshAnalysis.Click += new EventHandler(btnRefreshAnalysis_Click);
            // 
            // lblAllHands
            // 
            lblAllHands.AutoSize = true;
            lblAllHands.Font = new Font(FontFamily.GenericSansSerif, 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblAllHands.ForeColor = Color.Black;
            lblAllHands.Location = new Point(170, 35);
            lblAllHands.Name = "lblAllHands";
            lblAllHands.Size = new Size(29, 13);
            lblAllHands.TabIndex = 30;
            lblAllHands.Text = "All";
            // 
            // styleManager
            // 
            styleManager.ManagerColorTint = Color.Black;
            styleManager.ManagerStyle = eStyle.Office2007VistaGlass;
            // 
            // UCStep8
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.Controls.Add(mainSplitContainer);
            this.Name = "UCStep8";
            this.Size = new Size(978, 663);
            this.Load += new EventHandler(UCStep3_Load);
            mainSplitContainer.Panel1.ResumeLayout(false);
            mainSplitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)mainSplitContainer).EndInit();
            mainSplitContainer.ResumeLayout(false);
            leftSplitContainer.Panel1.ResumeLayout(false);
            leftSplitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)leftSplitContainer).EndInit();
            leftSplitContainer.ResumeLayout(false);
            mainStep8Pnl.ResumeLayout(false);
            analysisProgressPnl.ResumeLayout(false);
            ((ISupportInitialize)resultGv).EndInit();
            sidePnl.ResumeLayout(false);
            sidePnl.PerformLayout();
            filtersContainerPnl.ResumeLayout(false);
            filterComboPnl.ResumeLayout(false);
            ((ISupportInitialize)imgStarCircle).EndInit();
            ((ISupportInitialize)biggestLeaksPb).EndInit();
            equityPnl.ResumeLayout(false);
            ((ISupportInitialize)equityGaugePb).EndInit();
            this.ResumeLayout(false);
        }
    }
}
