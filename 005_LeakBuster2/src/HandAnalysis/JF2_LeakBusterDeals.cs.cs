using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace HandAnalysis
{
    internal partial class HandAnalysisControl : UserControl
    {
        #region Deal page
        internal static HandAnalysisControl Instance;
        private List<DatabaseAccess.LookupHelper> handEntries;
        private List<string> entryTexts;
        private List<string> entryKeys;
        private List<BorderedLabels.BorderedLabel> holeCardControls;
        private List<HandHistoryAnalysis.PlayerHandStats> triggeredCombos;
        private double savedBbResult;
        private double savedSecondaryResult;
        private double savedTertiaryResult;
        private double savedPrimaryResult;
        private int savedIndex = 0;
        private bool analysisLoaded;
        private bool initialLoadPending;
        internal bool IsDirty = false;
        private int cardscount;
        private LeakBuster2._5.Stake currentStake;
        internal static FilterDialogs.DisplayOptions CurrentPromotion;
        private DateTime selectedAt;
        private DateTime lastRefreshed;
        private static Dictionary<string, List<HandHistoryAnalysis.PlayerHandStats>> comboLookup;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel holeCardsPanel;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.SplitContainer mainSplit;
        private System.Windows.Forms.Splitter panelSplitter;
        private System.Windows.Forms.SplitContainer lowerSplit;
        private System.Windows.Forms.Panel leftPanel;
        private System.Windows.Forms.Panel rightPanel;
        private DevComponents.DotNetBar.Controls.GroupPanel optionsGroup;
        private System.Windows.Forms.RadioButton ByDayRadio;
        private System.Windows.Forms.RadioButton RangeRadio;
        private System.Windows.Forms.RadioButton ActionRadio;
        private GridControls.ResultsGrid comboGrid;
        private System.Windows.Forms.RadioButton ByYearRadio;
        private System.Windows.Forms.RadioButton ByMonthRadio;
        private System.Windows.Forms.RadioButton ByHandRadio;
        private System.Windows.Forms.RadioButton ByPositionRadio;
        private System.Windows.Forms.RadioButton ByStakeRadio;
        private System.Windows.Forms.Label RangeLabel;
        private System.Windows.Forms.Label EquityLabel;
        private System.Windows.Forms.RadioButton FilterRadio;
        private System.Windows.Forms.Label PotLabel;
        private System.Windows.Forms.RadioButton ViewRadio;
        private System.Windows.Forms.Label StackLabel;
        private System.Windows.Forms.RadioButton MonthlyRadio;
        private System.Windows.Forms.Label PositionLabel;
        private System.Windows.Forms.RadioButton DepthRadio;
        private System.Windows.Forms.Panel bottomPanel;
        public System.Windows.Forms.ComboBox Selector;
        private System.Windows.Forms.Label HeaderLabel;
        private System.Windows.Forms.Label ActionLabel;
        private System.Windows.Forms.Label OddsLabel;
        private System.Windows.Forms.Label ValueLabel;
        private System.Windows.Forms.Label ScoreLabel;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel footerPanel;
        private System.Windows.Forms.Label CountLabel;
        private System.Windows.Forms.Label FooterLabel;
        private System.Windows.Forms.Label NoteLabel;
        private System.Windows.Forms.PictureBox CardIcon1;
        private System.Windows.Forms.PictureBox CardIcon2;
        private System.Windows.Forms.PictureBox CardIcon3;
        private System.Windows.Forms.PictureBox CardIcon4;
        private System.Windows.Forms.PictureBox CardIcon5;
        private System.Windows.Forms.PictureBox CardIcon6;
        private System.Windows.Forms.Label DetailLabel;
        private System.Windows.Forms.Label TipLabel;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Label SummaryLabel;
        private System.Windows.Forms.Label HintLabel;
        private System.Windows.Forms.Label TotalLabel;
        private ToggleButtons.ToggleButton TitleCaption;
        private ToggleButtons.ToggleButton SubtitleCaption;
        private DataGridViewTextBoxColumn RankColumn;
        private DataGridViewTextBoxColumn NameColumn;
        private DataGridViewImageColumn IconColumnA;
        private DataGridViewTextBoxColumn ValueColumn;
        private DataGridViewImageColumn IconColumnB;
        private DataGridViewTextBoxColumn OddsColumn;
        private DataGridViewImageColumn IconColumnC;
        private DataGridViewTextBoxColumn EquityColumn;
        private DataGridViewImageColumn IconColumnD;
        private DataGridViewTextBoxColumn StackColumn;
        private DataGridViewTextBoxColumn PotColumn;
        private DataGridViewTextBoxColumn ActionColumn;
        private DataGridViewTextBoxColumn PositionColumn;
        private DataGridViewTextBoxColumn RangeColumn;
        private DataGridViewTextBoxColumn ScoreColumn;
        private DataGridViewTextBoxColumn CountColumn;
        private DataGridViewTextBoxColumn TotalColumn;
        private DataGridViewTextBoxColumn DetailColumn;
        private DataGridViewTextBoxColumn NoteColumn;
        private DataGridViewImageColumn IconColumnE;
        private DataGridViewTextBoxColumn HintColumn;

        public HandAnalysisControl()
        {
            handEntries = new List<DatabaseAccess.LookupHelper>();
            entryTexts = new List<String>();
            entryKeys = new List<String>();
            holeCardControls = new List<BorderedLabels.BorderedLabel>();
            triggeredCombos = new List<HandHistoryAnalysis.PlayerHandStats>();
            initialLoadPending = true;
            InitializeComponent();
            // Instance always points to the most recently constructed control; an earlier one
            // stays reachable only through its own references.
            Instance = this;
            // In design mode the constructor stops here, so the selection handler stays attached
            // as the designer wired it.
            if (Utilities.DesignModeGuard.IsDesignMode(this)) return;
            // Only the designer-wired handler is removed here; BuildTiles reattaches it after
            // setting the first index, so the selection only raises the handler once the tiles are
            // being built.
            Selector.SelectedIndexChanged -= new System.EventHandler(this.OnStakeSelectionChanged);
        }

        internal void RefreshDisplay()
        {
            ((System.Windows.Forms.Control)optionsGroup).Text = Localization.Localizer.Translate(LocalText.StringTable.Get(745162)).ToUpper();
            SubtitleCaption.Text = string.Format(Localization.Localizer.Translate(LocalText.StringTable.Get(745174)), LocalText.StringTable.Get(745186));
            HeaderLabel.Text = Localization.Localizer.Translate(LocalText.StringTable.Get(745192));
            // Recomputes with the values saved from the last selection and empty hand lists.
            // savedPrimaryResult is passed in two argument positions.
            ComputeFilteredHands(savedIndex, savedPrimaryResult, savedBbResult, savedSecondaryResult, savedTertiaryResult, savedPrimaryResult, new List<HandHistoryAnalysis.PlayerHandStats>(), new List<HandHistoryAnalysis.PlayerHandStats>());
            // A null Tag means no promotion is applied, so the default caption is built from fixed
            // pieces. Otherwise CurrentPromotion must already be set, because it is recalculated
            // before its Title is read.
            if (TitleCaption.Tag == null) TitleCaption.Text = Localization.Localizer.Translate(LocalText.StringTable.Get(745204)) + LocalText.StringTable.Get(745216) + Localization.Localizer.Translate(LocalText.StringTable.Get(745224)) + LocalText.StringTable.Get(745236); else { CurrentPromotion.RefreshRangeText(); TitleCaption.Text = CurrentPromotion.RangeText; }
        }

        /// <summary>
        /// Draw buttons
        /// </summary>
        public void BuildTiles()
        {
            //Begin to draw buttons
            Selector.SelectedIndex = 0;
            // Subscribed only after SelectedIndex is set to 0, so setting the first index does not
            // raise OnStakeSelectionChanged. Calling BuildTiles twice would attach the handler
            // twice and add a second set of tiles.
            Selector.SelectedIndexChanged += new System.EventHandler(this.OnStakeSelectionChanged);
            for (int i = 0; i < comboGrid.Columns.Count; i++)
                comboGrid.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            int x = 0; //Get start x positiion of current button 
            int y = 0;  // Same as above and for y poasition 
            int wd = 39; //button width
            int ht = 30; // button height
            // Each pass of j fills one column, right to left through queryTexts. With n entries
            // the grid has n*n tiles and is n*39 pixels wide and n*30 high; for example, n = 4
            // gives 16 tiles in 156 by 120 pixels.
            for (int j = DatabaseAccess.LookupHelper.queryTexts.Length - 1; j >= 0; j--)
            {
                // b resets for every column and becomes true at the diagonal tile where k equals
                // j. Tiles after it in the column get the 745242 suffix. Tiles before it get the
                // 745248 suffix when the two texts differ.
                bool b = false;
                y = 0;
                for (int k = DatabaseAccess.LookupHelper.queryTexts.Length - 1; k >= 0; k--)
                {
                    // The higher index always comes first, so the tile for (j,k) and the tile for
                    // (k,j) get the same two texts in the same order. They differ only by the
                    // suffix chosen from b.
                    string suit1 = DatabaseAccess.LookupHelper.queryTexts[j > k ? j : k]; // upper triag start AKQ
                    string suit2 = DatabaseAccess.LookupHelper.queryTexts[j > k ? k : j]; // lower start KJT
                    string s = suit1 + suit2;
                    if (b) s += LocalText.StringTable.Get(745242);
                    else if (!suit1.Equals(suit2))
                        s += LocalText.StringTable.Get(745248);
                    else b = true;
                    BorderedLabels.BorderedLabel lbl = new BorderedLabels.BorderedLabel();
                    lbl.Text = s;
                    lbl.Size = new System.Drawing.Size(wd, ht);
                    lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    lbl.Location = new System.Drawing.Point(x, y);
                    lbl.BackColor = System.Drawing.Color.White;
                    // A new Font is created for each tile rather than shared between tiles.
                    lbl.Font = new System.Drawing.Font(LocalText.StringTable.Get(745254), 7.0F, System.Drawing.FontStyle.Bold);
                    lbl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                    lbl.MouseEnter += new System.EventHandler(this.OnLabelMouseEnter);
                    lbl.MouseLeave += new System.EventHandler(this.OnHandMouseLeave);
                    lbl.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHandMouseUp);
                    lbl.MouseUp += new System.Windows.Forms.MouseEventHandler(OnHandMouseRelease);
                    lbl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnHandClicked);
                    // The next four lists gain one item per tile in the same order, so one index
                    // refers to the same hand in handEntries, entryTexts, entryKeys and
                    // holeCardControls.
                    DatabaseAccess.LookupHelper trigger = new DatabaseAccess.LookupHelper(s);
                    handEntries.Add(trigger);
                    entryTexts.Add(trigger.Value);
                    entryKeys.Add(s);
                    holeCardControls.Add(lbl);
                    // The Tag carries the same LookupHelper object that is stored in handEntries.
                    lbl.Tag = (Object)trigger;
                    y = y + ht;
                    holeCardsPanel.Controls.Add(lbl);

                }
                x = x + wd;
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the key is already present, so each advice
        /// key may be added only once.
        /// </summary>
        private static void AddAdvice(Dictionary<string, bool> allAdvices, string e, bool h)
        {
            allAdvices.Add(e, h);
        }

        /// <summary>
        /// comboLookup is static and must already exist before this is called. Both dictionaries
        /// receive the same key. If the key is already in comboLookup, allAdvices has already
        /// gained the entry by the time the second Add throws.
        /// </summary>
        private static void AddAdviceWithHands(Dictionary<string, bool> allAdvices, string e, bool h, List<HandHistoryAnalysis.PlayerHandStats> triggeredHands)
        {
            allAdvices.Add(e, h);
            comboLookup.Add(e, triggeredHands);
        }
    }
}
#endregion
