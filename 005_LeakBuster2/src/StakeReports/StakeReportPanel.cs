/*
 * Builds a poker leak report as a WinForms control: six result bars, one per table position, list
 * each position's hole-card stats for the chosen period, and a side panel shows advice for the
 * toggled position. RunAnalysis drives the work. For each position it queries and sorts stats
 * through PlayerHandStats, stores the list in that bar's Tag, and calls ShowLeaks, which reads the
 * Tag back and applies the FindLeaks rule table through AddLeakIfRepeated and CollectLosingHands.
 * Period, view-mode and date-filter changes all end in RefreshAnalysis, which reads the static
 * DateFilter shared by every instance. Clicking a bar entry fills the hands grid, and
 * double-clicking a grid row opens a replay of that hand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using HandHistoryAnalysis;
using HandResultBar;
using LeakBuster.BL;
using LeakBuster2;
using LeakBuster2._5;
using Localization;
using PokerLeakReview;
using LocalText;
using Licensing2;
using Diagnostics2;
using Runtime2;
using GridControls;
using ToggleButtons;
using CollectionUtilities;
using FilterDialogs;
using Utilities;
using StepNavigation;

namespace StakeReports;

/// <summary>
/// Each constructor call overwrites the static Instance, so Instance refers to the most recently
/// created panel. The static DateFilter is created once in the static constructor and shared by all
/// instances.
/// </summary>
internal class StakeReportPanel : UserControl
{
    /// <summary>
    /// resultBars and positions are parallel arrays: index i of one belongs to index i of the
    /// other, in the order UTG, MP, Cutoff, Button, SB, BB. RunAnalysis relies on this pairing, and
    /// BuildReportImage draws the bars in this order.
    /// </summary>
    private ResultBarPanel[] resultBars;
    private PositionType[] positions;

    internal static StakeReportPanel Instance;

    /// <summary>
    /// Indexed by periodComboBox.SelectedIndex, so it must keep the same four-entry order as the
    /// combo items. The selected key is passed to the stats queries and to FindLeaks as gameType.
    /// </summary>
    private string[] periodKeys;

    /// <summary>
    /// Stays true until the first interactive RunAnalysis switches on a default position toggle.
    /// Save runs leave it unchanged.
    /// </summary>
    private bool isFirstAnalysis;

    /// <summary>
    /// Shared by every panel instance. RefreshAnalysis, OnBarClicked and the stake picker all take
    /// their filter values from it, so a change made through one panel affects the others.
    /// </summary>
    internal static DisplayOptions DateFilter;

    /// <summary>
    /// Written only by ApplyDateRange. With AllDates the range runs from a fixed early date to
    /// tomorrow.
    /// </summary>
    private DateTime dateFrom;

    private DateTime dateTo;

    /// <summary>
    /// Null except in Off-Line mode, where OnViewModeChanged stores the stake chosen in the picker.
    /// RefreshAnalysis and OnBarClicked pass this value to the queries.
    /// </summary>
    private Stake selectedStake;

    /// <summary>
    /// Last confirmed view-mode index. It starts at 0, matching the constructor's initial
    /// selection, and is restored when the stake picker is cancelled.
    /// </summary>
    private int previousViewModeIndex;

    /// <summary>
    /// Owns the tooltip and is disposed in Dispose.
    /// </summary>
    private IContainer components = null;

    /// <summary>
    /// Lists single hands for the clicked bar entry. Each row's Tag holds its PlayerHandStats,
    /// which the double-click handler reads.
    /// </summary>
    private ResultsGrid handsGrid;
    private DevComponents.DotNetBar.Controls.GroupPanel rankingGroupPanel;
    private ResultBarPanel utgBar;
    private ResultBarPanel mpBar;
    private ResultBarPanel cutoffBar;
    private ResultBarPanel buttonBar;
    private ResultBarPanel smallBlindBar;
    private ResultBarPanel bigBlindBar;
    private ComboBox periodComboBox;
    private Panel tablePanel;
    /// <summary>
    /// Its Tag stays null until a date range has been confirmed in OnDateRangeClick.
    /// </summary>
    private ToggleButton dateRangeButton;
    /// <summary>
    /// Items are 6-Max, 9-Max and Off-Line, in that order. Only index 0 is passed on as true for
    /// the b6Max argument, so Off-Line runs as not 6-Max.
    /// </summary>
    public ComboBox ViewModeComboBox;
    private Label heroTableLabel;
    private Panel adviceScrollPanel;
    private Label adviceLabel;
    private ToggleButton buttonToggle;
    private ToggleButton bigBlindToggle;
    private ToggleButton cutoffToggle;
    private ToggleButton smallBlindToggle;
    private ToggleButton mpToggle;
    private ToggleButton utgToggle;
    /// <summary>
    /// Clicking it navigates to step 4. Hovering over it switches the cursor to a hand.
    /// </summary>
    private PictureBox exportPictureBox;
    private ToolTip toolTip;
    private DataGridViewTextBoxColumn dateColumn;
    private DataGridViewTextBoxColumn costColumn;
    private DataGridViewTextBoxColumn netColumn;

    public StakeReportPanel()
    {
        this.positions = new PositionType[]
        {
            PositionType.EarlyPosition,
            PositionType.MiddlePosition,
            PositionType.Cutoff,
            PositionType.Button,
            PositionType.SmallBlind,
            PositionType.BigBlind
        };
        // The four keys line up with the four period combo items that InitializeComponent adds.
        // Both lists are indexed by the same SelectedIndex.
        this.periodKeys = new string[]
        {
            StringTable.Get(7176),
            StringTable.Get(7202),
            StringTable.Get(7224),
            StringTable.Get(7240)
        };
        this.isFirstAnalysis = true;
        // InitializeComponent attaches OnViewModeChanged and OnPeriodChanged, so both handlers are
        // already live once this call returns.
        this.InitializeComponent();
        // Set before the handlers are touched, so code reached from here through Instance sees
        // this panel.
        StakeReportPanel.Instance = this;
        // The handler is detached while the initial index is set so construction does not trigger
        // an analysis or the stake picker.
        this.ViewModeComboBox.SelectedIndexChanged -= this.OnViewModeChanged;
        this.ViewModeComboBox.SelectedIndex = 0;
        this.ViewModeComboBox.SelectedIndexChanged += this.OnViewModeChanged;
        // Gathered after InitializeComponent because the bar fields are null until it has run.
        this.resultBars = new ResultBarPanel[]
        {
            this.utgBar,
            this.mpBar,
            this.cutoffBar,
            this.buttonBar,
            this.smallBlindBar,
            this.bigBlindBar
        };
        // Each bar is labelled with its matching position. Its BarClicked event is routed to
        // OnBarClicked, which fills the hands grid for the clicked entry.
        for (int i = 0; i < this.positions.Length; i++)
        {
            this.resultBars[i].ShowPositionName(this.positions[i]);
            this.resultBars[i].BarClicked += this.OnBarClicked;
        }
        this.handsGrid.CustomStyle = true;
    }

    /// <summary>
    /// Takes the mode from the header's Is6Max flag. This never selects Off-Line and leaves
    /// selectedStake and previousViewModeIndex unchanged.
    /// </summary>
    public void SyncViewModeSelection()
    {
        this.ViewModeComboBox.SelectedIndexChanged -= this.OnViewModeChanged;
        // Index 0 is 6-Max and index 1 is 9-Max, matching the ViewModeComboBox item order; the
        // handler is detached so syncing does not rerun the analysis.
        this.ViewModeComboBox.SelectedIndex = ((!UCHeader.Instance.Is6Max) ? 1 : 0);
        this.ViewModeComboBox.SelectedIndexChanged += this.OnViewModeChanged;
    }

    /// <summary>
    /// Reapplies translated text to the group caption, the export tooltip, the table label, the
    /// date column header and the four period items. It then refreshes the advice label and the
    /// date button text in the current language.
    /// </summary>
    internal void ApplyLocalizedText()
    {
        this.rankingGroupPanel.Text = Localizer.Translate(StringTable.Get(7258)).ToUpper();
        this.toolTip.SetToolTip(this.exportPictureBox, Localizer.Translate(StringTable.Get(7270)));
        this.heroTableLabel.Text = Localizer.Translate(StringTable.Get(7282));
        this.dateColumn.HeaderText = Localizer.Translate(StringTable.Get(7294));
        // Replacing items in place can raise SelectedIndexChanged, so the handler is detached to
        // avoid a full reanalysis while only text changes.
        this.periodComboBox.SelectedIndexChanged -= this.OnPeriodChanged;
        this.periodComboBox.Items[0] = Localizer.Translate(StringTable.Get(7306));
        this.periodComboBox.Items[1] = Localizer.Translate(StringTable.Get(7318));
        this.periodComboBox.Items[2] = Localizer.Translate(StringTable.Get(7330));
        this.periodComboBox.Items[3] = Localizer.Translate(StringTable.Get(7342));
        this.periodComboBox.SelectedIndexChanged += this.OnPeriodChanged;
        // SelectedIndex is -1 before any period is chosen, and periodKeys cannot be indexed with
        // it.
        if (this.periodComboBox.SelectedIndex != -1)
        {
            // With NoPositionType, ShowLeaks rebuilds the advice for the toggled position so the
            // label is retranslated. No stats are queried again, because ShowLeaks reuses the
            // lists cached in the bar Tags.
            this.ShowLeaks(false, PositionType.NoPositionType, this.periodKeys[this.periodComboBox.SelectedIndex]);
        }
        // A null Tag means no date range has been confirmed yet (OnDateRangeClick sets it), so the
        // placeholder text is shown instead of the filter's range.
        if (this.dateRangeButton.Tag == null)
        {
            this.dateRangeButton.Text = Localizer.Translate(StringTable.Get(7354)) +
                StringTable.Get(7366) +
                Localizer.Translate(StringTable.Get(7374)) +
                StringTable.Get(7386);
            return;
        }
        // The filter's RangeText is rebuilt first so that the button receives text in the current
        // language.
        StakeReportPanel.DateFilter.RefreshRangeText();
        this.dateRangeButton.Text = StakeReportPanel.DateFilter.RangeText;
    }

    /// <summary>
    /// Maps a period index to its translated label; index 3 and any other value, including -1, fall
    /// through to the last branch.
    /// </summary>
    internal string GetPeriodLabel(int i)
    {
        string @string;
        if (i == 2)
        {
            @string = StringTable.Get(7404);
        }
        else if (i == 1)
        {
            @string = StringTable.Get(7416);
        }
        else if (i == 0)
        {
            @string = StringTable.Get(7428);
        }
        else
        {
            @string = StringTable.Get(7392);
        }
        // The chosen key goes through Localizer.Translate, so the label follows the active
        // language, both in the export title and in the progress messages.
        return Localizer.Translate(@string);
    }

    /// <summary>
    /// Draws the export summary at a fixed 805x880 size; callers own the returned image and must
    /// dispose it. The Graphics and fonts created here are not disposed.
    /// </summary>
    internal Image BuildReportImage(bool bHeroPlaying)
    {
        Bitmap bitmap = new Bitmap(805, 880);
        Image image = bitmap;
        Graphics graphics = Graphics.FromImage(image);
        Font font3 = new Font(this.Font.FontFamily, 16f, FontStyle.Bold);
        Font font4 = new Font(this.Font.FontFamily, 13f, FontStyle.Regular);
        // The background resource is stretched to the full image width but drawn at its own
        // height, starting at the top-left corner.
        graphics.DrawImage(LeakBuster2._5.Properties.Resources.Step2_Back, 0, 0, image.Width, LeakBuster2._5.Properties.Resources.Step2_Back.Height);
        // The height argument exceeds the remaining space; GDI+ clips it, so only a 5-pixel strip
        // along the bottom is filled.
        graphics.FillRectangle(Brushes.Black, 0, image.Height - 5, image.Width, image.Height - 5);
        // The title joins translated fixed text with the current period label. With no period
        // selected (index -1), GetPeriodLabel falls back to its last branch.
        string text = Localizer.Translate(StringTable.Get(7440)) + StringTable.Get(7452) + Localizer.Translate(StringTable.Get(7464)) + StringTable.Get(7476) + this.GetPeriodLabel(this.periodComboBox.SelectedIndex);
        SizeF sizeF = graphics.MeasureString(text, font3);
        // Centres the title in the area right of a 100-pixel left margin: with width 805 the
        // centre is at 100 + 352 = 452, minus half the text width.
        graphics.DrawString(text, font3, Brushes.White, 100 + (image.Width - 100) / 2 - (sizeF.Width / 2f), 65f);
        // The registered mail line is drawn 24 pixels below the title, at y 89 against 65, and
        // only when bHeroPlaying is set and a mail is registered.
        if (bHeroPlaying && LeakBuster2.@_.Mainf.instance.GetRegisteredMail() != null)
        {
            text = LeakBuster2.@_.Mainf.instance.GetRegisteredMail();
            sizeF = graphics.MeasureString(text, font4);
            graphics.DrawString(text, font4, Brushes.White, 100 + (image.Width - 100) / 2 - (sizeF.Width / 2f), 89f);
        }
        // All bars share the top offset 190, which leaves room for the title and mail lines above
        // them.
        int barLeft = 25;
        int barTop = 190;
        // Bars are placed left to right, each 35 pixels after the previous one; with 96-pixel bars
        // the x offsets are 25, 156, 287 and so on.
        foreach (ResultBarPanel resultBar in this.resultBars)
        {
            // The colour bar is a child of the panel. Its Location is relative to the panel, which
            // is why barLeft and barTop are added when it is drawn.
            ColorBar.ColorBar bar = resultBar.GetResultBar();
            // DrawToBitmap on the panel may not render the child colour bar, so the bar is drawn
            // again at its offset inside the panel.
            resultBar.DrawToBitmap(bitmap, new Rectangle(barLeft, barTop, resultBar.Width, resultBar.Height));
            if (bar.Visible)
            {
                bar.DrawToBitmap(bitmap, new Rectangle(barLeft + bar.Location.X, barTop + bar.Location.Y, bar.Width, bar.Height));
            }
            barLeft += resultBar.Width + 35;
        }
        return image;
    }

    /// <summary>
    /// Selecting 1 with the handler detached and then 0 with it attached guarantees the change
    /// event fires and an analysis runs, even if 0 was already selected.
    /// </summary>
    internal void ResetPeriodSelection()
    {
        this.periodComboBox.SelectedIndexChanged -= this.OnPeriodChanged;
        this.periodComboBox.SelectedIndex = 1;
        this.periodComboBox.SelectedIndexChanged += this.OnPeriodChanged;
        // This assignment runs with the handler attached, so OnPeriodChanged fires and calls
        // RefreshAnalysis for the first period.
        this.periodComboBox.SelectedIndex = 0;
    }

    /// <summary>
    /// Runs a save-mode analysis for every period with the caller's parameters. Each RunAnalysis
    /// call also calls Step4Infos.SaveReport, so with four period items four reports are saved, and
    /// an error in one period does not stop the later ones.
    /// </summary>
    internal void AnalyzeAllPeriods(Stake stake, string text, bool bHeroPlaying, int nHeroSeat, bool b6Max, bool bCasheGamesOnly, DateTime dateFrom, DateTime dateTo)
    {
        // Periods run from last to first, so the first period is processed last and its results
        // remain in the bars after a save.
        for (int i = this.periodComboBox.Items.Count - 1; i >= 0; i--)
        {
            UCHeader.Instance.ReportCompleteAnalysisProgress(Localizer.Translate(StringTable.Get(7516)) +
                StringTable.Get(7528) +
                this.GetPeriodLabel(i) +
                StringTable.Get(7542));
            // With bIsSave true, the bars are cleared afterwards and the advice label is left
            // untouched. The registration limits on debug info and on advice text also do not
            // apply.
            this.RunAnalysis(true, stake, text, bHeroPlaying, nHeroSeat, b6Max, bCasheGamesOnly, dateFrom, dateTo, this.periodKeys[i]);
        }
    }

    /// <summary>
    /// Interactive analysis for the current selections: the arguments come from the shared
    /// DateFilter, selectedStake, the view mode (index 0 passed as true) and the selected period
    /// key. It requires a period to be selected, since index -1 cannot index periodKeys.
    /// </summary>
    internal void RefreshAnalysis()
    {
        this.RunAnalysis(false, this.selectedStake, StakeReportPanel.DateFilter.PlayerName, StakeReportPanel.DateFilter.AllDates, StakeReportPanel.DateFilter.HandCount, this.ViewModeComboBox.SelectedIndex == 0, StakeReportPanel.DateFilter.CashGamesOnly, StakeReportPanel.DateFilter.FromDate, StakeReportPanel.DateFilter.ToDate, this.periodKeys[this.periodComboBox.SelectedIndex]);
    }

    /// <summary>
    /// Finds the losing hands behind a leak's first advice note: it reruns the leak search for the
    /// same position and period, takes the hole cards tagged by the leak whose first note matches,
    /// then collects every hand with those cards whose net result is below zero. Returns an empty
    /// list when there is no advice.
    /// </summary>
    internal static List<IHM2PlayerHand> GetNegativeHands(LeakRecord hero)
    {
        List<IHM2PlayerHand> list = new List<IHM2PlayerHand>();
        if (hero.adviceNotes.Count == 0)
        {
            return list;
        }
        // context is expected to be a Step4Infos; any other type makes step4Infos null and the
        // next line throws.
        Step4Infos step4Infos = hero.context as Step4Infos;
        // The stats are queried again from the values stored in step4Infos and sorted with
        // SortByBb100, as RunAnalysis does, so FindLeaks scans them in the same order.
        List<PlayerHandStats> list2 = PlayerHandStats.GetTopPlayersByBb100(step4Infos.SourceStake, step4Infos.Metadata.PlayerName, step4Infos.Metadata.AllDates, step4Infos.Metadata.HandCount, step4Infos.IsRevised, step4Infos.Metadata.CashGamesOnly, step4Infos.Metadata.FromDate, step4Infos.Metadata.ToDate, step4Infos.GroupId, step4Infos.Position);
        list2 = PlayerHandStats.SortByBb100(list2);
        Logger.Log(StringTable.Get(7548));
        Logger.Log(step4Infos.Metadata.PlayerName + StringTable.Get(7598) + step4Infos.Metadata.AllDates.ToString() + StringTable.Get(7604) + step4Infos.Metadata.HandCount.ToString() + StringTable.Get(7610) + step4Infos.IsRevised.ToString() + StringTable.Get(7616) + step4Infos.Metadata.CashGamesOnly.ToString() + StringTable.Get(7622) + step4Infos.Metadata.FromDate.ToShortDateString() + StringTable.Get(7628) + step4Infos.Metadata.ToDate.ToShortDateString() + StringTable.Get(7634) + step4Infos.GroupId + StringTable.Get(7640) + step4Infos.Position.ToString());
        int count = list2.Count;
        Logger.Log(StringTable.Get(7646) + count.ToString());
        Logger.Log(StringTable.Get(7690) + hero.adviceNotes[0].ToString());
        // Leaks are recomputed for the stored position and group so that their taggedHands can be
        // read. Debug info is requested for every leak regardless of registration.
        List<LeakRecord> list3 = StakeReportPanel.FindLeaks(step4Infos.Position, step4Infos.GroupId, list2, true);
        count = list3.Count;
        Logger.Log(StringTable.Get(7720) + count.ToString());
        foreach (LeakRecord item in list3)
        {
            foreach (string text in item.adviceNotes)
            {
                Logger.Log(item.GetHandName() + StringTable.Get(7764) + item.adviceNotes[0].ToString());
            }
        }
        // Collects the hole-card strings of the matching leak's tagged hands. If no leak's first
        // note matches, it stays empty and the method returns an empty list.
        List<string> list4 = new List<string>();
        foreach (LeakRecord item2 in list3)
        {
            // Only the first matching leak is used; leaks are matched by their first advice note
            // alone.
            if (item2.adviceNotes[0].Equals(hero.adviceNotes[0]))
            {
                foreach (PlayerHandStats item3 in item2.taggedHands)
                {
                    list4.Add(item3.holeCards);
                }
                break;
            }
        }
        // For each stats entry whose hole cards are listed, every hand with those cards is
        // fetched. This includes more than the up to eight entries that CollectLosingHands
        // scanned.
        List<PlayerHandStats> list5 = new List<PlayerHandStats>();
        foreach (PlayerHandStats item4 in list2)
        {
            // A hole-card string is looked up once per stats entry, so an entry repeated in list2
            // adds its hands more than once.
            if (list4.Contains(item4.holeCards))
            {
                list5.AddRange(PlayerHandStats.GetHandsByPosition(step4Infos.SourceStake, step4Infos.Metadata.PlayerName, step4Infos.Metadata.AllDates, step4Infos.IsRevised, step4Infos.Metadata.CashGamesOnly, step4Infos.Metadata.HandCount, step4Infos.Metadata.FromDate, step4Infos.Metadata.ToDate, step4Infos.GroupId, step4Infos.Position, item4.holeCards));
            }
        }
        foreach (PlayerHandStats item5 in list5)
        {
            // Only strictly negative results are returned, judged by the underlying hand's
            // NetAmountWon, so break-even hands are dropped.
            if (item5.sourceHand.NetAmountWon < 0m)
            {
                list.Add(item5.sourceHand);
            }
        }
        return list;
    }

    /// <summary>
    /// Analyses one period. For each position it queries and shows stats in the bar, collects leaks
    /// into a Step4Infos entry and into [value, first advice] pairs, and then passes both lists to
    /// Step4Infos.SaveReport. SaveReport and UpdateStepState run after every run that completes,
    /// whether it is a save run or an interactive one.
    /// </summary>
    private void RunAnalysis(bool bIsSave, Stake stake, string text, bool bHeroPlaying, int nHeroSeat, bool b6Max, bool bCasheGamesOnly, DateTime dateFrom, DateTime dateTo, string gameType)
    {
        try
        {
            // Returns before the cursor changes, so design-time rendering runs no queries at all.
            if (DesignModeGuard.IsDesignMode(this))
            {
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            // The UTG toggle is hidden in cash-games-only mode, in step with the UTG bar that the
            // loop below skips.
            this.utgToggle.Visible = !bCasheGamesOnly;
            // A failure anywhere above is reported and swallowed, and the cursor is still restored
            // below, but a partial run leaves some bars updated and others not, and SaveReport is
            // skipped.
            List<Step4Infos> list = new List<Step4Infos>();
            // Unregistered users outside a save run get debug info only for the first positions: i
            // <= num means indices 0..2 when num is 2, so UTG, MP and Cutoff; every position is
            // counted when registered or saving.
            int num = (!LicenseState.Registered && !bIsSave) ? 2 : this.positions.Length;
            // Each entry pairs the bar's summary value with one leak's first advice note, or with
            // an empty string when the leak has none.
            List<object[]> list2 = new List<object[]>();
            for (int i = 0; i < this.positions.Length; i++)
            {
                // In cash-games-only mode the first position (UTG) is skipped entirely: no stats,
                // no leaks and no Step4Infos entry, so the saved list holds one entry fewer than
                // positions.
                if (i == 0 && bCasheGamesOnly)
                {
                    if (!bIsSave)
                    {
                        this.resultBars[i].Hide();
                    }
                }
                else
                {
                    this.resultBars[i].Show();
                    // The stats are sorted before they are shown, so the bar, the Tag and
                    // FindLeaks all see the entries in the same order.
                    List<PlayerHandStats> list3 = PlayerHandStats.GetTopPlayersByBb100(stake, text, bHeroPlaying, nHeroSeat, b6Max, bCasheGamesOnly, dateFrom, dateTo, gameType, this.positions[i]);
                    list3 = PlayerHandStats.SortByBb100(list3);
                    this.resultBars[i].ShowHands(this.positions[i], list3);
                    // ShowLeaks reads the hand list back from the bar's Tag, so the Tag must be
                    // set before ShowLeaks is called for this position.
                    this.resultBars[i].Tag = list3;
                    List<LeakRecord> list4 = this.ShowLeaks(bIsSave, this.positions[i], gameType, i <= num);
                    // Samples keeps the bar's top five entries, taken through BuildTopEntries(5),
                    // next to the leaks found for this position.
                    Step4Infos item = new Step4Infos
                    {
                        GroupId = gameType,
                        Position = this.positions[i],
                        Samples = this.resultBars[i].BuildTopEntries(5),
                        Leaks = list4
                    };
                    list.Add(item);
                    if (list4.Count > 0)
                    {
                        foreach (LeakRecord leakRecord in list4)
                        {
                            // The value is the bar's average leading percent when the header shows
                            // bb/100, and otherwise its summed leading net amount. The same value
                            // is repeated for each leak, so a position with three leaks adds three
                            // pairs carrying one value.
                            list2.Add(new object[]
                            {
                                UCHeader.ShowBB100 ? this.resultBars[i].AverageLeadingPercent() : this.resultBars[i].SumLeadingNetAmount(),
                                (leakRecord.adviceNotes.Count > 0) ? leakRecord.adviceNotes[0] : ""
                            });
                        }
                    }
                    // During a save run the bars are emptied after use, so that analysing each
                    // period in turn does not leave the last period's hands on screen.
                    if (bIsSave)
                    {
                        this.resultBars[i].Tag = new List<PlayerHandStats>();
                        this.resultBars[i].ShowHands(this.positions[i], new List<PlayerHandStats>());
                    }
                    // Pumps the message queue so the UI repaints between positions; any handler,
                    // including another analysis, may run re-entrantly here.
                    Application.DoEvents();
                }
            }
            // The visible advice is refreshed only for interactive runs; on first use a default
            // position is switched on, MP when UTG is hidden, otherwise UTG.
            if (!bIsSave)
            {
                // This branch runs once per panel. Setting a toggle On here does not go through
                // OnPositionToggleClick, so the other toggles keep their state.
                if (this.isFirstAnalysis)
                {
                    if (bCasheGamesOnly)
                    {
                        this.mpToggle.On = true;
                    }
                    else
                    {
                        this.utgToggle.On = true;
                    }
                    this.isFirstAnalysis = false;
                }
                // PositionType.NoPositionType makes ShowLeaks pick the toggled position and write its advice
                // into the label.
                this.ShowLeaks(bIsSave, PositionType.NoPositionType, this.periodKeys[this.periodComboBox.SelectedIndex], true);
            }
            // In cash-games-only mode the list passed here holds five Step4Infos entries instead
            // of six.
            Step4Infos.SaveReport(list, list2, stake, text, bHeroPlaying, nHeroSeat, b6Max, bCasheGamesOnly, dateFrom, dateTo);
            UCHeader.Instance.UpdateStepState(false, 4, false);
        }
        catch (Exception ex)
        {
            // Errors are reported with a fixed message key and not rethrown, so AnalyzeAllPeriods
            // goes on to the next period after a failure.
            ErrorReporter.Report(ex, StringTable.Get(7772));
        }
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Every change of period reruns the full analysis for the new key, querying all positions
    /// again.
    /// </summary>
    private void OnPeriodChanged(object sender, EventArgs e)
    {
        this.RefreshAnalysis();
    }

    private void OnDateRangeClick(object sender, EventArgs e)
    {
        if (StakeReportPanel.DateFilter.ShowDialog() == DialogResult.OK)
        {
            // Any non-null value works here, because ApplyLocalizedText tests only for null.
            this.dateRangeButton.Tag = 1;
            // ApplyDateRange runs before the analysis, so the button text and font are already
            // updated when the slow queries start.
            this.ApplyDateRange();
            this.RefreshAnalysis();
        }
    }

    /// <summary>
    /// Resets the filter shared by every panel. No analysis is rerun and the date button text is
    /// not changed here.
    /// </summary>
    internal void ResetDateFilter()
    {
        StakeReportPanel.DateFilter.Reset();
    }

    private void ApplyDateRange()
    {
        if (StakeReportPanel.DateFilter.AllDates)
        {
            // AllDates uses a fixed early start and tomorrow as the end, so today's hands fall
            // inside the range.
            this.dateFrom = new DateTime(1970, 1, 10);
            this.dateTo = DateTime.Today.AddDays(1.0);
            this.dateRangeButton.Text = StakeReportPanel.DateFilter.RangeText;
        }
        else
        {
            this.dateFrom = StakeReportPanel.DateFilter.FromDate;
            this.dateTo = StakeReportPanel.DateFilter.ToDate;
            this.dateRangeButton.Text = StakeReportPanel.DateFilter.RangeText;
        }
        // Example: a 35-character range text fails the under-30 test and passes the under-40 test,
        // so the button gets 6.5pt.
        int length = this.dateRangeButton.Text.Length;
        // Smaller fonts for longer range texts: under 30 characters 7pt, under 40 characters
        // 6.5pt, otherwise 6pt.
        this.dateRangeButton.Font = new Font(this.dateRangeButton.Font.FontFamily, (float)((length < 30) ? 7 : ((length < 40) ? 6.5 : 6)), FontStyle.Bold);
        // Lets the button repaint with its new text and font before the caller's analysis occupies
        // the UI thread.
        Application.DoEvents();
    }

    /// <summary>
    /// Counts losing hands among the first max entries of allHands whose hole cards appear in the
    /// comma-separated heroCards list, and puts them in result. A null allHands returns 0 with an
    /// empty result; entries are trimmed, so "AA, KK" matches "KK".
    /// </summary>
    private static int CollectLosingHands(ref List<PlayerHandStats> result, List<PlayerHandStats> allHands, int max, string heroCards, bool bDebug = false)
    {
        // result is replaced before any check, so callers receive a non-null list even when
        // allHands is null.
        result = new List<PlayerHandStats>();
        // Each comma-separated entry becomes one card string. After trimming, it must equal
        // holeCards exactly, because List.Contains compares strings ordinally and
        // case-sensitively.
        List<string> list = new List<string>(heroCards.Split(new char[]
        {
            ','
        }));
        for (int i = 0; i < list.Count; i++)
        {
            list[i] = list[i].Trim();
        }
        foreach (string text in list)
        {
            if (bDebug)
            {
                Logger.Log(StringTable.Get(7808) + text);
            }
        }
        if (allHands == null)
        {
            return 0;
        }
        int losingCount = 0;
        int index = 0;
        // Only the top max entries are scanned; the list is expected to arrive sorted by
        // SortByBb100, so this checks the worst-ranked or best-ranked part of it depending on that
        // order.
        while (index < Math.Min(allHands.Count, max))
        {
            PlayerHandStats hand = allHands[index];
            if (bDebug)
            {
                Logger.Log(hand.sourceHand.GameNumber + StringTable.Get(7826) + hand.NetAmountWon.ToString());
            }
            // Only strictly negative results count; break-even hands are ignored.
            if (list.Contains(hand.holeCards) && hand.NetAmountWon < 0f)
            {
                losingCount++;
                if (bDebug)
                {
                    Logger.Log(StringTable.Get(7832) + hand.sourceHand.GameNumber);
                }
                result.Add(hand);
            }
            index++;
        }
        // The count always equals result.Count, because both are updated together inside the same
        // branch.
        return losingCount;
    }

    /// <summary>
    /// Unlike OnDateRangeClick, this does not set the button Tag or call ApplyDateRange, so the
    /// date button text stays as it was.
    /// </summary>
    internal void ShowFilterAndRefresh()
    {
        if (StakeReportPanel.DateFilter.ShowDialog() == DialogResult.OK)
        {
            this.RefreshAnalysis();
        }
    }

    private void OnViewModeChanged(object sender, EventArgs e)
    {
        // Index 2 is Off-Line, which asks for a specific stake; cancelling restores the previous
        // mode without rerunning the analysis.
        if (this.ViewModeComboBox.SelectedIndex == 2)
        {
            // The picker is filled with every stake that matches the current shared filter values.
            StakePickerForm stakePicker = new StakePickerForm(Stake.GetAllStakes(StakeReportPanel.DateFilter.AllDates, StakeReportPanel.DateFilter.FromDate, StakeReportPanel.DateFilter.ToDate, StakeReportPanel.DateFilter.PlayerName, StakeReportPanel.DateFilter.HandCount, StakeReportPanel.DateFilter.CashGamesOnly));
            // A picker that is already disposed is handled like a cancel, without ShowDialog being
            // called on it.
            if (stakePicker.IsDisposed || stakePicker.ShowDialog() != DialogResult.OK)
            {
                this.ViewModeComboBox.SelectedIndexChanged -= this.OnViewModeChanged;
                this.ViewModeComboBox.SelectedIndex = this.previousViewModeIndex;
                this.ViewModeComboBox.SelectedIndexChanged += this.OnViewModeChanged;
                return;
            }
            this.selectedStake = stakePicker.SelectedStake;
        }
        else
        {
            // Any mode other than Off-Line clears the picked stake, so null is then passed as the
            // stake to the queries.
            this.selectedStake = null;
        }
        this.RefreshAnalysis();
        // Recorded only after a successful switch, so a cancelled picker can return to the last
        // confirmed mode.
        this.previousViewModeIndex = this.ViewModeComboBox.SelectedIndex;
    }

    /// <summary>
    /// Adds handCount over all entries, so an empty list gives 0. AddLeakIfRepeated calls it only
    /// with a non-null result list.
    /// </summary>
    private static int SumHandCounts(List<PlayerHandStats> allHands)
    {
        int total = 0;
        foreach (PlayerHandStats hand in allHands)
        {
            total += hand.handCount;
        }
        return total;
    }

    /// <summary>
    /// Adds a leak only when at least two of the first eight hands in allHands are losses with the
    /// hole cards listed under handsKey; one loss is treated as noise.
    /// </summary>
    private static void AddLeakIfRepeated(List<LeakRecord> leaks, List<PlayerHandStats> allHands, int handsKey, int titleKey, int adviceKey, bool bDisplayDebugInfo, bool bDebug = false)
    {
        List<PlayerHandStats> result = null;
        // Example: if three of the first eight entries are losses with listed cards, the count is
        // 3 and a leak is built; with one such loss, nothing is added.
        if (StakeReportPanel.CollectLosingHands(ref result, allHands, 8, StringTable.Get(handsKey), bDebug) >= 2)
        {
            // The leak receives the title and advice strings, the average from ComputeAverageBb100
            // and the summed hand count of the losing entries, together with those entries.
            leaks.Add(new LeakRecord(StringTable.Get(titleKey), StringTable.Get(adviceKey), PlayerHandStats.ComputeAverageBb100(result), StakeReportPanel.SumHandCounts(result), bDisplayDebugInfo, result, 4));
        }
    }

    /// <summary>
    /// Leak rules are picked by period key and position; a combination without rules, or an unknown
    /// period, yields an empty list. Each rule triple gives the hole-card list, the title and the
    /// advice text.
    /// </summary>
    private static List<LeakRecord> FindLeaks(PositionType hero_position, string gameType, List<PlayerHandStats> allHands, bool bDisplayDebugInfo)
    {
        List<LeakRecord> list = new List<LeakRecord>();
        // Period keys are compared with Equals, so gameType must not be null. This period has
        // rules for UTG, MP, Cutoff, Button and SB, so BigBlind yields an empty list.
        if (gameType.Equals(StringTable.Get(7872)))
        {
            // The first two positions use else if while the rest use separate ifs; since position
            // has one value at a time the result is the same.
            if (hero_position == PositionType.EarlyPosition)
            {
                AddLeakIfRepeated(list, allHands, 7898, 8028, 8108, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 8120, 8152, 8204, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 8216, 8266, 8342, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 8354, 8420, 8476, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 8488, 8540, 8616, bDisplayDebugInfo);
            }
            else if (hero_position == PositionType.MiddlePosition)
            {
                AddLeakIfRepeated(list, allHands, 8628, 8758, 8834, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 8846, 8878, 8930, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 8942, 8992, 9068, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 9080, 9146, 9202, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 9214, 9266, 9342, bDisplayDebugInfo);
            }
            if (hero_position == PositionType.Cutoff)
            {
                AddLeakIfRepeated(list, allHands, 9354, 9486, 9562, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 9574, 9606, 9658, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 9670, 9722, 9798, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 9810, 9876, 9932, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 9944, 9996, 10072, bDisplayDebugInfo);
            }
            if (hero_position == PositionType.Button)
            {
                AddLeakIfRepeated(list, allHands, 10084, 10216, 10294, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 10306, 10338, 10392, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 10404, 10456, 10534, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 10546, 10612, 10670, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 10682, 10734, 10812, bDisplayDebugInfo);
            }
            if (hero_position == PositionType.SmallBlind)
            {
                AddLeakIfRepeated(list, allHands, 10824, 10956, 11032, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 11044, 11076, 11128, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 11140, 11192, 11268, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 11280, 11346, 11402, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 11414, 11466, 11542, bDisplayDebugInfo);
            }
        }
        else if (gameType.Equals(StringTable.Get(11554)))
        {
            if (hero_position == PositionType.MiddlePosition)
            {
                AddLeakIfRepeated(list, allHands, 11576, 11708, 11780, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 11792, 11824, 11872, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 11884, 11934, 12006, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 12018, 12084, 12136, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 12148, 12200, 12272, bDisplayDebugInfo);
            }
            if (hero_position == PositionType.Cutoff)
            {
                AddLeakIfRepeated(list, allHands, 12284, 12416, 12488, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 12500, 12568, 12640, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 12652, 12718, 12770, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 12782, 12834, 12906, bDisplayDebugInfo);
            }
            if (hero_position == PositionType.Button)
            {
                AddLeakIfRepeated(list, allHands, 12918, 13050, 13124, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 13136, 13188, 13262, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 13274, 13340, 13394, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 13406, 13458, 13532, bDisplayDebugInfo);
            }
            if (hero_position == PositionType.SmallBlind)
            {
                AddLeakIfRepeated(list, allHands, 13544, 13676, 13748, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 13760, 13792, 13840, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 13852, 13904, 13976, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 13988, 14120, 14192, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 14204, 14256, 14328, bDisplayDebugInfo);
            }
            if (hero_position == PositionType.BigBlind)
            {
                AddLeakIfRepeated(list, allHands, 14340, 14472, 14544, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 14556, 14588, 14636, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 14648, 14700, 14772, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 14784, 14916, 14988, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 15000, 15052, 15124, bDisplayDebugInfo);
            }
        }
        else if (gameType.Equals(StringTable.Get(15136)))
        {
            if (hero_position == PositionType.EarlyPosition)
            {
                AddLeakIfRepeated(list, allHands, 15152, 15284, 15350, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 15362, 15394, 15436, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 15448, 15500, 15566, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 15578, 15644, 15690, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 15702, 15754, 15820, bDisplayDebugInfo);
            }
            if (hero_position == PositionType.MiddlePosition)
            {
                AddLeakIfRepeated(list, allHands, 15832, 15964, 16030, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 16042, 16074, 16116, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 16128, 16180, 16246, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 16258, 16324, 16370, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 16382, 16434, 16500, bDisplayDebugInfo);
            }
            if (hero_position == PositionType.Cutoff)
            {
                AddLeakIfRepeated(list, allHands, 16512, 16644, 16710, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 16722, 16754, 16796, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 16808, 16860, 16926, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 16938, 17004, 17050, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 17062, 17114, 17180, bDisplayDebugInfo);
            }
            if (hero_position == PositionType.Button)
            {
                AddLeakIfRepeated(list, allHands, 17192, 17324, 17392, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 17404, 17436, 17480, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 17492, 17544, 17612, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 17624, 17690, 17738, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 17750, 17802, 17870, bDisplayDebugInfo);
            }
            if (hero_position == PositionType.SmallBlind)
            {
                AddLeakIfRepeated(list, allHands, 17882, 18014, 18080, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 18092, 18158, 18224, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 18236, 18288, 18354, bDisplayDebugInfo);
            }
        }
        else if (gameType.Equals(StringTable.Get(18366)))
        {
            if (hero_position == PositionType.MiddlePosition)
            {
                AddLeakIfRepeated(list, allHands, 18384, 18516, 18544, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 18556, 18588, 18632, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 18644, 18696, 18764, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 18776, 18842, 18890, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 18902, 18954, 19022, bDisplayDebugInfo);
            }
            if (hero_position == PositionType.Cutoff)
            {
                AddLeakIfRepeated(list, allHands, 19034, 19166, 19234, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 19246, 19278, 19322, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 19334, 19386, 19456, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 19468, 19534, 19582, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 19594, 19646, 19714, bDisplayDebugInfo);
            }
            if (hero_position == PositionType.Button)
            {
                AddLeakIfRepeated(list, allHands, 19726, 19858, 19928, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 19940, 19972, 20018, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 20030, 20082, 20152, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 20164, 20230, 20280, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 20292, 20344, 20414, bDisplayDebugInfo);
            }
            if (hero_position == PositionType.SmallBlind)
            {
                AddLeakIfRepeated(list, allHands, 20426, 20558, 20626, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 20638, 20670, 20714, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 20726, 20778, 20846, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 20858, 20924, 20972, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 20984, 21036, 21104, bDisplayDebugInfo);
            }
            if (hero_position == PositionType.BigBlind)
            {
                AddLeakIfRepeated(list, allHands, 21116, 21248, 21316, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 21328, 21360, 21404, bDisplayDebugInfo);
                // allHands may be null here, so its count is logged as 0 in that case.
                Logger.Log(StringTable.Get(21416) + ((allHands != null) ? allHands.Count : 0).ToString());
                // Only this rule passes bDebug true, so CollectLosingHands logs its card list and
                // each scanned hand.
                AddLeakIfRepeated(list, allHands, 21616, 21668, 21736, bDisplayDebugInfo, true);
                AddLeakIfRepeated(list, allHands, 21748, 21814, 21862, bDisplayDebugInfo);
                AddLeakIfRepeated(list, allHands, 21874, 21926, 21994, bDisplayDebugInfo);
            }
        }
        return list;
    }

    /// <summary>
    /// Finds the leaks for one position from the hand list cached in its bar's Tag and returns
    /// them. Only when called with NoPositionType does it write their first advice notes into the
    /// advice label.
    /// </summary>
    private List<LeakRecord> ShowLeaks(bool bSave, PositionType hero_position, string gameType, bool bDisplayDebugInfo = true)
    {
        PositionType positionType = hero_position;
        if (positionType == PositionType.NoPositionType)
        {
            // With no position given, the first toggle that is on wins; if none is on, Big is
            // used.
            positionType = (this.utgToggle.On ? PositionType.EarlyPosition : (this.mpToggle.On ? PositionType.MiddlePosition : (this.cutoffToggle.On ? PositionType.Cutoff : (this.buttonToggle.On ? PositionType.Button : (this.smallBlindToggle.On ? PositionType.SmallBlind : PositionType.BigBlind)))));
        }
        // Resetting the scroll before the text changes keeps the label at the top when its height
        // shrinks.
        this.adviceScrollPanel.VerticalScroll.Value = 0;
        ResultBarPanel resultBar;
        // The final else maps BigBlind, and any value not listed above, to the big blind bar.
        if (positionType == PositionType.SmallBlind)
        {
            resultBar = this.smallBlindBar;
        }
        else if (positionType == PositionType.Button)
        {
            resultBar = this.buttonBar;
        }
        else if (positionType == PositionType.Cutoff)
        {
            resultBar = this.cutoffBar;
        }
        else if (positionType == PositionType.MiddlePosition)
        {
            resultBar = this.mpBar;
        }
        else if (positionType == PositionType.EarlyPosition)
        {
            resultBar = this.utgBar;
        }
        else
        {
            resultBar = this.bigBlindBar;
        }
        // Tag is null until RunAnalysis has filled this bar, which makes FindLeaks see no hands
        // and report no leaks.
        List<PlayerHandStats> list = resultBar.Tag as List<PlayerHandStats>;
        List<LeakRecord> list2 = StakeReportPanel.FindLeaks(positionType, gameType, list, bDisplayDebugInfo);
        string text = "";
        // Unregistered users see advice only for UTG and MP; other positions show a fixed message
        // instead, except during saves.
        if (!LicenseState.Registered && !bSave && positionType != PositionType.EarlyPosition && positionType != PositionType.MiddlePosition)
        {
            text = Localizer.Translate(StringTable.Get(22006));
        }
        else
        {
            foreach (LeakRecord leakRecord in list2)
            {
                if (leakRecord.adviceNotes.Count > 0)
                {
                    // Each note is translated and followed by a blank line, and leaks without
                    // notes add nothing, so a position with no leaks leaves the label empty.
                    text = text + Localizer.Translate(leakRecord.adviceNotes[0]) + Environment.NewLine + Environment.NewLine;
                }
            }
        }
        // Only the current-position call updates the label; per-position calls from RunAnalysis
        // just return their leaks.
        if (hero_position == PositionType.NoPositionType)
        {
            this.adviceLabel.Text = text;
            this.adviceScrollPanel.VerticalScroll.Value = 0;
            this.adviceScrollPanel.Refresh();
        }
        return list2;
    }

    private void OnPositionToggleClick(object sender, EventArgs e)
    {
        // Clicking the toggle that is already on does nothing, so one toggle stays on and no
        // needless refresh runs.
        if ((sender as ToggleButton).On)
        {
            return;
        }
        // Only the clicked toggle is set on, so exactly one position is selected.
        this.utgToggle.On = sender.Equals(this.utgToggle);
        this.mpToggle.On = sender.Equals(this.mpToggle);
        this.cutoffToggle.On = sender.Equals(this.cutoffToggle);
        this.buttonToggle.On = sender.Equals(this.buttonToggle);
        this.smallBlindToggle.On = sender.Equals(this.smallBlindToggle);
        this.bigBlindToggle.On = sender.Equals(this.bigBlindToggle);
        // No stats are queried here: ShowLeaks reads the lists that the last analysis cached in
        // the bar Tags.
        BusyIndicator.Start();
        this.ShowLeaks(false, PositionType.NoPositionType, this.periodKeys[this.periodComboBox.SelectedIndex]);
        BusyIndicator.Stop();
    }

    /// <summary>
    /// Clicking a bar behaves like clicking its position toggle.
    /// </summary>
    private void OnResultBarClick(object sender, EventArgs e)
    {
        // A sender that matches none of the six bars is ignored.
        if (sender.Equals(this.utgBar))
        {
            this.OnPositionToggleClick(this.utgToggle, e);
            return;
        }
        if (sender.Equals(this.mpBar))
        {
            this.OnPositionToggleClick(this.mpToggle, e);
            return;
        }
        if (sender.Equals(this.cutoffBar))
        {
            this.OnPositionToggleClick(this.cutoffToggle, e);
            return;
        }
        if (sender.Equals(this.buttonBar))
        {
            this.OnPositionToggleClick(this.buttonToggle, e);
            return;
        }
        if (sender.Equals(this.smallBlindBar))
        {
            this.OnPositionToggleClick(this.smallBlindToggle, e);
            return;
        }
        if (sender.Equals(this.bigBlindBar))
        {
            this.OnPositionToggleClick(this.bigBlindToggle, e);
        }
    }

    private void OnBarClicked(object sender, EventArgs e)
    {
        // Sender is expected to be a Label; its Tag carries the clicked PlayerHandStats, and a
        // null Tag means an empty slot.
        Label label = sender as Label;
        if (label.Tag != null)
        {
            PlayerHandStats stats = label.Tag as PlayerHandStats;
            // The hands are queried from the shared filter and the current combo selections for
            // the entry's position and hole cards, not taken from the cached bar list.
            List<PlayerHandStats> list = PlayerHandStats.GetHandsByPosition(this.selectedStake, StakeReportPanel.DateFilter.PlayerName, StakeReportPanel.DateFilter.AllDates, this.ViewModeComboBox.SelectedIndex == 0, StakeReportPanel.DateFilter.CashGamesOnly, StakeReportPanel.DateFilter.HandCount, StakeReportPanel.DateFilter.FromDate, StakeReportPanel.DateFilter.ToDate, this.periodKeys[this.periodComboBox.SelectedIndex], stats.position, stats.holeCards);
            // Old rows are removed first, so the grid shows only the hands for the entry clicked
            // last.
            this.handsGrid.Rows.Clear();
            foreach (PlayerHandStats hand in list)
            {
                // Example: a net of -1.236 is shown as -1.24, and that rounded value also decides
                // the row colour.
                double amount = Math.Round((double)hand.NetAmountWon, 2);
                int index = this.handsGrid.Rows.Add(new object[]
                {
                    hand.HandTimeStamp,
                    Math.Round(hand.bigBlindsWon, 2),
                    amount
                });
                // The stats entry is kept on the row so that a double-click can find its hand.
                this.handsGrid.Rows[index].Tag = hand;
                // Losing rows are tinted red and others green, using the rounded net value, so a
                // loss that rounds to zero shows green.
                this.handsGrid.Rows[index].DefaultCellStyle.BackColor = ((amount < 0.0) ? Color.FromArgb(247, 143, 143) : Color.FromArgb(170, 215, 189));
                this.handsGrid.Rows[index].Height = 30;
            }
            if (this.handsGrid.Rows.Count > 0)
            {
                // The first row is deselected so that no row starts out highlighted.
                this.handsGrid.Rows[0].Selected = false;
            }
        }
    }

    internal void RedrawBars()
    {
        // Each bar is only asked to redraw; no data is queried again.
        foreach (ResultBarPanel resultBar in this.resultBars)
        {
            resultBar.RequestRedraw();
        }
    }

    private void OnHandsGridCellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
        // RowIndex -1 is the header row, which carries no hand.
        if (e.RowIndex == -1)
        {
            return;
        }
        // Row Tags are set in OnBarClicked, the one place in this class that adds grid rows.
        IHM2PlayerHand hand = (this.handsGrid.Rows[e.RowIndex].Tag as PlayerHandStats).sourceHand;
        ArrayMatching.ShowHandReplay(hand);
    }

    private void OnExportMouseEnter(object sender, EventArgs e)
    {
        // The hand cursor marks the export icon as clickable, and OnExportMouseLeave restores the
        // default.
        this.Cursor = Cursors.Hand;
    }

    private void OnExportMouseLeave(object sender, EventArgs e)
    {
        this.Cursor = Cursors.Default;
    }

    private void OnExportClick(object sender, EventArgs e)
    {
        // Export navigates to step 4 instead of building an image here.
        NavigationService.GoToStep(4);
    }

    protected override void Dispose(bool disposing)
    {
        // The components container holds the tooltip. The base Dispose then handles the child
        // controls.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates every control, sets fonts, colours and positions, and wires all event handlers, with
    /// layout suspended until the children are added. The bars sit 114 pixels apart from x 10 to
    /// 580, and the period combo gets four English items that ApplyLocalizedText later replaces by
    /// index 0 to 3. The date range button starts hidden.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
        this.rankingGroupPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
        this.exportPictureBox = new PictureBox();
        this.adviceScrollPanel = new Panel();
        this.adviceLabel = new Label();
        this.periodComboBox = new ComboBox();
        this.tablePanel = new Panel();
        this.ViewModeComboBox = new ComboBox();
        this.heroTableLabel = new Label();
        this.toolTip = new ToolTip(this.components);
        this.dateRangeButton = new ToggleButton();
        this.buttonBar = new ResultBarPanel();
        this.smallBlindBar = new ResultBarPanel();
        this.bigBlindBar = new ResultBarPanel();
        this.cutoffBar = new ResultBarPanel();
        this.mpBar = new ResultBarPanel();
        this.utgBar = new ResultBarPanel();
        this.buttonToggle = new ToggleButton();
        this.bigBlindToggle = new ToggleButton();
        this.cutoffToggle = new ToggleButton();
        this.smallBlindToggle = new ToggleButton();
        this.mpToggle = new ToggleButton();
        this.utgToggle = new ToggleButton();
        this.handsGrid = new ResultsGrid();
        this.dateColumn = new DataGridViewTextBoxColumn();
        this.costColumn = new DataGridViewTextBoxColumn();
        this.netColumn = new DataGridViewTextBoxColumn();
        this.rankingGroupPanel.SuspendLayout();
        ((ISupportInitialize)this.exportPictureBox).BeginInit();
        this.adviceScrollPanel.SuspendLayout();
        this.tablePanel.SuspendLayout();
        ((ISupportInitialize)this.handsGrid).BeginInit();
        this.SuspendLayout();

        this.rankingGroupPanel.BackColor = Color.Transparent;
        this.rankingGroupPanel.CanvasColor = SystemColors.Control;
        this.rankingGroupPanel.ColorSchemeStyle = eDotNetBarStyle.Office2007;
        this.rankingGroupPanel.Controls.Add(this.exportPictureBox);
        this.rankingGroupPanel.Controls.Add(this.buttonToggle);
        this.rankingGroupPanel.Controls.Add(this.bigBlindToggle);
        this.rankingGroupPanel.Controls.Add(this.cutoffToggle);
        this.rankingGroupPanel.Controls.Add(this.smallBlindToggle);
        this.rankingGroupPanel.Controls.Add(this.mpToggle);
        this.rankingGroupPanel.Controls.Add(this.utgToggle);
        this.rankingGroupPanel.Controls.Add(this.adviceScrollPanel);
        this.rankingGroupPanel.Controls.Add(this.periodComboBox);
        this.rankingGroupPanel.Font = new Font("Arial", 8f, FontStyle.Bold);
        this.rankingGroupPanel.Location = new Point(689, 9);
        this.rankingGroupPanel.Name = "eX9BdxJ2me";
        this.rankingGroupPanel.Size = new Size(227, 337);
        this.rankingGroupPanel.Style.BackColor = Color.White;
        this.rankingGroupPanel.Style.BackColor2 = Color.FromArgb(245, 246, 248);
        this.rankingGroupPanel.Style.BackColorGradientAngle = 90;
        this.rankingGroupPanel.Style.BackColorGradientType = eGradientType.Radial;
        this.rankingGroupPanel.Style.BorderBottom = eStyleBorderType.Solid;
        this.rankingGroupPanel.Style.BorderBottomWidth = 1;
        this.rankingGroupPanel.Style.BorderColor = Color.Black;
        this.rankingGroupPanel.Style.BorderLeft = eStyleBorderType.Solid;
        this.rankingGroupPanel.Style.BorderLeftWidth = 1;
        this.rankingGroupPanel.Style.BorderRight = eStyleBorderType.Solid;
        this.rankingGroupPanel.Style.BorderRightWidth = 1;
        this.rankingGroupPanel.Style.BorderTop = eStyleBorderType.Solid;
        this.rankingGroupPanel.Style.BorderTopWidth = 1;
        this.rankingGroupPanel.Style.Class = "";
        this.rankingGroupPanel.Style.CornerDiameter = 10;
        this.rankingGroupPanel.Style.CornerType = eCornerType.Rounded;
        this.rankingGroupPanel.Style.TextAlignment = eStyleTextAlignment.Center;
        this.rankingGroupPanel.Style.TextColor = Color.DarkRed;
        this.rankingGroupPanel.Style.TextShadowColor = SystemColors.ActiveBorder;
        this.rankingGroupPanel.Style.TextShadowOffset = new Point(1, 1);
        this.rankingGroupPanel.StyleMouseDown.Class = "";
        this.rankingGroupPanel.StyleMouseOver.Class = "";
        this.rankingGroupPanel.TabIndex = 45;
        this.rankingGroupPanel.Text = "YOUR HAND RANKING";
        this.exportPictureBox.Image = LeakBuster2._5.Properties.Resources.export_small;
        this.exportPictureBox.Location = new Point(190, 13);
        this.exportPictureBox.Name = "SpAdkvilyc";
        this.exportPictureBox.Size = new Size(17, 18);
        this.exportPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
        this.exportPictureBox.TabIndex = 52;
        this.exportPictureBox.TabStop = false;
        this.toolTip.SetToolTip(this.exportPictureBox, "Export");
        this.exportPictureBox.Click += this.OnExportClick;
        this.exportPictureBox.MouseEnter += this.OnExportMouseEnter;
        this.exportPictureBox.MouseLeave += this.OnExportMouseLeave;

        this.adviceScrollPanel.AutoScroll = true;
        this.adviceScrollPanel.Controls.Add(this.adviceLabel);
        this.adviceScrollPanel.Location = new Point(3, 40);
        this.adviceScrollPanel.Name = "cdad3jlb8m";
        this.adviceScrollPanel.Size = new Size(205, 244);
        this.adviceScrollPanel.TabIndex = 45;

        this.adviceLabel.AutoSize = true;
        this.adviceLabel.Location = new Point(0, 0);
        this.adviceLabel.MaximumSize = new Size(184, 0);
        this.adviceLabel.Name = "z6tFlHLek2";
        this.adviceLabel.Size = new Size(0, 13);
        this.adviceLabel.TabIndex = 5;

        this.periodComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.periodComboBox.FormattingEnabled = true;
        this.periodComboBox.Items.AddRange(new object[]{"Preflop", "Flop", "Turn", "River"});
        this.periodComboBox.Location = new Point(3, 12);
        this.periodComboBox.Name = "xI7XXRPaIg8x4sVcpJ";
        this.periodComboBox.Size = new Size(184, 21);
        this.periodComboBox.TabIndex = 0;
        this.periodComboBox.SelectedIndexChanged += this.OnPeriodChanged;

        this.tablePanel.BackColor = Color.Transparent;
        this.tablePanel.BorderStyle = BorderStyle.FixedSingle;
        this.tablePanel.Controls.Add(this.ViewModeComboBox);
        this.tablePanel.Controls.Add(this.heroTableLabel);
        this.tablePanel.Font = new Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.tablePanel.Location = new Point(689, 361);
        this.tablePanel.Name = "CXW9KaowCh";
        this.tablePanel.Size = new Size(227, 42);
        this.tablePanel.TabIndex = 58;

        this.ViewModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.ViewModeComboBox.FormattingEnabled = true;
        this.ViewModeComboBox.Items.AddRange(new object[]{"6-Max", "9-Max", "Off-Line"});
        this.ViewModeComboBox.Location = new Point(92, 7);
        this.ViewModeComboBox.Name = "fHI9wo7QIX";
        this.ViewModeComboBox.Size = new Size(121, 21);
        this.ViewModeComboBox.TabIndex = 2;
        this.ViewModeComboBox.SelectedIndexChanged += this.OnViewModeChanged;

        this.heroTableLabel.AutoSize = true;
        this.heroTableLabel.Location = new Point(8, 11);
        this.heroTableLabel.Name = "PYC926P57w";
        this.heroTableLabel.Size = new Size(70, 13);
        this.heroTableLabel.TabIndex = 0;
        this.heroTableLabel.Text = "Hero Table:";

        this.toolTip.AutoPopDelay = 1000;
        this.toolTip.InitialDelay = 500;
        this.toolTip.ReshowDelay = 100;

        this.dateRangeButton.Font = new Font("Arial", 7f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.dateRangeButton.Location = new Point(689, 420);
        this.dateRangeButton.Name = "tcD9ZtYkIQ";
        this.dateRangeButton.On = false;
        this.dateRangeButton.Size = new Size(204, 22);
        this.dateRangeButton.TabIndex = 57;
        this.dateRangeButton.Text = "Select analysis date range";
        this.dateRangeButton.UseVisualStyleBackColor = true;
        this.dateRangeButton.Visible = false;
        this.dateRangeButton.Click += this.OnDateRangeClick;

        this.buttonBar.Location = new Point(352, 2);
        this.buttonBar.Name = "Loj9UAY7JD";
        this.buttonBar.Size = new Size(96, 654);
        this.buttonBar.TabIndex = 57;
        this.buttonBar.Click += this.OnResultBarClick;

        this.smallBlindBar.Location = new Point(466, 2);
        this.smallBlindBar.Name = "vGC9Zonn1V";
        this.smallBlindBar.Size = new Size(96, 654);
        this.smallBlindBar.TabIndex = 56;
        this.smallBlindBar.Click += this.OnResultBarClick;

        this.bigBlindBar.Location = new Point(580, 2);
        this.bigBlindBar.Name = "rc29krp0Af";
        this.bigBlindBar.Size = new Size(96, 654);
        this.bigBlindBar.TabIndex = 55;
        this.bigBlindBar.Click += this.OnResultBarClick;

        this.cutoffBar.Location = new Point(238, 2);
        this.cutoffBar.Name = "VK69IV7UAn";
        this.cutoffBar.Size = new Size(96, 654);
        this.cutoffBar.TabIndex = 54;
        this.cutoffBar.Click += this.OnResultBarClick;

        this.mpBar.Location = new Point(124, 2);
        this.mpBar.Name = "8P69fa4Mjj";
        this.mpBar.Size = new Size(96, 654);
        this.mpBar.TabIndex = 53;
        this.mpBar.Click += this.OnResultBarClick;

        this.utgBar.Location = new Point(10, 2);
        this.utgBar.Name = "y8j9trYKHo";
        this.utgBar.Size = new Size(96, 654);
        this.utgBar.TabIndex = 52;
        this.utgBar.Click += this.OnResultBarClick;

        this.buttonToggle.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
        this.buttonToggle.Location = new Point(109, 290);
        this.buttonToggle.Name = "Uiv9zJf8MO";
        this.buttonToggle.On = false;
        this.buttonToggle.Size = new Size(29, 20);
        this.buttonToggle.TabIndex = 49;
        this.buttonToggle.Text = "BU";
        this.buttonToggle.UseVisualStyleBackColor = true;
        this.buttonToggle.Click += this.OnPositionToggleClick;

        this.bigBlindToggle.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
        this.bigBlindToggle.Location = new Point(178, 290);
        this.bigBlindToggle.Name = "WYP9AIMU6Q";
        this.bigBlindToggle.On = false;
        this.bigBlindToggle.Size = new Size(29, 20);
        this.bigBlindToggle.TabIndex = 51;
        this.bigBlindToggle.Text = "BB";
        this.bigBlindToggle.UseVisualStyleBackColor = true;
        this.bigBlindToggle.Click += this.OnPositionToggleClick;

        this.cutoffToggle.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
        this.cutoffToggle.Location = new Point(74, 290);
        this.cutoffToggle.Name = "IbW965LKKK";
        this.cutoffToggle.On = false;
        this.cutoffToggle.Size = new Size(29, 20);
        this.cutoffToggle.TabIndex = 48;
        this.cutoffToggle.Text = "CO";
        this.cutoffToggle.UseVisualStyleBackColor = true;
        this.cutoffToggle.Click += this.OnPositionToggleClick;

        this.smallBlindToggle.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
        this.smallBlindToggle.Location = new Point(143, 290);
        this.smallBlindToggle.Name = "v7f9kB7Ruy";
        this.smallBlindToggle.On = false;
        this.smallBlindToggle.Size = new Size(29, 20);
        this.smallBlindToggle.TabIndex = 50;
        this.smallBlindToggle.Text = "SB";
        this.smallBlindToggle.UseVisualStyleBackColor = true;
        this.smallBlindToggle.Click += this.OnPositionToggleClick;

        this.mpToggle.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
        this.mpToggle.Location = new Point(39, 290);
        this.mpToggle.Name = "NRP9AG4LXp";
        this.mpToggle.On = false;
        this.mpToggle.Size = new Size(29, 20);
        this.mpToggle.TabIndex = 47;
        this.mpToggle.Text = "MP";
        this.mpToggle.UseVisualStyleBackColor = true;
        this.mpToggle.Click += this.OnPositionToggleClick;

        this.utgToggle.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
        this.utgToggle.Location = new Point(4, 290);
        this.utgToggle.Name = "pt2939ZAh5";
        this.utgToggle.On = false;
        this.utgToggle.Size = new Size(29, 20);
        this.utgToggle.TabIndex = 46;
        this.utgToggle.Text = "UTG";
        this.utgToggle.UseVisualStyleBackColor = true;
        this.utgToggle.Click += this.OnPositionToggleClick;

        this.handsGrid.AllowUserToAddRows = false;
        this.handsGrid.AllowUserToDeleteRows = false;
        this.handsGrid.AllowUserToResizeColumns = false;
        this.handsGrid.AllowUserToResizeRows = false;
        this.handsGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.handsGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        this.handsGrid.BackgroundColor = SystemColors.ControlLightLight;
        this.handsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.handsGrid.Columns.AddRange(new DataGridViewColumn[]{this.dateColumn, this.costColumn, this.netColumn});
        dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle.BackColor = SystemColors.Window;
        dataGridViewCellStyle.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        dataGridViewCellStyle.ForeColor = SystemColors.ControlText;
        dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
        dataGridViewCellStyle.SelectionForeColor = SystemColors.ControlText;
        dataGridViewCellStyle.WrapMode = DataGridViewTriState.False;
        this.handsGrid.DefaultCellStyle = dataGridViewCellStyle;
        this.handsGrid.GridColor = Color.FromArgb(169, 181, 205);
        this.handsGrid.Location = new Point(689, 448);
        this.handsGrid.Name = "ld19SORxDl";
        this.handsGrid.ReadOnly = true;
        this.handsGrid.RowHeadersVisible = false;
        this.handsGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.handsGrid.ShowCellToolTips = false;
        this.handsGrid.Size = new Size(227, 237);
        this.handsGrid.TabIndex = 1;
        this.handsGrid.CellDoubleClick += this.OnHandsGridCellDoubleClick;

        dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle2.Font = new Font("Arial", 8f, FontStyle.Bold);
        dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
        this.dateColumn.DefaultCellStyle = dataGridViewCellStyle2;
        this.dateColumn.HeaderText = "Date";
        this.dateColumn.Name = "Column1";
        this.dateColumn.ReadOnly = true;
        this.dateColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

        dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle3.Font = new Font("Arial", 8f, FontStyle.Bold);
        dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
        this.costColumn.DefaultCellStyle = dataGridViewCellStyle3;
        this.costColumn.HeaderText = "Cost (in BB)";
        this.costColumn.Name = "Column2";
        this.costColumn.ReadOnly = true;
        this.costColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

        dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle4.Font = new Font("Arial", 8f, FontStyle.Bold);
        this.netColumn.DefaultCellStyle = dataGridViewCellStyle4;
        this.netColumn.HeaderText = "Net ($)";
        this.netColumn.Name = "Column3";
        this.netColumn.ReadOnly = true;

        this.AutoScaleMode = AutoScaleMode.None;
        this.BackColor = SystemColors.Control;
        this.Controls.Add(this.dateRangeButton);
        this.Controls.Add(this.tablePanel);
        this.Controls.Add(this.buttonBar);
        this.Controls.Add(this.smallBlindBar);
        this.Controls.Add(this.bigBlindBar);
        this.Controls.Add(this.cutoffBar);
        this.Controls.Add(this.mpBar);
        this.Controls.Add(this.utgBar);
        this.Controls.Add(this.rankingGroupPanel);
        this.Controls.Add(this.handsGrid);
        this.Name = "GflR33f7n1";
        this.Size = new Size(933, 692);
        this.rankingGroupPanel.ResumeLayout(false);
        ((ISupportInitialize)this.exportPictureBox).EndInit();
        this.adviceScrollPanel.ResumeLayout(false);
        this.adviceScrollPanel.PerformLayout();
        this.tablePanel.ResumeLayout(false);
        this.tablePanel.PerformLayout();
        ((ISupportInitialize)this.handsGrid).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Runs before the first instance is created, so DateFilter already exists when the constructor
    /// and handlers read it.
    /// </summary>
    static StakeReportPanel()
    {
        // The date filter is shared by every instance of the panel and is created once for the
        // type.
        StakeReportPanel.DateFilter = new DisplayOptions(true, true, true);
    }
}
