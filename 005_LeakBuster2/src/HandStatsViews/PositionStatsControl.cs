/*
 * Builds a Windows Forms view of a player's results: twelve summary rows by five preflop scenario
 * columns, a list of the hands behind a clicked cell, and text advice for four row bands.
 * RunAnalysis narrows the selected hands with HandSelector and splits them per row key and
 * scenario through PlayerHandStats.FilterHands. Each result is stored as a six-slot object array
 * in two places: the cell's Tag and a per-row dictionary, and those dictionaries become
 * lastValues. The band buttons run ShowAdvice, BuildAdvice and FindLeaks over lastValues, while a
 * cell click fills the hands grid from that cell's array. When graphs are requested, per-group
 * totals go into four StepInfo objects that are saved together with the advice lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LeakBuster2._5.Properties;
using LeakBuster2._5;

using GridControls;
using Runtime2;
using Localization;
using LocalText;
using Licensing2;
using FilterDialogs;
using HandSelection;
using HandHistoryAnalysis;
using PokerLeakReview;
using Diagnostics2;
using Database;
using CollectionUtilities;
using WaitForms;
using DetailsForms;
using StepNavigation;
using ToggleButtons;
using StepAnalysis;
using Utilities;

namespace HandStatsViews
{
    internal partial class PositionStatsControl : UserControl
  {
        /// <summary>
        /// Display titles of the summary rows; index i is summary row i, and the array runs
        /// parallel to rowKeys.
        /// </summary>
        private static string[] rowTitles;
        /// <summary>
        /// Row keys passed to FilterHands and stored in slot 4 of each cell array; must stay in the
        /// same order as rowTitles.
        /// </summary>
        private static string[] rowKeys;
        /// <summary>
        /// Points at the most recently constructed control; each new instance replaces it.
        /// </summary>
        internal static PositionStatsControl Instance;
        /// <summary>
        /// Set once RunAnalysis finishes its loops; BuildAdvice returns an empty list without
        /// touching the labels while this is false and bLimitDisplay is false.
        /// </summary>
        private bool hasResults;
        /// <summary>
        /// Polled by ShowWaitForm's loop on the worker thread; RunAnalysis clears it at the end of
        /// a run or after a reported error, and that ends the loop.
        /// </summary>
        private bool isBusy;
        /// <summary>
        /// One options object shared by every instance; ShowFilterAndAnalyze reads its fields,
        /// EditSettings shows its dialog and ResetDefaultFilter resets it.
        /// </summary>
        internal static DisplayOptions DefaultFilter;
        /// <summary>
        /// Kept between runs so that ShowFilterAndAnalyze(true) can reuse the earlier selections
        /// without showing the dialog again.
        /// </summary>
        private FilterDialog filterDialog;
        /// <summary>
        /// This field and the eight below keep the arguments of the latest RunAnalysis;
        /// SummaryGrid_CellMouseUp passes them back to FilterHands to rebuild the hands of a cell
        /// that holds saved statistics.
        /// </summary>
        private bool lastOffTable;
        private Stake lastStake;
        private string lastGameType;
        private bool lastIsIncluded;
        private bool lastIncludeMtts;
        private bool lastAnsweredPostflopBet;
        private int lastLimitTypeIndex;
        private DateTime lastStartDate;
        private DateTime lastEndDate;
        /// <summary>
        /// One dictionary per summary row from the latest completed run, indexed like the grid
        /// rows; ShowAdvice builds its advice from it.
        /// </summary>
        private List<Dictionary<ScenarioKey, object[]>> lastValues;
        private IContainer components;
        /// <summary>
        /// Column 0 holds the row title; columns 1 to 5 hold the scenarios in the order All,
        /// OpenLimp, OpenRaise, Unopened, OpenLimpHand, because RunAnalysis writes scenario index c
        /// into column c + 1.
        /// </summary>
        private ResultsGrid summaryGrid;
        /// <summary>
        /// Lists the hands of the clicked summary cell; each row's Tag holds its hand object for
        /// the replay on double click.
        /// </summary>
        private ResultsGrid handsGrid;
        private DevComponents.DotNetBar.Controls.GroupPanel advicePanel;
        /// <summary>
        /// The four band buttons act as one exclusive group: BandButton_Click turns the clicked one
        /// on and the others off.
        /// </summary>
        private ToggleButton bandOneButton;
        private ToggleButton bandFourButton;
        private ToggleButton bandThreeButton;
        private ToggleButton bandTwoButton;
        private Panel adviceScrollPanel;
        private Label adviceLabel;
        private Label adviceTitleLabel;
        private ToolTip toolTip;
        private ToggleButton detailsButton;
        private DataGridViewTextBoxColumn timestampColumn;
        private DataGridViewTextBoxColumn gameTypeColumn;
        private DataGridViewImageColumn holeCardsColumn;
        private DataGridViewTextBoxColumn preflopActionsColumn;
        private DataGridViewImageColumn flopCardsColumn;
        private DataGridViewTextBoxColumn flopActionsColumn;
        private DataGridViewImageColumn turnCardColumn;
        private DataGridViewTextBoxColumn turnActionsColumn;
        private DataGridViewImageColumn riverCardColumn;
        private DataGridViewTextBoxColumn riverActionsColumn;
        private DataGridViewTextBoxColumn netWonColumn;
        private DataGridViewTextBoxColumn netWonBigBlindsColumn;
        private DataGridViewTextBoxColumn evDifferenceColumn;
        private DataGridViewTextBoxColumn positionColumn;
        private DataGridViewTextBoxColumn facingActionColumn;
        private DataGridViewTextBoxColumn actionColumn;
        private DataGridViewTextBoxColumn allInStreetColumn;
        private DataGridViewTextBoxColumn equityColumn;
        private DataGridViewTextBoxColumn winnerColumn;
        private DataGridViewImageColumn winnerCardsColumn;
        private DataGridViewTextBoxColumn winnerNetWonColumn;
        private PictureBox exportPicture;
        private LinkLabel exportLink;
        private DataGridViewTextBoxColumn titleColumn;
        private DataGridViewTextBoxColumn scenarioColumn1;
        private DataGridViewTextBoxColumn scenarioColumn2;
        private DataGridViewTextBoxColumn scenarioColumn3;
        private DataGridViewTextBoxColumn scenarioColumn4;
        private DataGridViewTextBoxColumn scenarioColumn5;

        /// <summary>
        /// Seeds the last* state and an empty lastValues, builds the controls, and then, outside
        /// the designer, sets header tooltips, tooltip timing and the summary rows.
        /// </summary>
        public PositionStatsControl() 
    {
      this.lastOffTable = true;
      this.lastLimitTypeIndex = -1;
      this.lastStartDate = DateTime.Now;
      this.lastEndDate = DateTime.Now;
      this.lastValues = new List<Dictionary<ScenarioKey, object[]>>();
      this.InitializeComponent();
      // Assigned before the design-mode check, so an instance hosted by the designer also becomes
      // Instance.
      PositionStatsControl.Instance = this;
      // In the designer the grid is left without rows or header tooltips.
      if (DesignModeGuard.IsDesignMode(this))
        return;

      this.summaryGrid.DrawCustomHeaders = true;
      this.summaryGrid.HideCellSelection = true;

      // Columns are found by their Name, so these keys must match the Name values set in
      // InitializeComponent; an unknown name yields a null column and the HeaderCell access
      // throws.
      this.summaryGrid.Columns[StringTable.Get(739888)].HeaderCell.ToolTipText = StringTable.Get(739906);
      this.summaryGrid.Columns[StringTable.Get(739944)].HeaderCell.ToolTipText = StringTable.Get(739954);
      this.summaryGrid.Columns[StringTable.Get(739992)].HeaderCell.ToolTipText = StringTable.Get(740004);
      this.summaryGrid.Columns[StringTable.Get(740052)].HeaderCell.ToolTipText = StringTable.Get(740062);
      this.summaryGrid.Columns[StringTable.Get(740104)].HeaderCell.ToolTipText = StringTable.Get(740116);
      // All delays are in milliseconds: a tip appears 100 ms after hovering, hides after 1000 ms,
      // and reappears 100 ms after moving to another element.
      this.toolTip.AutomaticDelay = 100;
      this.toolTip.AutoPopDelay = 1000;
      this.toolTip.ReshowDelay = 100;
      // Must run only once per control, because each call appends another full set of summary
      // rows.
      this.InitializeRows();
    }

        /// <summary>
        /// Runs once before the type is first used. It fills the two parallel row arrays with
        /// twelve entries each, a count the band and group helpers rely on (rows 0–8, 9, 10 and
        /// 11).
        /// </summary>
        static PositionStatsControl()
        {
            PositionStatsControl.rowTitles = new string[12]
            {
                StringTable.Get(744772),
                StringTable.Get(744782),
                StringTable.Get(744792),
                StringTable.Get(744802),
                StringTable.Get(744812),
                StringTable.Get(744822),
                StringTable.Get(744832),
                StringTable.Get(744842),
                StringTable.Get(744852),
                StringTable.Get(744862),
                StringTable.Get(744880),
                StringTable.Get(744902)
            };
            PositionStatsControl.rowKeys = new string[12]
            {
                StringTable.Get(744924),
                StringTable.Get(744934),
                StringTable.Get(744944),
                StringTable.Get(744954),
                StringTable.Get(744964),
                StringTable.Get(744974),
                StringTable.Get(744984),
                StringTable.Get(744994),
                StringTable.Get(745004),
                StringTable.Get(745014),
                StringTable.Get(745040),
                StringTable.Get(745090)
            };
            // Created once for the process, so settings changed through any instance are seen by
            // all of them.
            PositionStatsControl.DefaultFilter = new DisplayOptions(StringTable.Get(745140), true, true);
        }

        /// <summary>
        /// Re-applies translated texts to the header tooltips, the advice panel, the band buttons
        /// and the export link. If advice is on screen, it is built again so that its text is
        /// translated too.
        /// </summary>
        internal void SetLocalizedText() {
            this.summaryGrid.Columns[StringTable.Get(740166)].HeaderCell.ToolTipText = Localizer.Translate(StringTable.Get(740184));
            this.summaryGrid.Columns[StringTable.Get(740196)].HeaderCell.ToolTipText = Localizer.Translate(StringTable.Get(740206));
            this.summaryGrid.Columns[StringTable.Get(740218)].HeaderCell.ToolTipText = Localizer.Translate(StringTable.Get(740230));
            this.summaryGrid.Columns[StringTable.Get(740242)].HeaderCell.ToolTipText = Localizer.Translate(StringTable.Get(740252));
            this.summaryGrid.Columns[StringTable.Get(740264)].HeaderCell.ToolTipText = Localizer.Translate(StringTable.Get(740276));

            // The panel caption is upper-cased after translation; the band buttons below get a
            // translated word followed by a fixed untranslated suffix.
            this.advicePanel.Text = Localizer.Translate(StringTable.Get(740288)).ToUpper();
            this.detailsButton.Text = string.Format(Localizer.Translate(StringTable.Get(740300)), StringTable.Get(740312));
            this.bandOneButton.Text = Localizer.Translate(StringTable.Get(740318)) + StringTable.Get(740330);
            this.bandTwoButton.Text = Localizer.Translate(StringTable.Get(740338)) + StringTable.Get(740350);
            this.bandThreeButton.Text = Localizer.Translate(StringTable.Get(740358)) + StringTable.Get(740370);
            this.bandFourButton.Text = Localizer.Translate(StringTable.Get(740378)) + StringTable.Get(740390);
            this.exportLink.Text = StringTable.Get(740398) + Localizer.Translate(StringTable.Get(740404)) + StringTable.Get(740416);

            // The nested conditional picks the first button that is on, in the order one to four,
            // and rebuilds advice with bLimitDisplay false so the label text is replaced.
            if (this.bandOneButton.On || this.bandTwoButton.On || (this.bandThreeButton.On || this.bandFourButton.On))
                this.ShowAdvice(this.bandOneButton.On ? RowBand.BandOne : (this.bandTwoButton.On ? RowBand.BandTwo : (this.bandThreeButton.On ? RowBand.BandThree : RowBand.BandFour)), false);
        }

        /// <summary>
        /// Sets every hands-grid column to size to its content, then appends one summary row per
        /// title. Row indexes match positions in rowTitles, which GetRowsForBand and GetGroupForRow
        /// depend on.
        /// </summary>
        public void InitializeRows() {
      for (int index = 0; index < this.handsGrid.Columns.Count; ++index)
        this.handsGrid.Columns[index].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      foreach (string str in PositionStatsControl.rowTitles) {
        int index = this.summaryGrid.Rows.Add(str);
        // Each summary row is 25 pixels high.
        this.summaryGrid.Rows[index].Height = 25;
      }
    }

        /// <summary>
        /// Empties the value columns (1 and up) of every summary row: value, tag and white
        /// background. Column 0 keeps the row titles.
        /// </summary>
        public void ClearResults() {
      this.adviceTitleLabel.Text = "";
      for (int row = 0; row < this.summaryGrid.Rows.Count; ++row) {
        for (int column = 1; column < this.summaryGrid.Columns.Count; ++column) {
          this.summaryGrid.Rows[row].Cells[column].Value = null;
          this.summaryGrid.Rows[row].Cells[column].Style.BackColor = Color.White;
          this.summaryGrid.Rows[row].Cells[column].Tag = null;
        }
      }
      // All band buttons are turned off. BandButton_Click ignores a button that is already on, so
      // this lets the later BandButton_Click(bandOneButton) call in RunAnalysis get through.
      this.bandOneButton.On = false;
      this.bandTwoButton.On = false;
      this.bandThreeButton.On = false;
      this.bandFourButton.On = false;
    }

    /// <summary>
    /// Returns false if the user cancels the filter dialog; otherwise it starts the wait form on a
    /// background worker and returns RunAnalysis's result. With bShowOptions true and a dialog from
    /// an earlier run, that dialog's selections are reused without showing it.
    /// </summary>
    public bool ShowFilterAndAnalyze(bool bShowOptions)
    {
      if (!bShowOptions || this.filterDialog == null)
      {
        this.filterDialog = new FilterDialog(PositionStatsControl.DefaultFilter);
        // Preselects the table size: index 0 when the header reports six-max, otherwise index 1.
        this.filterDialog.TableSizeComboBox.SelectedIndex = UCHeader.Instance.Is6Max ? 0 : 1;
        if (this.filterDialog.ShowDialog() != DialogResult.OK)
          return false;
        // Processes pending messages so the area behind the closed dialog repaints before the
        // analysis occupies the UI thread.
        Application.DoEvents();
      }
      BackgroundWorker backgroundWorker = new BackgroundWorker();
      backgroundWorker.DoWork += new DoWorkEventHandler(this.ShowWaitForm);
      // Set before the worker starts, so the wait loop does not exit at once.
      this.isBusy = true;
      backgroundWorker.RunWorkerAsync(new Rectangle(this.PointToScreen(this.Location), this.Size));
      this.Cursor = Cursors.WaitCursor;
      // Arguments are positional. DefaultFilter.HandCount goes in as limitTypeSelectedIndex,
      // CashGamesOnly as bAnsweredPostflopBet, PlayerName as gameType, and AllDates as
      // isIncludedInAnalysis. The off-table flag is true when either off-table option is checked.
      // saveStats is false and step1Hands is null, so every cell is filtered live.
      return this.RunAnalysis(false, this.filterDialog.GenerateGraphs, this.filterDialog.SelectedStake, false, PositionStatsControl.DefaultFilter.HandCount, this.filterDialog.IncludeOffTableHands || this.filterDialog.OffTableOnly, PositionStatsControl.DefaultFilter.CashGamesOnly, PositionStatsControl.DefaultFilter.PlayerName, PositionStatsControl.DefaultFilter.AllDates, PositionStatsControl.DefaultFilter.FromDate, PositionStatsControl.DefaultFilter.ToDate, false, (List<PlayerHandStats>) null);
    }

        internal void EditSettings() {
            // Only an OK result triggers a new run; that run reuses the stored filter dialog when
            // one exists.
            if (DefaultFilter.ShowDialog() == DialogResult.OK) {
                RefreshAnalysis();
            }
        }

        internal void RefreshAnalysis() {
            // Passes true, so once a filter dialog exists it is reused instead of being shown
            // again.
            ShowFilterAndAnalyze(true);
        }

        /// <summary>
        /// Rewrites the text of every summary cell that has a tag, using the cached array and no
        /// new query. Background colours are left alone because they depend only on the sign of
        /// bb/100.
        /// </summary>
        internal void UpdateValueFormat() {

            // Only the header of column 1 changes with the display mode.
            this.summaryGrid.Columns[1].HeaderText = UCHeader.ShowBB100 ? StringTable.Get(740428) : StringTable.Get(740422);
            for (int row = 0; row < this.summaryGrid.Rows.Count; ++row) {
                for (int column = 1; column < this.summaryGrid.Columns.Count; ++column) {
                    if (this.summaryGrid.Rows[row].Cells[column].Tag != null) {
                        object[] tag = (object[])this.summaryGrid.Rows[row].Cells[column].Tag;
                        double bb100 = (double)tag[2];
                        double amountWon = (double)tag[0];
                        // Example: slot 2 holding 3.456 shows as 3.5 plus the table suffix when
                        // ShowBB100 is set; otherwise slot 0, the amount won, is formatted with
                        // the table format string.
                        this.summaryGrid.Rows[row].Cells[column].Value = UCHeader.ShowBB100 ? Math.Round(bb100, 1).ToString() + StringTable.Get(740458) : amountWon.ToString(StringTable.Get(740444));
                    }
                }
            }
        }

        /// <summary>
        /// Loads saved statistics instead of filtering hands. The ref values are seeded from
        /// options, and ReadStepInfo for step 1 may overwrite them. A null result only clears the
        /// grid; otherwise RunAnalysis replays the parsed entries with saveStats true. Exceptions
        /// are reported and not rethrown.
        /// </summary>
        internal void AnalyzeStake(Stake oSelectedStake, bool bChecked, DisplayOptions options) {
            try
      {
                List<PlayerHandStats> hands = StepInfo.ParseHands();
                bool isIncluded = false;
                bool includeMtts = false;
                DateTime startDate = DateTime.Now;
                DateTime endDate = DateTime.Now;
                string gameType = null;
                int limitTypeIndex = -1;
                // Both flags start from options.AllDates, but only isIncluded is passed by ref
                // below, so includeMtts keeps that starting value.
                isIncluded = includeMtts = options.AllDates;
                startDate = options.FromDate;
                endDate = options.ToDate;
                gameType = options.PlayerName;
        limitTypeIndex = options.HandCount;
                if (StepInfo.ReadStepInfo(1, bChecked, oSelectedStake, ref isIncluded, ref limitTypeIndex, ref startDate, ref endDate, ref gameType, true) == null)
        {
          this.ClearResults();
        }
        else
        {
                    // saveStats is true, so cell values come from the parsed list in order and
                    // graph generation is off.
                    RunAnalysis(false, false, oSelectedStake, includeMtts, limitTypeIndex, bChecked, true, gameType, isIncluded, startDate, endDate, true, hands);
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.Report(ex);
            }
        }
               
    /// <summary>
    /// Rebuilds the per-row scenario dictionaries for a record's stake from its StepInfo summary
    /// without touching any grid. It runs FindLeaks for the band in stepInfo.Step with hand
    /// categories turned on, then joins the lists of every category whose key appears in
    /// record.adviceNotes. Requires record.context to be a StepInfo. A hand found in several
    /// matching categories is added once per category.
    /// </summary>
    internal static List<LeakBuster.BL.IHM2PlayerHand> GetSelectedHands(LeakRecord record)
    {
      StepInfo stepInfo = record.context as StepInfo;
      double amountWon = 0.0;
      double bigBlindsWon = 0.0;
      // Must keep the same scenario order as RunAnalysis so that the dictionaries built here match
      // those built there.
      ScenarioKey[] scenarios = new ScenarioKey[5]
      {
        ScenarioKey.All,
        ScenarioKey.OpenLimp,
        ScenarioKey.OpenRaise,
        ScenarioKey.Unopened,
        ScenarioKey.OpenLimpHand
      };
      List<Dictionary<ScenarioKey, object[]>> valsArray = new List<Dictionary<ScenarioKey, object[]>>();
      LeakBuster.BL.IHM2PlayerHand[] sourceHands = LeakBusterModule.PTData.SelectedPlayerHands;
      // Narrows the global hand selection once; FilterHands then splits this smaller set for each
      // row and scenario.
      LeakBuster.BL.IHM2PlayerHand[] selectedPlayerHands = HandSelector.SelectHands(record.isSuited, stepInfo.Summary.CashGamesOnly, !record.isSuited, stepInfo.Summary.AllDates, stepInfo.Summary.FromDate, stepInfo.Summary.ToDate, stepInfo.Summary.PlayerName, record.stake, stepInfo.Summary.HandCount, sourceHands);
      for (int row = 0; row < PositionStatsControl.rowTitles.Length; ++row)
      {
        Dictionary<ScenarioKey, object[]> dictionary = new Dictionary<ScenarioKey, object[]>();
        for (int column = 0; column < scenarios.Length; ++column)
        {
          ScenarioKey scenario = scenarios[column];
          List<LeakBuster.BL.IHM2PlayerHand> hands = PlayerHandStats.FilterHands(record.stake, PositionStatsControl.rowKeys[row], scenario, ref amountWon, ref bigBlindsWon, record.isSuited, stepInfo.Summary.CashGamesOnly, stepInfo.Summary.PlayerName, stepInfo.Summary.AllDates, stepInfo.Summary.HandCount, stepInfo.Summary.FromDate, stepInfo.Summary.ToDate, selectedPlayerHands);
          // bb/100 is big blinds won × 100 divided by the hand count; for example, 12 bb over 400
          // hands gives 3.0, and zero hands gives 0.
          double bb100 = hands.Count > 0 ? bigBlindsWon * 100.0 / (double) hands.Count : 0.0;
          // Same six-slot layout as RunAnalysis; slot 3 is false because the hand list in slot 1
          // is live.
          object[] objArray = new object[6]
          {
            amountWon,
            hands,
            bb100,
            false,
            PositionStatsControl.rowKeys[row],
            scenario
          };
          dictionary[scenario] = objArray;
        }
        valsArray.Add(dictionary);
      }
      int gapCount;
      string gapTitle;
      Dictionary<string, List<LeakBuster.BL.IHM2PlayerHand>> categorizedHands;
      // bLimitDisplay is passed as true and buildL1HandsInDict as true, so categorizedHands is
      // filled for each rule that fires.
      PositionStatsControl.FindLeaks(valsArray, stepInfo.Step, true, out gapCount, out gapTitle, out categorizedHands, true);
      List<LeakBuster.BL.IHM2PlayerHand> selectedHands = new List<LeakBuster.BL.IHM2PlayerHand>();
      foreach (string key in categorizedHands.Keys)
      {
        // A category is kept when its key is contained in the record's advice notes.
        if (record.adviceNotes.Contains(key))
          selectedHands.AddRange((IEnumerable<LeakBuster.BL.IHM2PlayerHand>) categorizedHands[key]);
      }
      return selectedHands;
    }

    /// <summary>
    /// Gives the scenario label used in progress messages; any scenario outside the five known ones
    /// gets an empty string.
    /// </summary>
    private static string GetScenarioTitle(ScenarioKey scenario)
    {
      if (scenario == ScenarioKey.All)
        return StringTable.Get(740476);
      if (scenario == ScenarioKey.OpenLimp)
        return StringTable.Get(740482);
      if (scenario == ScenarioKey.OpenRaise)
        return StringTable.Get(740492);
      if (scenario == ScenarioKey.Unopened)
        return StringTable.Get(740504);
      return scenario == ScenarioKey.OpenLimpHand ? StringTable.Get(740514) : "";
    }

    /// <summary>
    /// Fills the summary grid for one set of filters, 12 rows by 5 scenarios, either by live
    /// filtering or by replaying saved entries. With bGenerateGraphs it also totals the results per
    /// row group and saves advice for all four bands. It then stores lastValues and shows band
    /// one's advice. Returns false only when it catches an exception whose message differs from one
    /// table string.
    /// </summary>
    internal bool RunAnalysis(
      bool bShowOptions,
      bool bGenerateGraphs,
      Stake step2Stake,
      bool bIncludeMTTs,
      int limitTypeSelectedIndex,
      bool offTable,
      bool bAnsweredPostflopBet,
      string gameType,
      bool isIncludedInAnalysis,
      DateTime startDate,
      DateTime endDate,
      bool saveStats,
      List<PlayerHandStats> step1Hands)
    {
      // Captured before the work starts, so SummaryGrid_CellMouseUp later queries with the filters
      // of this run.
      this.lastIncludeMtts = bIncludeMTTs;
      this.lastAnsweredPostflopBet = bAnsweredPostflopBet;
      this.lastIsIncluded = isIncludedInAnalysis;
      this.lastStartDate = startDate;
      this.lastEndDate = endDate;
      this.lastLimitTypeIndex = limitTypeSelectedIndex;
      this.lastOffTable = offTable;
      this.lastStake = step2Stake;
      this.lastGameType = gameType;
      // Saved-statistics runs never add to the StepInfo totals or call SaveStepInfos.
      if (saveStats)
        bGenerateGraphs = false;
      this.detailsButton.Hide();
      this.ClearResults();
      Logger.Log(StringTable.Get(740526));
      try
      {
                ScenarioKey[] scenarios = new ScenarioKey[5]
        {
          ScenarioKey.All,
          ScenarioKey.OpenLimp,
          ScenarioKey.OpenRaise,
          ScenarioKey.Unopened,
          ScenarioKey.OpenLimpHand
        };
                // Unregistered copies show text for fewer rows unless bShowOptions is set. Both
                // sides of | are bools, so it acts as a logical OR.
                int visibleRows = LicenseState.Registered | bShowOptions ? PositionStatsControl.rowTitles.Length : 5;
                List<Dictionary<ScenarioKey, object[]>> valsArray = new List<Dictionary<ScenarioKey, object[]>>();
                // One slot per row group, at index group − 1; a slot is created only when graphs
                // are generated.
                List<StepInfo> stepInfos = new List<StepInfo>();
                stepInfos.Add((StepInfo)null);
                stepInfos.Add((StepInfo)null);
                stepInfos.Add((StepInfo)null);
                stepInfos.Add((StepInfo)null);
                List<PlayerHandStats> handStatsList = new List<PlayerHandStats>();
                // Walks step1Hands in row-major order, one entry per cell. After the list runs
                // out, each remaining cell gets a null dictionary entry and no tag; for example,
                // 30 saved entries fill rows 0–5 and leave rows 6–11 empty.
                int statsIndex = 0;
                LeakBuster.BL.IHM2PlayerHand[] sourceHands = LeakBusterModule.PTData.SelectedPlayerHands;
                LeakBuster.BL.IHM2PlayerHand[] selectedHands = HandSelector.SelectHands(offTable, bAnsweredPostflopBet, !offTable, isIncludedInAnalysis, startDate, endDate, gameType, step2Stake, limitTypeSelectedIndex, sourceHands);
        for (int row = 0; row < PositionStatsControl.rowTitles.Length; ++row)
        {
          Dictionary<ScenarioKey, object[]> dictionary = new Dictionary<ScenarioKey, object[]>();
          for (int column = 0; column < scenarios.Length; ++column)
          {
            ScenarioKey scenario = scenarios[column];
            // Throws when DatabaseClient.IsInitialized is set, ending the loops at the current
            // cell; the flag is cleared again after the try block.
            if (DatabaseClient.IsInitialized)
              throw new Exception(StringTable.Get(740548));
            // Every path through a cell pairs this Start with a Stop, including the early
            // continue.
            BusyIndicator.Start();
            double amountWon = 0.0;
            double bigBlindsWon = 0.0;
            double bb100 = 0.0;
            // Stays empty in saved-statistics mode; slot 1 is filled later, when the cell is
            // clicked.
            List<LeakBuster.BL.IHM2PlayerHand> hands = new List<LeakBuster.BL.IHM2PlayerHand>();
            if (!saveStats)
            {
              hands = PlayerHandStats.FilterHands(step2Stake, PositionStatsControl.rowKeys[row], scenario, ref amountWon, ref bigBlindsWon, offTable, bAnsweredPostflopBet, gameType, isIncludedInAnalysis, limitTypeSelectedIndex, startDate, endDate, selectedHands);
              bb100 = hands.Count > 0 ? bigBlindsWon * 100.0 / (double) hands.Count : 0.0;
            }
            else
            {
              // step1Hands must be non-null whenever saveStats is true.
              if (step1Hands.Count <= statsIndex)
              {
                dictionary[scenario] = null;
                BusyIndicator.Stop();
                continue;
              }
              PlayerHandStats savedStats = step1Hands[statsIndex];
              bb100 = savedStats.bb100;
              amountWon = savedStats.NetAmountWon;
            }
            ++statsIndex;
            object[] objArray = new object[6]
            {
              amountWon,
              hands,
              bb100,
              saveStats,
              PositionStatsControl.rowKeys[row],
              scenario
            };
            // The tag is written even for rows beyond visibleRows, so the counting and summing
            // helpers still see those results.
            this.summaryGrid.Rows[row].Cells[column + 1].Tag = objArray;
            dictionary[scenario] = objArray;
            // With visibleRows = 5, rows 0 to 5 get text and colour; later rows keep only their
            // tag.
            if (row <= visibleRows)
            {
              this.summaryGrid.Rows[row].Cells[column + 1].Value = UCHeader.ShowBB100 ? Math.Round(bb100, 1).ToString() + StringTable.Get(740578) : amountWon.ToString(StringTable.Get(740564));
              // Red when bb/100 is negative; green when it is zero or positive.
              this.summaryGrid.Rows[row].Cells[column + 1].Style.BackColor = bb100 < 0.0 ? Color.FromArgb(247, 143, 143) : Color.FromArgb(170, 215, 189);
              this.summaryGrid.Rows[row].Cells[column + 1].Selected = false;
            }
            BusyIndicator.Stop();
            // The loop runs on the UI thread; pumping messages here keeps the window painting and
            // the progress text updating.
            Application.DoEvents();
            if (bGenerateGraphs)
            {
              // Example: row 10 is in group 3, so its totals go to stepInfos[2].
              int group = PositionStatsControl.GetGroupForRow(row);
                            if (stepInfos[group - 1] == null)
                            {
                                stepInfos[group - 1] = new StepInfo();
                            }
                            // Column 0 (All) adds to Amount1, Rate1 and Level; column 1 (OpenLimp)
                            // to the *2 fields and Rank; 2 (OpenRaise) to *3 and Seat; 3
                            // (Unopened) to *4 and Position; 4 (OpenLimpHand) to *5 and Street.
                            // The Rate fields hold raw big blinds until the conversion below.
                            if (column == 0)
              {
                stepInfos[group - 1].Amount1 += amountWon;
                stepInfos[group - 1].Rate1 += bigBlindsWon;
                stepInfos[group - 1].Level += hands.Count;
              }
              else if (column == 1)
              {
                stepInfos[group - 1].Amount2 += amountWon;
                stepInfos[group - 1].Rate2 += bigBlindsWon;
                stepInfos[group - 1].Rank += hands.Count;
              }
              else if (column == 2)
              {
                stepInfos[group - 1].Amount3 += amountWon;
                stepInfos[group - 1].Rate3 += bigBlindsWon;
                stepInfos[group - 1].Seat += hands.Count;
              }
              else if (column == 3)
              {
                stepInfos[group - 1].Amount4 += amountWon;
                stepInfos[group - 1].Rate4 += bigBlindsWon;
                stepInfos[group - 1].Position += hands.Count;
              }
              else if (column == 4)
              {
                stepInfos[group - 1].Amount5 += amountWon;
                stepInfos[group - 1].Rate5 += bigBlindsWon;
                stepInfos[group - 1].Street += hands.Count;
              }
              // handStatsList gains one entry per cell in row-major order, the same order in which
              // saved-statistics runs consume step1Hands.
              PlayerHandStats handStats = new PlayerHandStats();
              handStats.NetAmountWon = (float) amountWon;
              handStats.bb100 = (float) bb100;
              handStatsList.Add(handStats);
            }
            // Progress text is built from the row's title cell and the scenario label.
            if (bShowOptions)
              UCHeader.Instance.ReportCompleteAnalysisProgress(string.Concat(new object[4]
              {
                StringTable.Get(740596),
                this.summaryGrid.Rows[row].Cells[0].Value,
                StringTable.Get(740654),
                PositionStatsControl.GetScenarioTitle(scenario)
              }));
          }
          // The list index equals the row index, which GetRowsForBand relies on when reading vals.
          valsArray.Add(dictionary);
        }
        if (bGenerateGraphs)
        {
          List<List<string>> adviceSets = new List<List<string>>();
          int bandOneHandCount = 0;
          int bandTwoHandCount = 0;
          int bandThreeHandCount = 0;
          int bandFourHandCount = 0;
          // bLimitDisplay true makes each call clear the advice label and return its message list.
          // The out count is the number of distinct hands in that band.
          adviceSets.Add(this.BuildAdvice(valsArray, RowBand.BandOne, true, out bandOneHandCount));
          adviceSets.Add(this.BuildAdvice(valsArray, RowBand.BandTwo, true, out bandTwoHandCount));
          adviceSets.Add(this.BuildAdvice(valsArray, RowBand.BandThree, true, out bandThreeHandCount));
          adviceSets.Add(this.BuildAdvice(valsArray, RowBand.BandFour, true, out bandFourHandCount));
          for (int index = 0; index < stepInfos.Count; ++index)
          {
            StepInfo stepInfo = stepInfos[index];
            if (stepInfo != null)
            {
              // Turns the summed big blinds into bb/100 for the group, rounded to two places; for
              // example, 30 bb over 1,200 hands gives 2.5, and zero hands gives 0.
              stepInfo.Rate1 = stepInfo.Level == 0 ? 0.0 : Math.Round(stepInfo.Rate1 * 100.0 / (double) stepInfo.Level, 2);
              stepInfo.Rate2 = stepInfo.Rank == 0 ? 0.0 : Math.Round(stepInfo.Rate2 * 100.0 / (double) stepInfo.Rank, 2);
              stepInfo.Rate3 = stepInfo.Seat == 0 ? 0.0 : Math.Round(stepInfo.Rate3 * 100.0 / (double) stepInfo.Seat, 2);
              stepInfo.Rate4 = stepInfo.Position == 0 ? 0.0 : Math.Round(stepInfo.Rate4 * 100.0 / (double) stepInfo.Position, 2);
              stepInfo.Rate5 = stepInfo.Street == 0 ? 0.0 : Math.Round(stepInfo.Rate5 * 100.0 / (double) stepInfo.Street, 2);

              // Slot index 0 gets band one's distinct hand count, 1 band two's, 2 band three's and
              // 3 band four's.
              stepInfo.Sequence = index != 2 ? (index != 1 ? (index != 0 ? bandFourHandCount : bandOneHandCount) : bandTwoHandCount) : bandThreeHandCount;
            
            }
          }

                    StepInfo.SaveStepInfos(stepInfos, handStatsList, adviceSets, step2Stake, gameType, isIncludedInAnalysis, limitTypeSelectedIndex, offTable, bAnsweredPostflopBet, startDate, endDate);
          
                    UCHeader.Instance.UpdateStepState(false, 5, false);
        }
        // Reached only when the loops finish; an exception keeps lastValues and hasResults from
        // the earlier run even though the grid was cleared.
        this.lastValues = valsArray;
        this.hasResults = true;
        // ClearResults turned every band button off, so this call gets past the On check and shows
        // band one's advice.
        this.BandButton_Click(this.bandOneButton, null);
      }
      catch (Exception ex)
      {
        // An exception carrying this exact message is swallowed and falls through to the normal
        // cleanup and a true result; any other exception resets the cursor, busy state and
        // indicator, is reported, and returns false.
        if (!ex.Message.Equals(StringTable.Get(740664)))
        {
          this.Cursor = Cursors.Default;
          BusyIndicator.Stop();
          // Clearing isBusy ends the wait form loop on the worker thread.
          this.isBusy = false;
          ErrorReporter.Report(ex, StringTable.Get(740680));
          return false;
        }
      }
      DatabaseClient.IsInitialized = false;
      Logger.Log(StringTable.Get(740716));
      // Empties the hands list so that hands from an earlier cell do not stay next to the new
      // totals.
      this.handsGrid.Rows.Clear();
      this.Cursor = Cursors.Default;
      this.isBusy = false;
      // When bShowOptions is true, the grid and band buttons are cleared again after the run,
      // leaving only lastValues and any saved step data.
      if (bShowOptions)
        this.ClearResults();
            return true;
    }

    /// <summary>
    /// Runs on the BackgroundWorker thread. It creates the wait form there, centres it on the given
    /// rectangle, pumps messages while isBusy is true, and closes the form once it is false.
    /// </summary>
    private void ShowWaitForm(object sender, DoWorkEventArgs e)
    {
      WaitForm waitForm = new WaitForm(true);
      // The control's screen area is read on the UI thread and handed in.
      Rectangle area = (Rectangle) e.Argument;
      Point point = area.Location;
      // Example: an area at (100, 200) sized 900×600 with a 300×100 form gives (100 + 450 − 150,
      // 200 + 300 − 50) = (400, 450).
      waitForm.Location = new Point(point.X + area.Width / 2 - waitForm.Width / 2, point.Y + area.Height / 2 - waitForm.Height / 2);
      waitForm.SetMarquee(true);
      waitForm.Show();
      // Computed again after Show and on each pass of the loop from the form's current size, so
      // the form stays centred if its size changes after it appears.
      waitForm.Location = new Point(point.X + area.Width / 2 - waitForm.Width / 2, point.Y + area.Height / 2 - waitForm.Height / 2);
      while (this.isBusy)
      {
        waitForm.Location = new Point(point.X + area.Width / 2 - waitForm.Width / 2, point.Y + area.Height / 2 - waitForm.Height / 2);
        Application.DoEvents();
      }
      waitForm.Close();
    }

        /// <summary>
        /// Does nothing; clicks on the summary grid are handled in SummaryGrid_CellMouseUp.
        /// </summary>
        private void SummaryGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void HandsGrid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Row index −1 is the header row.
            if (e.RowIndex == -1)
                return;
            // The as-cast yields null for a row whose Tag is not the concrete hand type.
            ArrayMatching.ShowHandReplay(this.handsGrid.Rows[e.RowIndex].Tag as LeakBuster.BL.HM2PlayerHand);
        }

        /// <summary>
        /// Group 1 covers rows 0–8 and groups 2, 3 and 4 cover rows 9, 10 and 11. Any other value
        /// gives an empty array, so callers loop over nothing. Same mapping as GetRowsForBand.
        /// </summary>
        public int[] GetRowsForGroup(int iTier)
        {
            if (iTier == 1)
                return new int[9] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            if (iTier == 2)
                return new int[1] { 9 };
            if (iTier == 3)
                return new int[1] { 10 };
            return iTier == 4 ? new int[1] { 11 } : new int[0];
        }

        /// <summary>
        /// Same row mapping as GetRowsForGroup, keyed by band; for a value outside the four bands
        /// it returns an empty array.
        /// </summary>
        internal static int[] GetRowsForBand(RowBand band)
        {
            if (band == RowBand.BandOne)
                return new int[9] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            if (band == RowBand.BandTwo)
                return new int[1] { 9 };
            if (band == RowBand.BandThree)
                return new int[1] { 10 };
            return band == RowBand.BandFour ? new int[1] { 11 } : new int[0];
        }

        /// <summary>
        /// The inverse of GetRowsForGroup: rows up to 8 give 1, row 9 gives 2, row 10 gives 3, and
        /// anything above gives 4. Negative rows fall into group 1.
        /// </summary>
        public static int GetGroupForRow(int row)
        {
            if (row <= 8) return 1;
            if (row <= 9) return 2;
            if (row <= 10) return 3;
            return 4;
        }

        /// <summary>
        /// Same split as GetGroupForRow, returned as a band.
        /// </summary>
        public static RowBand GetBandForRow(int row)
        {
            if (row <= 8) return RowBand.BandOne;
            if (row <= 9) return RowBand.BandTwo;
            return row <= 10 ? RowBand.BandThree : RowBand.BandFour;
        }

        /// <summary>
        /// Counts rows of the tier whose cell in the named column has a tag with a negative amount
        /// (slot 0, not bb/100); cells without a tag are skipped.
        /// </summary>
        public int CountNegativeCells(string strName, int iTier)
        {
            int count = 0;
            foreach (int index in this.GetRowsForGroup(iTier))
            {
                if (this.summaryGrid.Rows[index].Cells[strName].Tag != null && (double)((object[])this.summaryGrid.Rows[index].Cells[strName].Tag)[0] < 0.0)
                    ++count;
            }
            return count;
        }

        /// <summary>
        /// Counts band rows whose entry for the scenario has a negative amount. Every row
        /// dictionary holds all five scenario keys, so the indexer finds the key; null entries left
        /// by a short saved-statistics list are skipped.
        /// </summary>
        public static int CountNegativeValues(
          List<Dictionary<ScenarioKey, object[]>> vals,
          ScenarioKey scenario,
          RowBand band)
        {
            int count = 0;
            foreach (int index in PositionStatsControl.GetRowsForBand(band))
            {
                object[] objArray = vals[index][scenario];
                if (objArray != null && (double)objArray[0] < 0.0)
                    ++count;
            }
            return count;
        }

        /// <summary>
        /// Counts distinct hands across all scenarios of the band's rows, matching them by game
        /// number text; a hand listed under both All and OpenRaise counts once. The List.Contains
        /// check is linear, so the work grows with the square of the number of distinct hands.
        /// </summary>
        internal static int CountDistinctHands(
          List<Dictionary<ScenarioKey, object[]>> vals,
          RowBand band)
        {
            List<string> gameNumbers = new List<string>();
            foreach (int index in PositionStatsControl.GetRowsForBand(band))
            {
                foreach (object[] objArray in vals[index].Values)
                {
                    if (objArray != null)
                    {
                        foreach (LeakBuster.BL.IHM2PlayerHand hand in objArray[1] as List<LeakBuster.BL.IHM2PlayerHand>)
                        {
                            if (!gameNumbers.Contains(hand.GameNumber.ToString()))
                                gameNumbers.Add(hand.GameNumber.ToString());
                        }
                    }
                }
            }
            return gameNumbers.Count;
        }

        /// <summary>
        /// Same count as CountDistinctHands, but read from the grid tags of the tier's rows instead
        /// of a dictionary list.
        /// </summary>
        public int CountDistinctGameNumbers(int iTier)
        {
            List<string> gameNumbers = new List<string>();
            foreach (int row in this.GetRowsForGroup(iTier))
            {
                for (int column = 1; column < this.summaryGrid.Columns.Count; ++column)
                {
                    if (this.summaryGrid.Rows[row].Cells[column].Tag != null)
                    {
                        foreach (LeakBuster.BL.IHM2PlayerHand hand in ((object[])this.summaryGrid.Rows[row].Cells[column].Tag)[1] as List<LeakBuster.BL.IHM2PlayerHand>)
                        {
                            if (!gameNumbers.Contains(hand.GameNumber.ToString()))
                                gameNumbers.Add(hand.GameNumber.ToString());
                        }
                    }
                }
            }
            return gameNumbers.Count;
        }

        /// <summary>
        /// Adds the amount-won slot of the scenario's entry over the band's rows, skipping null
        /// entries. Band two has one row, so its sum is that single cell's amount.
        /// </summary>
        public static double SumValues(
          List<Dictionary<ScenarioKey, object[]>> vals,
          ScenarioKey scenario,
          RowBand band)
        {
            double sum = 0.0;
            foreach (int index in PositionStatsControl.GetRowsForBand(band))
            {
                object[] objArray = vals[index][scenario];
                if (objArray != null)
                    sum += (double)objArray[0];
            }
            return sum;
        }

        /// <summary>
        /// A row counts when its cell has a Value; RunAnalysis sets a cell's Tag before its Value,
        /// so such a cell also has a tag to read.
        /// </summary>
        public double SumCellAmounts(string name, int tier)
        {
            double sum = 0.0;
            foreach (int index in this.GetRowsForGroup(tier))
            {
                if (this.summaryGrid.Rows[index].Cells[name].Value != null)
                    sum += (double)((object[])this.summaryGrid.Rows[index].Cells[name].Tag)[0];
            }
            return sum;
        }

        /// <summary>
        /// Starts with row 0 as the minimum and moves to any row with a value whose amount is
        /// lower. Row 0 must have a tag in the named column, because it is read as the first
        /// comparison and as the fallback result.
        /// </summary>
        public double GetMinimumAmount(string name)
        {
            int minimumRow = 0;
            for (int row = 0; row < this.summaryGrid.Rows.Count; ++row)
            {
                if (this.summaryGrid.Rows[row].Cells[name].Value != null && (double)((object[])this.summaryGrid.Rows[row].Cells[name].Tag)[0] < (double)((object[])this.summaryGrid.Rows[minimumRow].Cells[name].Tag)[0])
                    minimumRow = row;
            }
            return (double)((object[])this.summaryGrid.Rows[minimumRow].Cells[name].Tag)[0];
        }

        /// <summary>
        /// Builds advice for the band from the latest run's dictionaries and drops the hand count.
        /// </summary>
        private List<string> ShowAdvice(RowBand band, bool bLimitDisplay)
        {
            int handCount = 0;
            return this.BuildAdvice(this.lastValues, band, bLimitDisplay, out handCount);
        }

        /// <summary>
        /// Returns the hands present in every listed scenario within the band's rows. The first
        /// scenario seeds the list with all of its hands; each later one removes hands it does not
        /// contain. Example: OpenLimp {A, B, C} and OpenLimpHand {B, C, D} give {B, C}. An empty
        /// scenario array returns null, and duplicates from the first scenario are kept.
        /// </summary>
        private static List<LeakBuster.BL.IHM2PlayerHand> GetCommonHands(
          List<Dictionary<ScenarioKey, object[]>> vals,
          ScenarioKey[] scenarios,
          RowBand band)
        {
            List<LeakBuster.BL.IHM2PlayerHand> commonHands = (List<LeakBuster.BL.IHM2PlayerHand>)null;
            int[] rows = PositionStatsControl.GetRowsForBand(band);
            for (int index1 = 0; index1 < scenarios.Length; ++index1)
            {
                ScenarioKey scenario = scenarios[index1];
                if (commonHands == null)
                {
                    commonHands = new List<LeakBuster.BL.IHM2PlayerHand>();
                    foreach (int row in rows)
                    {
                        object[] objArray = vals[row][scenario];
                        if (objArray != null)
                        {
                            foreach (LeakBuster.BL.IHM2PlayerHand hand in objArray[1] as List<LeakBuster.BL.IHM2PlayerHand>)
                                commonHands.Add(hand);
                        }
                    }
                }
                else
                {
                    for (int index2 = 0; index2 < commonHands.Count; ++index2)
                    {
                        bool found = false;
                        foreach (int row in rows)
                        {
                            object[] objArray = vals[row][scenario];
                            if (objArray != null)
                            {
                                foreach (LeakBuster.BL.IHM2PlayerHand hand in objArray[1] as List<LeakBuster.BL.IHM2PlayerHand>)
                                {
                                    // Hands are compared by reference, so only the same object
                                    // found in both lists counts as a match.
                                    if (hand == commonHands[index2])
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                            }
                            if (found)
                                break;
                        }
                        if (!found)
                        {
                            // Stepping the index back after removal makes the loop check the
                            // element that slid into this position.
                            commonHands.RemoveAt(index2);
                            --index2;
                        }
                    }
                }
            }
            return commonHands;
        }

        /// <summary>
        /// Applies fixed rules to one band's summed amounts per scenario and returns untranslated
        /// message keys, which BuildAdvice translates. It also returns the band's distinct hand
        /// count and a title. When buildL1HandsInDict is set, it records the common hands for each
        /// rule that names a hand category. All comparisons are strict, so a sum of exactly zero
        /// satisfies neither &lt; 0 nor &gt; 0.
        /// </summary>
        private static List<string> FindLeaks(
          List<Dictionary<ScenarioKey, object[]>> vals,
          RowBand band,
          bool bLimitDisplay,
          out int gapsMatchingHandLeakL1,
          out string sGapsMatchingHandLeakL1,
          out Dictionary<string, List<LeakBuster.BL.IHM2PlayerHand>> categorizedHands,
          bool buildL1HandsInDict)
    {
      gapsMatchingHandLeakL1 = 0;
      categorizedHands = new Dictionary<string, List<LeakBuster.BL.IHM2PlayerHand>>();
      sGapsMatchingHandLeakL1 = "";
      List<string> stringList = new List<string>();
      double secondSum;
      double thirdSum;
      double fourthSum;
      double fifthSum;
      if (band == RowBand.BandOne)
      {
        gapsMatchingHandLeakL1 = PositionStatsControl.CountDistinctHands(vals, RowBand.BandOne);
        secondSum = PositionStatsControl.SumValues(vals, ScenarioKey.OpenLimp, RowBand.BandOne);
        thirdSum = PositionStatsControl.SumValues(vals, ScenarioKey.OpenLimpHand, RowBand.BandOne);
        fourthSum = PositionStatsControl.SumValues(vals, ScenarioKey.Unopened, RowBand.BandOne);
        fifthSum = PositionStatsControl.SumValues(vals, ScenarioKey.OpenRaise, RowBand.BandOne);
                sGapsMatchingHandLeakL1 = StringTable.Get(740854);
        // Example for band one: sums of OpenLimp −40, OpenLimpHand −10, Unopened 25 and OpenRaise
        // 5 fire only this first rule.
        if (secondSum < 0.0 && thirdSum < 0.0)
        {
                    if (buildL1HandsInDict)
            categorizedHands.Add(StringTable.Get(740900), PositionStatsControl.GetCommonHands(vals, new ScenarioKey[2]
            {
              ScenarioKey.OpenLimp,
              ScenarioKey.OpenLimpHand
            }, RowBand.BandOne));
                    stringList.Add(StringTable.Get(740912));
        }
        if (secondSum < 0.0 && fourthSum < 0.0)
        {
            if (buildL1HandsInDict)
            categorizedHands.Add(StringTable.Get(740924), PositionStatsControl.GetCommonHands(vals, new ScenarioKey[2]
            {
              ScenarioKey.OpenLimp,
              ScenarioKey.Unopened
            }, RowBand.BandOne));
                    stringList.Add(StringTable.Get(740936));
        }
        // This rule adds a message but records no hand category.
        if (secondSum < 0.0 && fourthSum > 0.0 && thirdSum > 0.0)
                    stringList.Add(StringTable.Get(740948));
                if (fifthSum < 0.0)
        {
            if (buildL1HandsInDict)
            categorizedHands.Add(StringTable.Get(740960), PositionStatsControl.GetCommonHands(vals, new ScenarioKey[1]
            {
              ScenarioKey.OpenRaise
            }, RowBand.BandOne));
                    stringList.Add(StringTable.Get(740972));
        }
      }
      else if (band == RowBand.BandTwo)
      {
                sGapsMatchingHandLeakL1 = StringTable.Get(740984);
        gapsMatchingHandLeakL1 = PositionStatsControl.CountDistinctHands(vals, RowBand.BandTwo);
        int firstNegativeCount = PositionStatsControl.CountNegativeValues(vals, ScenarioKey.All, RowBand.BandTwo);
        secondSum = PositionStatsControl.SumValues(vals, ScenarioKey.OpenLimp, RowBand.BandTwo);
        thirdSum = PositionStatsControl.SumValues(vals, ScenarioKey.OpenLimpHand, RowBand.BandTwo);
        fourthSum = PositionStatsControl.SumValues(vals, ScenarioKey.Unopened, RowBand.BandTwo);
        fifthSum = PositionStatsControl.SumValues(vals, ScenarioKey.OpenRaise, RowBand.BandTwo);
                // Adds a message when at least three of the band's rows have a negative All
                // amount.
                if (firstNegativeCount >= 3)
                    stringList.Add(StringTable.Get(741002));
                if (secondSum < 0.0 && thirdSum < 0.0)
        {
            if (buildL1HandsInDict)
            categorizedHands.Add(StringTable.Get(741014), PositionStatsControl.GetCommonHands(vals, new ScenarioKey[2]
            {
              ScenarioKey.OpenLimp,
              ScenarioKey.OpenLimpHand
            }, RowBand.BandTwo));
                    stringList.Add(StringTable.Get(741026));
        }
        // As in band one, this rule adds text only, with no hand category.
        if (secondSum < 0.0 && fourthSum > 0.0 && thirdSum > 0.0)
                    stringList.Add(StringTable.Get(741038));
                if (fifthSum < 0.0)
        {
            if (buildL1HandsInDict)
            categorizedHands.Add(StringTable.Get(741050), PositionStatsControl.GetCommonHands(vals, new ScenarioKey[1]
            {
              ScenarioKey.OpenRaise
            }, RowBand.BandTwo));
                    stringList.Add(StringTable.Get(741062));
        }
      }
      else if (band == RowBand.BandThree)
      {
        gapsMatchingHandLeakL1 = PositionStatsControl.CountDistinctHands(vals, RowBand.BandThree);
        secondSum = PositionStatsControl.SumValues(vals, ScenarioKey.OpenLimp, RowBand.BandThree);
        thirdSum = PositionStatsControl.SumValues(vals, ScenarioKey.OpenLimpHand, RowBand.BandThree);
        fourthSum = PositionStatsControl.SumValues(vals, ScenarioKey.Unopened, RowBand.BandThree);
        fifthSum = PositionStatsControl.SumValues(vals, ScenarioKey.OpenRaise, RowBand.BandThree);
        sGapsMatchingHandLeakL1 = StringTable.Get(741074);
        if (secondSum < 0.0 && thirdSum < 0.0)
        {
            if (buildL1HandsInDict)
            categorizedHands.Add(StringTable.Get(741096), PositionStatsControl.GetCommonHands(vals, new ScenarioKey[2]
            {
              ScenarioKey.OpenLimp,
              ScenarioKey.OpenLimpHand
            }, RowBand.BandThree));
                    stringList.Add(StringTable.Get(741108));
        }
        if (secondSum < 0.0 && fourthSum < 0.0)
        {
            if (buildL1HandsInDict)
            categorizedHands.Add(StringTable.Get(741120), PositionStatsControl.GetCommonHands(vals, new ScenarioKey[2]
            {
              ScenarioKey.OpenLimp,
              ScenarioKey.Unopened
            }, RowBand.BandThree));
                    stringList.Add(StringTable.Get(741132));
        }
        if (fifthSum < 0.0)
        {
            if (buildL1HandsInDict)
            categorizedHands.Add(StringTable.Get(741144), PositionStatsControl.GetCommonHands(vals, new ScenarioKey[1]
            {
              ScenarioKey.OpenRaise
            }, RowBand.BandThree));
                    stringList.Add(StringTable.Get(741156));
        }
      }
      else if (band == RowBand.BandFour)
      {
        gapsMatchingHandLeakL1 = PositionStatsControl.CountDistinctHands(vals, RowBand.BandFour);
        sGapsMatchingHandLeakL1 = StringTable.Get(741168);
        secondSum = PositionStatsControl.SumValues(vals, ScenarioKey.OpenLimp, RowBand.BandFour);
        thirdSum = PositionStatsControl.SumValues(vals, ScenarioKey.OpenLimpHand, RowBand.BandFour);
        fourthSum = PositionStatsControl.SumValues(vals, ScenarioKey.Unopened, RowBand.BandFour);
        fifthSum = PositionStatsControl.SumValues(vals, ScenarioKey.OpenRaise, RowBand.BandFour);
        if (secondSum < 0.0 && thirdSum < 0.0)
        {
            if (buildL1HandsInDict)
            categorizedHands.Add(StringTable.Get(741190), PositionStatsControl.GetCommonHands(vals, new ScenarioKey[2] { ScenarioKey.OpenLimp, ScenarioKey.OpenLimpHand }, RowBand.BandFour));
                    stringList.Add(StringTable.Get(741202));
        }
        if (secondSum < 0.0 && fourthSum < 0.0)
        {
            if (buildL1HandsInDict)
            categorizedHands.Add(StringTable.Get(741214), PositionStatsControl.GetCommonHands(vals, new ScenarioKey[2] { ScenarioKey.OpenLimp, ScenarioKey.Unopened }, RowBand.BandFour));
                    stringList.Add(StringTable.Get(741226));
        }
        if (fifthSum < 0.0)
        {
            if (buildL1HandsInDict)
            categorizedHands.Add(StringTable.Get(741238), PositionStatsControl.GetCommonHands(vals, new ScenarioKey[1]
            {
              ScenarioKey.OpenRaise
            }, RowBand.BandFour));
                    stringList.Add(StringTable.Get(741250));
        }
      }
      return stringList;
    }

    /// <summary>
    /// Returns early with an empty list when there are no results and bLimitDisplay is false.
    /// Otherwise it sets the title from FindLeaks and composes the advice text. With bLimitDisplay
    /// false the text goes into the label; with true the label is emptied. The returned list is
    /// FindLeaks's untranslated keys, or an empty list for an unregistered copy outside band one.
    /// </summary>
    private List<string> BuildAdvice(
      List<Dictionary<ScenarioKey, object[]>> vals,
      RowBand thisLimit,
      bool bLimitDisplay,
      out int gapsMatchingHandLeakL1)
    {
      gapsMatchingHandLeakL1 = 0;
      if (!this.hasResults && !bLimitDisplay)
        return new List<string>();
      this.detailsButton.Hide();
      string sGapsMatchingHandLeakL1;
      Dictionary<string, List<LeakBuster.BL.IHM2PlayerHand>> categorizedHands;
      // Hand categories are not built here; only the messages, count and title are used.
      List<string> stringList1 = FindLeaks(vals, thisLimit, bLimitDisplay, out gapsMatchingHandLeakL1, out sGapsMatchingHandLeakL1, out categorizedHands, false);
      this.adviceTitleLabel.Text = sGapsMatchingHandLeakL1;
      string str = "";
      List<string> stringList2;
      // Unregistered copies get one translated notice instead of advice for bands two to four.
      if (!LicenseState.Registered && thisLimit != RowBand.BandOne)
      {
        str = Localizer.Translate(StringTable.Get(741262));
      }
      else
      {
        stringList2 = new List<string>();
        stringList2.AddRange(stringList1);
        if (stringList2.Count == 0)
          stringList2.Add(StringTable.Get(741274));
        foreach (string str1 in stringList2)
          str = str + Localizer.Translate(str1) + Environment.NewLine + Environment.NewLine;
      }
      if (!bLimitDisplay)
      {
        this.adviceLabel.Text = str;
        // Scrolls back to the top so that new advice is read from its start.
        this.adviceScrollPanel.VerticalScroll.Value = 0;
        this.adviceScrollPanel.Refresh();
      }
      else
        this.adviceLabel.Text = "";
      stringList2 = !LicenseState.Registered && thisLimit != RowBand.BandOne ? new List<string>() : stringList1;
      return stringList2;
    }

    /// <summary>
    /// Ignores a click on a button that is already on, so clicking the active band does not rebuild
    /// advice. Otherwise it turns on only the clicked button and shows that band's advice.
    /// </summary>
    private void BandButton_Click(object sender, EventArgs e)
    {
      if ((sender as ToggleButton).On)
        return;
      this.bandOneButton.On = sender.Equals(this.bandOneButton);
      this.bandTwoButton.On = sender.Equals(this.bandTwoButton);
      this.bandThreeButton.On = sender.Equals(this.bandThreeButton);
      this.bandFourButton.On = sender.Equals(this.bandFourButton);
      BusyIndicator.Start();
      Button button = sender as Button;
      // Senders are compared by reference; one that matches none of the first three buttons falls
      // to band four.
      RowBand band = (object) button == (object) this.bandOneButton ? RowBand.BandOne : ((object) button == (object) this.bandTwoButton ? RowBand.BandTwo : ((object) button == (object) this.bandThreeButton ? RowBand.BandThree : RowBand.BandFour));
      this.ShowAdvice(band, false);
      BusyIndicator.Stop();
    }

        /// <summary>
        /// Draws the summary grid as a table on a 650×480 bitmap with a heading and, if requested
        /// and available, the registered email; the caller owns the returned image.
        /// </summary>
        internal Image CreateReportImage(bool bWithMail) {
            Image image = new Bitmap(650, 480);
            Graphics graphics = Graphics.FromImage(image);
            Font font1 = new Font(this.Font, FontStyle.Regular);
            Font font2 = new Font(this.Font, FontStyle.Bold);
            Font font3 = new Font(this.Font.FontFamily, 16f, FontStyle.Bold);
            Font font4 = new Font(this.Font.FontFamily, 13f, FontStyle.Regular);
            graphics.DrawImage(Resources.Step2_Back, 0, 0, image.Width, Resources.Step2_Back.Height);
            // Covers the strip from y = 475 down; the part of the rectangle beyond the bitmap is
            // clipped.
            graphics.FillRectangle(Brushes.Black, 0, image.Height - 5, image.Width, image.Height - 5);
            graphics.DrawString(StringTable.Get(741286), font3, Brushes.White, 245f, 65f);
            if (bWithMail && LeakBuster2._.Mainf.instance.GetRegisteredMail() != null)
                graphics.DrawString(LeakBuster2._.Mainf.instance.GetRegisteredMail(), font4, Brushes.White, 275f, 89f);
            // With a 650-pixel width the table starts at x = 325 − 201 + 7 = 131.
            int x = image.Width / 2 - 201 + 7;
            int y = 180;
            int columnX = x;
            List<int> columnWidths = new List<int>();
            foreach (DataGridViewColumn column in (BaseCollection)this.summaryGrid.Columns)
            {
                // A column with an empty header, such as the title column, gets a fixed 50-pixel
                // width. Other columns take the widest of their header and cell texts in the
                // regular font.
                if (column.HeaderText.Equals(""))
                {
                    columnWidths.Add(50);
                }
                else
                {
                    int maxWidth = (int)graphics.MeasureString(column.HeaderText, font1).Width;
                    foreach (DataGridViewRow row in (IEnumerable)this.summaryGrid.Rows)
                    {
                        if (row.Cells[column.Index].Value != null)
                        {
                            int cellWidth = (int)graphics.MeasureString(row.Cells[column.Index].Value.ToString(), font1).Width;
                            if (cellWidth > maxWidth)
                                maxWidth = cellWidth;
                        }
                    }
                    columnWidths.Add(maxWidth);
                }
            }
            for (int index1 = 0; index1 < this.summaryGrid.Columns.Count; ++index1)
            {
                string headerText = this.summaryGrid.Columns[index1].HeaderText;
                SizeF sizeF = graphics.MeasureString(headerText, font2);
                int width = columnWidths[index1];
                // The header cell over column 0 is not drawn, but its width still moves later
                // columns to the right.
                if (index1 != 0)
                {
                    graphics.FillRectangle(Brushes.Black, (float)columnX, (float)y, (float)(width + 20), 20f);
                    graphics.DrawRectangle(Pens.Black, (float)columnX, (float)y, (float)(width + 20), 20f);
                    // Text is centred in a box that is the measured width plus 20 pixels padding
                    // and 20 pixels high.
                    graphics.DrawString(headerText, font2, Brushes.White, new PointF((float)(columnX + (width + 20) / 2) - sizeF.Width / 2f, (float)(y + 10) - sizeF.Height / 2f));
                }
                columnX = columnX + width + 20;
            }
            // Data rows start under the header at y = 200 and step 20 pixels; twelve rows end at y
            // = 440.
            int rowY = y + 20;
            for (int index1 = 0; index1 < this.summaryGrid.Rows.Count; ++index1)
            {
                int cellX = x;
                for (int index2 = 0; index2 < this.summaryGrid.Columns.Count; ++index2)
                {
                    Font font5 = index2 == 0 ? font2 : font1;
                    DataGridViewCell cell = this.summaryGrid.Rows[index1].Cells[index2];
                    string s = "";
                    if (cell.Value != null)
                        s = cell.Value.ToString();
                    SizeF sizeF = graphics.MeasureString(s, font5);
                    int width = columnWidths[index2];
                    // Column 0 is drawn black with white text; an empty cell is transparent, and
                    // any other cell reuses its grid background colour.
                    graphics.FillRectangle(new SolidBrush(index2 == 0 ? Color.Black : (cell.Value == null ? Color.Transparent : cell.Style.BackColor)), (float)cellX, (float)rowY, (float)(width + 20), 20f);
                    graphics.DrawRectangle(Pens.Black, (float)cellX, (float)rowY, (float)(width + 20), 20f);
                    graphics.DrawString(s, font5, index2 == 0 ? Brushes.White : Brushes.Black, new PointF((float)(cellX + (width + 20) / 2) - sizeF.Width / 2f, (float)(rowY + 10) - sizeF.Height / 2f));
                    cellX = cellX + width + 20;
                }
                rowY += 20;
            }
            return image;
        }

        /// <summary>
        /// Only header cells (row −1) set the tooltip, using the column's header tooltip text; any
        /// exception from the lookup is swallowed.
        /// </summary>
        private void SummaryGrid_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex == -1)
                    this.toolTip.SetToolTip(this.summaryGrid, this.summaryGrid.Columns[e.ColumnIndex].HeaderCell.ToolTipText.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the hands behind a clicked summary cell. For cells built from saved statistics, it
        /// queries the hands again with the last run's filters and no hand source. The result is
        /// written into slot 1, but slot 3 stays true, so every click queries again.
        /// </summary>
        private void SummaryGrid_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            Logger.Log(StringTable.Get(741356));
            this.handsGrid.EnableHeadersVisualStyles = false;
            Logger.Log(StringTable.Get(741398));
            // Returns before the hands grid is cleared, so the previous list stays on screen.
            if (e.ColumnIndex < 0 || e.RowIndex < 0 || this.summaryGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag == null)
                return;
            this.handsGrid.Rows.Clear();
            // Unregistered copies see no hands for rows 6 and up; the grid was already emptied, so
            // it stays blank.
            if (e.RowIndex >= 6 && !LicenseState.Registered)
                return;
            BusyIndicator.Start();
            this.Cursor = Cursors.WaitCursor;
            object[] tag = (object[])this.summaryGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag;
            bool flag = (bool)tag[3];
            List<LeakBuster.BL.IHM2PlayerHand> hands = new List<LeakBuster.BL.IHM2PlayerHand>();
            if (flag)
            {
                double amountWon = 0.0;
                double bigBlindsWon = 0.0;
                hands = PlayerHandStats.FilterHands(this.lastStake, tag[4].ToString(), (ScenarioKey) tag[5], ref amountWon, ref bigBlindsWon, this.lastOffTable, this.lastAnsweredPostflopBet, this.lastGameType, this.lastIsIncluded, this.lastLimitTypeIndex, this.lastStartDate, this.lastEndDate, (LeakBuster.BL.IHM2PlayerHand[]) null);
                tag[1] = hands;
                this.summaryGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag = tag;
            }
            else
                hands = tag[1] as List<LeakBuster.BL.IHM2PlayerHand>;
            this.FillHandsGrid(hands);
            this.Cursor = Cursors.Default;
            BusyIndicator.Stop();
            Logger.Log(StringTable.Get(741452));
        }

        /// <summary>
        /// Adds one hands-grid row per hand, with rendered card images, translated position and
        /// facing-action labels, and red or green colouring by net result. Each element is cast to
        /// the concrete hand type in the foreach; an exception is reported and leaves the rows
        /// added so far.
        /// </summary>
        private void FillHandsGrid(List<LeakBuster.BL.IHM2PlayerHand> allHands)
        {
            Logger.Log(StringTable.Get(741502) + allHands.Count.ToString());
            try
            {
                foreach (LeakBuster.BL.HM2PlayerHand hm2PlayerHand in allHands)
                {
                    Image image1 = PlayerHandStats.RenderHand(new string[2]
                    {
            hm2PlayerHand.HoleCardsAsIntArray[0].ToString(),
            hm2PlayerHand.HoleCardsAsIntArray[1].ToString()
                    });
                    // Winner cards are rendered only when exactly two are known and the flop only
                    // when all three are; otherwise an empty array is rendered.
                    Image image2 = PlayerHandStats.RenderHand(hm2PlayerHand.WinningHoleCards != null && hm2PlayerHand.WinningHoleCards.Length == 2 ? new string[2]
                    {
              hm2PlayerHand.WinningHoleCards[0].ToString(),
              hm2PlayerHand.WinningHoleCards[1].ToString()
                    } : new string[0]);
                    Image image3 = PlayerHandStats.RenderHand(hm2PlayerHand.FlopCardsAsIntArray != null && hm2PlayerHand.FlopCardsAsIntArray.Length == 3 ? new string[3]
                    {
              hm2PlayerHand.FlopCardsAsIntArray[0].ToString(),
              hm2PlayerHand.FlopCardsAsIntArray[1].ToString(),
              hm2PlayerHand.FlopCardsAsIntArray[2].ToString()
                    } : new string[0]);
                    Image image4 = PlayerHandStats.RenderHand(new string[1] { hm2PlayerHand.RiverCard.ToString() });
                    Image image5 = PlayerHandStats.RenderHand(new string[1] { hm2PlayerHand.TurnCard.ToString() });
                    string facingActionText;
                    switch (hm2PlayerHand.PreflopActionFacingPlayer)
                    {
                        case LeakBuster.BL.PreflopActionFacingPlayerType.TwoOrMoreRaisers:
                            facingActionText = StringTable.Get(741520);
                            break;
                        case LeakBuster.BL.PreflopActionFacingPlayerType.BehindLimpers:
                            facingActionText = StringTable.Get(741552);
                            break;
                        case LeakBuster.BL.PreflopActionFacingPlayerType.RaiserPlusCallers:
                            facingActionText = StringTable.Get(741572);
                            break;
                        case LeakBuster.BL.PreflopActionFacingPlayerType.Raiser:
                            facingActionText = StringTable.Get(741608);
                            break;
                        case LeakBuster.BL.PreflopActionFacingPlayerType.Unopened:
                            facingActionText = StringTable.Get(741632);
                            break;
                        default:
                            facingActionText = "";
                            break;
                    }
                    string positionText;
                    switch (PlayerHandStats.GetPosition(hm2PlayerHand))
                    {
                        case LeakBuster.BL.PositionType.Button:
                            positionText = StringTable.Get(741652);
                            break;
                        case LeakBuster.BL.PositionType.Cutoff:
                            positionText = StringTable.Get(741660);
                            break;
                        case LeakBuster.BL.PositionType.MiddlePosition:
                            positionText = StringTable.Get(741670);
                            break;
                        case LeakBuster.BL.PositionType.SmallBlind:
                            positionText = StringTable.Get(741678);
                            break;
                        case LeakBuster.BL.PositionType.BigBlind:
                            positionText = StringTable.Get(741686);
                            break;
                        case LeakBuster.BL.PositionType.EarlyPosition:
                            positionText = StringTable.Get(741694);
                            break;
                        default:
                            positionText = "";
                            break;
                    }
                    // The 21 values follow the hands-grid column order set in InitializeComponent;
                    // the turn image goes before the river image. EV difference is cents / 100
                    // rounded to two places, so −1234 becomes −12.34. The all-in street is blank
                    // when it is preflop.
                    int rowIndex = this.handsGrid.Rows.Add(hm2PlayerHand.HandTimestamp, hm2PlayerHand.GameTypeDescription, image1, hm2PlayerHand.PreflopActionsString, image3, hm2PlayerHand.FlopActionsString, image5, hm2PlayerHand.TurnActionsString, image4, hm2PlayerHand.RiverActionsString, hm2PlayerHand.NetAmountWon, (hm2PlayerHand.NetAmountWon / hm2PlayerHand.HandBigBlindSize), Math.Round((double)hm2PlayerHand.EVDifferenceInCents / 100.0, 2), positionText, facingActionText, hm2PlayerHand.Action, (hm2PlayerHand.StreetWentAllIn == LeakBuster.BL.StreetType.Preflop ? "" : hm2PlayerHand.StreetWentAllIn.ToString()), hm2PlayerHand.EVEquityString, hm2PlayerHand.WinningPlayerName, image2, hm2PlayerHand.WinningPlayerNetAmountWon);
                    // The row is red for a loss and green for zero or a win; the named column's
                    // text turns dark red or dark green to match.
                    this.handsGrid.Rows[rowIndex].DefaultCellStyle.BackColor = hm2PlayerHand.NetAmountWon < 0M ? Color.FromArgb(247, 143, 143) : Color.FromArgb(170, 215, 189);
                    this.handsGrid.Rows[rowIndex].Cells[StringTable.Get(741702)].Style.ForeColor = hm2PlayerHand.NetAmountWon < 0M ? Color.DarkRed : Color.DarkGreen;
                    this.handsGrid.Rows[rowIndex].Tag = hm2PlayerHand;
                    this.handsGrid.Rows[rowIndex].Selected = false;
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                ErrorReporter.Report(ex, StringTable.Get(741726));
            }
        }

        private void DetailsButton_Click(object sender, EventArgs e) {
            // Opens a modeless details window, then loads its content.
            DetailsForm detailsForm = new DetailsForm();
            detailsForm.Show();
            detailsForm.ShowContent(StringTable.Get(741756), StringTable.Get(741852), false);
        }

        private void ExportLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Moves the step navigation to step 5.
            NavigationService.GoToStep(5);
        }


        internal void ResetDefaultFilter() {
            // Resets the shared filter, which affects every instance.
            DefaultFilter.Reset();
        }

        protected override void Dispose(bool disposing) {
            // Disposes the designer container, which owns the tooltip.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out all child controls and grid columns. The column Name values set
        /// here are the keys that the constructor, SetLocalizedText and the named-column helpers
        /// look up, and the summary grid's column order (title, then five scenarios) matches the
        /// column + 1 indexing in RunAnalysis.
        /// </summary>
        private void InitializeComponent() {
            this.components = (IContainer)new Container();
            DataGridViewCellStyle style1 = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            DataGridViewCellStyle style4 = new DataGridViewCellStyle();
            DataGridViewCellStyle style5 = new DataGridViewCellStyle();
            DataGridViewCellStyle style6 = new DataGridViewCellStyle();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (PositionStatsControl));
            DataGridViewCellStyle style7 = new DataGridViewCellStyle();
            DataGridViewCellStyle style8 = new DataGridViewCellStyle();
            DataGridViewCellStyle style9 = new DataGridViewCellStyle();
            DataGridViewCellStyle style10 = new DataGridViewCellStyle();
            DataGridViewCellStyle style11 = new DataGridViewCellStyle();
            DataGridViewCellStyle style12 = new DataGridViewCellStyle();
            DataGridViewCellStyle style13 = new DataGridViewCellStyle();
            DataGridViewCellStyle style14 = new DataGridViewCellStyle();
            DataGridViewCellStyle style15 = new DataGridViewCellStyle();
            DataGridViewCellStyle style16 = new DataGridViewCellStyle();
            this.advicePanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.adviceTitleLabel = new Label();
            this.adviceScrollPanel = new Panel();
            this.detailsButton = new ToggleButton();
            this.adviceLabel = new Label();
            this.bandFourButton = new ToggleButton();
            this.bandThreeButton = new ToggleButton();
            this.bandTwoButton = new ToggleButton();
            this.bandOneButton = new ToggleButton();
            this.toolTip = new ToolTip(this.components);
            this.exportPicture = new PictureBox();
            this.exportLink = new LinkLabel();
            this.summaryGrid = new ResultsGrid();
            this.titleColumn = new DataGridViewTextBoxColumn();
            this.scenarioColumn1 = new DataGridViewTextBoxColumn();
            this.scenarioColumn2 = new DataGridViewTextBoxColumn();
            this.scenarioColumn3 = new DataGridViewTextBoxColumn();
            this.scenarioColumn4 = new DataGridViewTextBoxColumn();
            this.scenarioColumn5 = new DataGridViewTextBoxColumn();
            this.handsGrid = new ResultsGrid();
            this.timestampColumn = new DataGridViewTextBoxColumn();
            this.gameTypeColumn = new DataGridViewTextBoxColumn();
            this.holeCardsColumn = new DataGridViewImageColumn();
            this.preflopActionsColumn = new DataGridViewTextBoxColumn();
            this.flopCardsColumn = new DataGridViewImageColumn();
            this.flopActionsColumn = new DataGridViewTextBoxColumn();
            this.turnCardColumn = new DataGridViewImageColumn();
            this.turnActionsColumn = new DataGridViewTextBoxColumn();
            this.riverCardColumn = new DataGridViewImageColumn();
            this.riverActionsColumn = new DataGridViewTextBoxColumn();
            this.netWonColumn = new DataGridViewTextBoxColumn();
            this.netWonBigBlindsColumn = new DataGridViewTextBoxColumn();
            this.evDifferenceColumn = new DataGridViewTextBoxColumn();
            this.positionColumn = new DataGridViewTextBoxColumn();
            this.facingActionColumn = new DataGridViewTextBoxColumn();
            this.actionColumn = new DataGridViewTextBoxColumn();
            this.allInStreetColumn = new DataGridViewTextBoxColumn();
            this.equityColumn = new DataGridViewTextBoxColumn();
            this.winnerColumn = new DataGridViewTextBoxColumn();
            this.winnerCardsColumn = new DataGridViewImageColumn();
            this.winnerNetWonColumn = new DataGridViewTextBoxColumn();
            this.advicePanel.SuspendLayout();
            this.adviceScrollPanel.SuspendLayout();
            ((ISupportInitialize) this.exportPicture).BeginInit();
            ((ISupportInitialize) this.summaryGrid).BeginInit();
            ((ISupportInitialize) this.handsGrid).BeginInit();
            this.SuspendLayout();
            this.advicePanel.BackColor = Color.Transparent;
            this.advicePanel.CanvasColor = SystemColors.Control;
            this.advicePanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.advicePanel.Controls.Add(this.adviceTitleLabel);
            this.advicePanel.Controls.Add(this.adviceScrollPanel);
            this.advicePanel.Controls.Add(this.bandFourButton);
            this.advicePanel.Controls.Add(this.bandThreeButton);
            this.advicePanel.Controls.Add(this.bandTwoButton);
            this.advicePanel.Controls.Add(this.bandOneButton);
            this.advicePanel.Font = new Font(StringTable.Get(741948), 8f, FontStyle.Bold);
            this.advicePanel.Location = new Point(618, 9);
            this.advicePanel.Name = StringTable.Get(741964);
            this.advicePanel.Size = new Size(305, 324);
            this.advicePanel.Style.BackColor = Color.White;
            this.advicePanel.Style.BackColor2 = Color.FromArgb(245, 246, 248);
            this.advicePanel.Style.BackColorGradientAngle = 90;
            this.advicePanel.Style.BackColorGradientType = DevComponents.DotNetBar.eGradientType.Radial;
            this.advicePanel.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.advicePanel.Style.BorderBottomWidth = 1;
            this.advicePanel.Style.BorderColor = Color.Black;
            this.advicePanel.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.advicePanel.Style.BorderLeftWidth = 1;
            this.advicePanel.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.advicePanel.Style.BorderRightWidth = 1;
            this.advicePanel.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.advicePanel.Style.BorderTopWidth = 1;
            this.advicePanel.Style.Class = "";
            this.advicePanel.Style.CornerDiameter = 10;
            this.advicePanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.advicePanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.advicePanel.Style.TextColor = Color.DarkRed;
            this.advicePanel.Style.TextShadowColor = SystemColors.ActiveBorder;
            this.advicePanel.Style.TextShadowOffset = new Point(1, 1);
            this.advicePanel.StyleMouseDown.Class = "";
            this.advicePanel.StyleMouseOver.Class = "";
            this.advicePanel.TabIndex = 43;
            this.advicePanel.Text = StringTable.Get(741990);
            this.adviceTitleLabel.Font = new Font(StringTable.Get(742034), 8f, FontStyle.Bold | FontStyle.Underline);
            this.adviceTitleLabel.Location = new Point(3, 0);
            this.adviceTitleLabel.Name = StringTable.Get(742050);
            this.adviceTitleLabel.Size = new Size(287, 32);
            this.adviceTitleLabel.TabIndex = 45;
            this.adviceTitleLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.adviceScrollPanel.AutoScroll = true;
            this.adviceScrollPanel.Controls.Add(this.detailsButton);
            this.adviceScrollPanel.Controls.Add(this.adviceLabel);
            this.adviceScrollPanel.Location = new Point(3, 35);
            this.adviceScrollPanel.Name = StringTable.Get(742080);
            this.adviceScrollPanel.Size = new Size(287, 230);
            this.adviceScrollPanel.TabIndex = 44;
            this.detailsButton.Font = new Font(StringTable.Get(742102), 7f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
            this.detailsButton.Location = new Point(79, 3);
            this.detailsButton.Name = StringTable.Get(742146);
            this.detailsButton.On = false;
            this.detailsButton.Size = new Size(135, 22);
            this.detailsButton.TabIndex = 59;
            this.detailsButton.Text = StringTable.Get(742174);
            this.detailsButton.UseVisualStyleBackColor = true;
            this.detailsButton.Visible = false;
            this.detailsButton.Click += new EventHandler(this.DetailsButton_Click);
            this.adviceLabel.AutoSize = true;
            this.adviceLabel.Location = new Point(0, 0);
            this.adviceLabel.MaximumSize = new Size(270, 0);
            this.adviceLabel.Name = StringTable.Get(742216);
            this.adviceLabel.Size = new Size(0, 13);
            this.adviceLabel.TabIndex = 5;
            this.bandFourButton.Font = new Font(StringTable.Get(742236), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 204);
            this.bandFourButton.Location = new Point(223, 271);
            this.bandFourButton.Name = StringTable.Get(742280);
            this.bandFourButton.On = false;
            this.bandFourButton.Size = new Size(67, 23);
            this.bandFourButton.TabIndex = 3;
            this.bandFourButton.Text = StringTable.Get(742298);
            this.bandFourButton.UseVisualStyleBackColor = true;
            this.bandFourButton.Click += new EventHandler(this.BandButton_Click);
            this.bandThreeButton.Font = new Font(StringTable.Get(742316), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 204);
            this.bandThreeButton.Location = new Point(150, 271);
            this.bandThreeButton.Name = StringTable.Get(742360);
            this.bandThreeButton.On = false;
            this.bandThreeButton.Size = new Size(67, 23);
            this.bandThreeButton.TabIndex = 2;
            this.bandThreeButton.Text = StringTable.Get(742378);
            this.bandThreeButton.UseVisualStyleBackColor = true;
            this.bandThreeButton.Click += new EventHandler(this.BandButton_Click);
            this.bandTwoButton.Font = new Font(StringTable.Get(742396), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 204);
            this.bandTwoButton.Location = new Point(76, 271);
            this.bandTwoButton.Name = StringTable.Get(742440);
            this.bandTwoButton.On = false;
            this.bandTwoButton.Size = new Size(67, 23);
            this.bandTwoButton.TabIndex = 1;
            this.bandTwoButton.Text = StringTable.Get(742458);
            this.bandTwoButton.UseVisualStyleBackColor = true;
            this.bandTwoButton.Click += new EventHandler(this.BandButton_Click);
            this.bandOneButton.Font = new Font(StringTable.Get(742476), 8f, FontStyle.Bold);
            this.bandOneButton.Location = new Point(3, 271);
            this.bandOneButton.Name = StringTable.Get(742492);
            this.bandOneButton.On = false;
            this.bandOneButton.Size = new Size(67, 23);
            this.bandOneButton.TabIndex = 0;
            this.bandOneButton.Text = StringTable.Get(742510);
            this.bandOneButton.UseVisualStyleBackColor = true;
            this.bandOneButton.Click += new EventHandler(this.BandButton_Click);
            this.exportPicture.BackColor = Color.DimGray;
            this.exportPicture.Image = Resources.export_small;
            this.exportPicture.Location = new Point(15, 15);
            this.exportPicture.Name = StringTable.Get(742528);
            this.exportPicture.Size = new Size(13, 13);
            this.exportPicture.SizeMode = PictureBoxSizeMode.StretchImage;
            this.exportPicture.TabIndex = 44;
            this.exportPicture.TabStop = false;
            this.exportLink.BackColor = Color.DimGray;
            this.exportLink.Font = new Font(StringTable.Get(742554), 6.5f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
            this.exportLink.LinkColor = Color.White;
            this.exportLink.Location = new Point(11, 11);
            this.exportLink.Name = StringTable.Get(742598);
            this.exportLink.Size = new Size(145, 18);
            this.exportLink.TabIndex = 46;
            this.exportLink.TabStop = true;
            this.exportLink.Text = StringTable.Get(742626);
            this.exportLink.TextAlign = ContentAlignment.MiddleCenter;
            this.exportLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ExportLink_LinkClicked);

            this.summaryGrid.AllowUserToAddRows = false;
            this.summaryGrid.AllowUserToDeleteRows = false;
            this.summaryGrid.AllowUserToResizeColumns = false;
            this.summaryGrid.AllowUserToResizeRows = false;
            this.summaryGrid.BackgroundColor = SystemColors.ControlLightLight;
            style1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style1.BackColor = SystemColors.Control;
            style1.Font = new Font(StringTable.Get(742656), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
            style1.ForeColor = SystemColors.WindowText;
            style1.SelectionBackColor = SystemColors.Highlight;
            style1.SelectionForeColor = SystemColors.HighlightText;
            style1.WrapMode = DataGridViewTriState.True;
            this.summaryGrid.ColumnHeadersDefaultCellStyle = style1;
            this.summaryGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.summaryGrid.Columns.AddRange((DataGridViewColumn) this.titleColumn, (DataGridViewColumn) this.scenarioColumn1, (DataGridViewColumn) this.scenarioColumn2, (DataGridViewColumn) this.scenarioColumn3, (DataGridViewColumn) this.scenarioColumn4, (DataGridViewColumn) this.scenarioColumn5);
            style2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style2.BackColor = SystemColors.Window;
            style2.Font = new Font(StringTable.Get(742700), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
            style2.ForeColor = SystemColors.ControlText;
            style2.SelectionBackColor = SystemColors.Highlight;
            style2.SelectionForeColor = SystemColors.ControlText;
            style2.WrapMode = DataGridViewTriState.False;
            this.summaryGrid.DefaultCellStyle = style2;
            this.summaryGrid.GridColor = Color.FromArgb(169, 181, 205);
            this.summaryGrid.Location = new Point(8, 9);
            this.summaryGrid.Name = StringTable.Get(742744);
            this.summaryGrid.ReadOnly = true;
            this.summaryGrid.RowHeadersVisible = false;
            this.summaryGrid.ShowCellToolTips = false;
            this.summaryGrid.Size = new Size(603, 324);
            this.summaryGrid.TabIndex = 0;
            this.summaryGrid.CellClick += new DataGridViewCellEventHandler(this.SummaryGrid_CellClick);
            this.summaryGrid.CellMouseEnter += new DataGridViewCellEventHandler(this.SummaryGrid_CellMouseEnter);
            this.summaryGrid.CellMouseUp += new DataGridViewCellMouseEventHandler(this.SummaryGrid_CellMouseUp);
            this.titleColumn.FillWeight = 170f;
            this.titleColumn.HeaderText = "";
            this.titleColumn.Name = StringTable.Get(742762);
            this.titleColumn.ReadOnly = true;
            this.titleColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.titleColumn.Width = 147;
            this.scenarioColumn1.HeaderText = StringTable.Get(742776);
            this.scenarioColumn1.Name = StringTable.Get(742792);
            this.scenarioColumn1.ReadOnly = true;
            this.scenarioColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.scenarioColumn1.Width = 91;
            this.scenarioColumn2.HeaderText = StringTable.Get(742810);
            this.scenarioColumn2.Name = StringTable.Get(742818);
            this.scenarioColumn2.ReadOnly = true;
            this.scenarioColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.scenarioColumn2.Width = 90;
            this.scenarioColumn3.HeaderText = StringTable.Get(742828);
            this.scenarioColumn3.Name = StringTable.Get(742838);
            this.scenarioColumn3.ReadOnly = true;
            this.scenarioColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.scenarioColumn3.Width = 90;
            this.scenarioColumn4.HeaderText = StringTable.Get(742850);
            this.scenarioColumn4.Name = StringTable.Get(742858);
            this.scenarioColumn4.ReadOnly = true;
            this.scenarioColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.scenarioColumn4.Width = 90;
            this.scenarioColumn5.HeaderText = StringTable.Get(742868);
            this.scenarioColumn5.Name = StringTable.Get(742878);
            this.scenarioColumn5.ReadOnly = true;
            this.scenarioColumn5.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.scenarioColumn5.Width = 92;
            this.handsGrid.AllowUserToAddRows = false;
            this.handsGrid.AllowUserToDeleteRows = false;
            this.handsGrid.AllowUserToResizeColumns = false;
            this.handsGrid.AllowUserToResizeRows = false;
            this.handsGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.handsGrid.BackgroundColor = SystemColors.ControlLightLight;
            style3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style3.BackColor = SystemColors.Control;
            style3.Font = new Font(StringTable.Get(742890), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
            style3.ForeColor = SystemColors.WindowText;
            style3.SelectionBackColor = SystemColors.Highlight;
            style3.SelectionForeColor = SystemColors.HighlightText;
            style3.WrapMode = DataGridViewTriState.True;
            this.handsGrid.ColumnHeadersDefaultCellStyle = style3;
            this.handsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.handsGrid.Columns.AddRange((DataGridViewColumn) this.timestampColumn, (DataGridViewColumn) this.gameTypeColumn, (DataGridViewColumn) this.holeCardsColumn, (DataGridViewColumn) this.preflopActionsColumn, (DataGridViewColumn) this.flopCardsColumn, (DataGridViewColumn) this.flopActionsColumn, (DataGridViewColumn) this.turnCardColumn, (DataGridViewColumn) this.turnActionsColumn, (DataGridViewColumn) this.riverCardColumn, (DataGridViewColumn) this.riverActionsColumn, (DataGridViewColumn) this.netWonColumn, (DataGridViewColumn) this.netWonBigBlindsColumn, (DataGridViewColumn) this.evDifferenceColumn, (DataGridViewColumn) this.positionColumn, (DataGridViewColumn) this.facingActionColumn, (DataGridViewColumn) this.actionColumn, (DataGridViewColumn) this.allInStreetColumn, (DataGridViewColumn) this.equityColumn, (DataGridViewColumn) this.winnerColumn, (DataGridViewColumn) this.winnerCardsColumn, (DataGridViewColumn) this.winnerNetWonColumn);
            style4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style4.BackColor = SystemColors.Window;
            style4.Font = new Font(StringTable.Get(742934), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
            style4.ForeColor = SystemColors.ControlText;
            style4.SelectionBackColor = SystemColors.Highlight;
            style4.SelectionForeColor = SystemColors.ControlText;
            style4.WrapMode = DataGridViewTriState.False;
            this.handsGrid.DefaultCellStyle = style4;
            this.handsGrid.GridColor = Color.FromArgb(169, 181, 205);
            this.handsGrid.HighlightSelectedColumnHeaders = false;
            this.handsGrid.Location = new Point(8, 343);
            this.handsGrid.MultiSelect = false;
            this.handsGrid.Name = StringTable.Get(742978);
            this.handsGrid.ReadOnly = true;
            this.handsGrid.RowHeadersVisible = false;
            style5.SelectionBackColor = Color.Red;
            this.handsGrid.RowsDefaultCellStyle = style5;
            this.handsGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.handsGrid.Size = new Size(915, 346);
            this.handsGrid.TabIndex = 42;
            this.handsGrid.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.HandsGrid_CellMouseDoubleClick);
            this.timestampColumn.DataPropertyName = StringTable.Get(743012);
            this.timestampColumn.HeaderText = StringTable.Get(743042);
            this.timestampColumn.Name = StringTable.Get(743054);
            this.timestampColumn.ReadOnly = true;
            this.gameTypeColumn.DataPropertyName = StringTable.Get(743072);
            this.gameTypeColumn.HeaderText = StringTable.Get(743114);
            this.gameTypeColumn.Name = StringTable.Get(743130);
            this.gameTypeColumn.ReadOnly = true;
            this.holeCardsColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            this.holeCardsColumn.DataPropertyName = StringTable.Get(743150);
            style6.Alignment = DataGridViewContentAlignment.TopLeft;
            style6.NullValue = componentResourceManager.GetObject(StringTable.Get(743176));
            this.holeCardsColumn.DefaultCellStyle = style6;
            this.holeCardsColumn.HeaderText = StringTable.Get(743244);
            this.holeCardsColumn.Name = StringTable.Get(743258);
            this.holeCardsColumn.ReadOnly = true;
            this.holeCardsColumn.Resizable = DataGridViewTriState.True;
            this.holeCardsColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            this.holeCardsColumn.Width = 5;
            this.preflopActionsColumn.DataPropertyName = StringTable.Get(743278);
            this.preflopActionsColumn.HeaderText = "";
            this.preflopActionsColumn.Name = StringTable.Get(743328);
            this.preflopActionsColumn.ReadOnly = true;
            this.preflopActionsColumn.Width = 5;
            this.flopCardsColumn.DataPropertyName = StringTable.Get(743348);
            style7.Alignment = DataGridViewContentAlignment.TopLeft;
            style7.NullValue = componentResourceManager.GetObject(StringTable.Get(743364));
            this.flopCardsColumn.DefaultCellStyle = style7;
            this.flopCardsColumn.HeaderText = StringTable.Get(743432);
            this.flopCardsColumn.Name = StringTable.Get(743444);
            this.flopCardsColumn.ReadOnly = true;
            this.flopCardsColumn.Resizable = DataGridViewTriState.True;
            this.flopCardsColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            this.flopActionsColumn.DataPropertyName = StringTable.Get(743464);
            this.flopActionsColumn.HeaderText = "";
            this.flopActionsColumn.Name = StringTable.Get(743508);
            this.flopActionsColumn.ReadOnly = true;
            this.flopActionsColumn.Width = 5;
            this.turnCardColumn.DataPropertyName = StringTable.Get(743528);
            style8.Alignment = DataGridViewContentAlignment.TopLeft;
            style8.NullValue = componentResourceManager.GetObject(StringTable.Get(743544));
            this.turnCardColumn.DefaultCellStyle = style8;
            this.turnCardColumn.HeaderText = StringTable.Get(743612);
            this.turnCardColumn.Name = StringTable.Get(743624);
            this.turnCardColumn.ReadOnly = true;
            this.turnCardColumn.Resizable = DataGridViewTriState.True;
            this.turnCardColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            this.turnActionsColumn.DataPropertyName = StringTable.Get(743644);
            this.turnActionsColumn.HeaderText = "";
            this.turnActionsColumn.Name = StringTable.Get(743688);
            this.turnActionsColumn.ReadOnly = true;
            this.turnActionsColumn.Width = 5;
            this.riverCardColumn.DataPropertyName = StringTable.Get(743708);
            style9.Alignment = DataGridViewContentAlignment.TopLeft;
            style9.NullValue = componentResourceManager.GetObject(StringTable.Get(743726));
            this.riverCardColumn.DefaultCellStyle = style9;
            this.riverCardColumn.HeaderText = StringTable.Get(743794);
            this.riverCardColumn.Name = StringTable.Get(743808);
            this.riverCardColumn.ReadOnly = true;
            this.riverCardColumn.Resizable = DataGridViewTriState.True;
            this.riverCardColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            this.riverActionsColumn.DataPropertyName = StringTable.Get(743828);
            this.riverActionsColumn.HeaderText = "";
            this.riverActionsColumn.Name = StringTable.Get(743874);
            this.riverActionsColumn.ReadOnly = true;
            this.riverActionsColumn.Width = 5;
            this.netWonColumn.DataPropertyName = StringTable.Get(743894);
            style10.Format = StringTable.Get(743930);
            this.netWonColumn.DefaultCellStyle = style10;
            this.netWonColumn.HeaderText = StringTable.Get(743944);
            this.netWonColumn.Name = StringTable.Get(743950);
            this.netWonColumn.ReadOnly = true;
            this.netWonBigBlindsColumn.DataPropertyName = StringTable.Get(743974);
            style11.Format = StringTable.Get(744002);
            this.netWonBigBlindsColumn.DefaultCellStyle = style11;
            this.netWonBigBlindsColumn.HeaderText = StringTable.Get(744014);
            this.netWonBigBlindsColumn.Name = StringTable.Get(744024);
            this.netWonBigBlindsColumn.ReadOnly = true;
            this.evDifferenceColumn.DataPropertyName = StringTable.Get(744044);
            style12.Format = StringTable.Get(744068);
            this.evDifferenceColumn.DefaultCellStyle = style12;
            this.evDifferenceColumn.HeaderText = StringTable.Get(744082);
            this.evDifferenceColumn.Name = StringTable.Get(744104);
            this.evDifferenceColumn.ReadOnly = true;
            this.positionColumn.DataPropertyName = StringTable.Get(744124);
            this.positionColumn.HeaderText = StringTable.Get(744152);
            this.positionColumn.Name = StringTable.Get(744162);
            this.positionColumn.ReadOnly = true;
            this.facingActionColumn.DataPropertyName = StringTable.Get(744182);
            this.facingActionColumn.HeaderText = StringTable.Get(744212);
            this.facingActionColumn.Name = StringTable.Get(744244);
            this.facingActionColumn.ReadOnly = true;
            this.actionColumn.DataPropertyName = StringTable.Get(744264);
            this.actionColumn.HeaderText = StringTable.Get(744280);
            this.actionColumn.Name = StringTable.Get(744296);
            this.actionColumn.ReadOnly = true;
            this.allInStreetColumn.DataPropertyName = StringTable.Get(744316);
            this.allInStreetColumn.HeaderText = StringTable.Get(744338);
            this.allInStreetColumn.Name = StringTable.Get(744354);
            this.allInStreetColumn.ReadOnly = true;
            this.equityColumn.DataPropertyName = StringTable.Get(744374);
            style13.Format = StringTable.Get(744404);
            style13.NullValue = null;
            this.equityColumn.DefaultCellStyle = style13;
            this.equityColumn.HeaderText = StringTable.Get(744412);
            this.equityColumn.Name = StringTable.Get(744432);
            this.equityColumn.ReadOnly = true;
            this.winnerColumn.DataPropertyName = StringTable.Get(744452);
            this.winnerColumn.HeaderText = StringTable.Get(744476);
            this.winnerColumn.Name = StringTable.Get(744492);
            this.winnerColumn.ReadOnly = true;
            this.winnerCardsColumn.DataPropertyName = StringTable.Get(744512);
            style14.Alignment = DataGridViewContentAlignment.TopLeft;
            style14.NullValue = componentResourceManager.GetObject(StringTable.Get(744554));
            this.winnerCardsColumn.DefaultCellStyle = style14;
            this.winnerCardsColumn.HeaderText = StringTable.Get(744624);
            this.winnerCardsColumn.Name = StringTable.Get(744638);
            this.winnerCardsColumn.ReadOnly = true;
            this.winnerCardsColumn.Resizable = DataGridViewTriState.True;
            this.winnerCardsColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            this.winnerNetWonColumn.DataPropertyName = StringTable.Get(744658);
            style15.Format = StringTable.Get(744706);
            this.winnerNetWonColumn.DefaultCellStyle = style15;
            this.winnerNetWonColumn.HeaderText = StringTable.Get(744720);
            this.winnerNetWonColumn.Name = StringTable.Get(744734);
            this.winnerNetWonColumn.ReadOnly = true;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.exportPicture);
            this.Controls.Add(this.exportLink);
            this.Controls.Add(this.advicePanel);
            this.Controls.Add(this.summaryGrid);
            this.Controls.Add(this.handsGrid);
            this.Name = StringTable.Get(744754);
            this.Size = new Size(933, 692);
            this.advicePanel.ResumeLayout(false);
            this.adviceScrollPanel.ResumeLayout(false);
            this.adviceScrollPanel.PerformLayout();
            ((ISupportInitialize) this.exportPicture).EndInit();
            ((ISupportInitialize) this.summaryGrid).EndInit();
            ((ISupportInitialize) this.handsGrid).EndInit();
            this.ResumeLayout(false);
        }
    }
}
