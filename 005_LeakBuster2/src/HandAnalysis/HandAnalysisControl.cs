using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using HandHistoryAnalysis;
using DatabaseAccess;
using PokerLeakReview;
using Diagnostics2;
using LeakBuster;
using BorderedLabels;
using StakeAdvice;
using LeakBuster2._5;
using Localization;
using LocalText;
using Licensing2;
using Runtime2;

namespace HandAnalysis {
    internal partial class HandAnalysisControl:
        System.Windows.Forms.UserControl {
        /// <summary>
        /// Builds the note text for one grouping, refreshes the footer win-rate labels and returns
        /// the keys that EvaluateHands marked true. Any exception is reported and an empty list is
        /// returned, so callers never receive null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> ComputeFilteredHands(int index, double amount, double bbResult, double secondResult, double thirdResult, double fourthResult, List<PlayerHandStats> filter1Hands, List<PlayerHandStats> filter2Hands) {
    try {
        // Radios are tested in a fixed order and the first checked one wins. Only one should be
        // checked at a time, since the other methods clear the groups before checking a radio. If
        // none is checked the mode is None.
        AnalysisMode mode = ByDayRadio.Checked
            ? AnalysisMode.ByDay
            : (ActionRadio.Checked
              ? AnalysisMode.Action
              : (RangeRadio.Checked
                ? AnalysisMode.Range
                : (RangeRadio.Checked
                  ? AnalysisMode.Range
                  : (ByStakeRadio.Checked
                    ? AnalysisMode.ByStake
                    : (ByPositionRadio.Checked
                      ? AnalysisMode.ByPosition
                      : (ByHandRadio.Checked
                        ? AnalysisMode.ByHand
                        : (ByMonthRadio.Checked
                          ? AnalysisMode.ByMonth
                          : (ByYearRadio.Checked
                            ? AnalysisMode.ByYear
                            : (FilterRadio.Checked
                              ? AnalysisMode.Filter
                              : (DepthRadio.Checked
                                ? AnalysisMode.Depth
                                : (MonthlyRadio.Checked
                                  ? AnalysisMode.Monthly
                                  : (ViewRadio.Checked
                                    ? AnalysisMode.View
                                    : AnalysisMode.None))))))))))));
        // The index and results are stored before any label work, so a later failure in this
        // method still leaves them recorded.
        savedIndex = index;
        savedBbResult = bbResult;
        savedSecondaryResult = secondResult;
        savedTertiaryResult = thirdResult;
        savedQuaternaryResult = fourthResult;
        NoteLabel.Text = UCHeader.ShowBB100
            ? (Localizer.Translate(StringTable.Get(751166)) +
               StringTable.Get(751178))
            : ((((Localizer.Translate(
                      StringTable.Get(751130)) +
                  StringTable.Get(751142)) +
                 Localizer.Translate(
                     StringTable.Get(751148))) +
                StringTable.Get(751160)));
        // The footer is placed 5 pixels to the right of the note label's current right edge. The
        // note text must therefore be set first, because its width sets where the footer goes.
        FooterLabel.Location = new System.Drawing.Point(NoteLabel.Right + 5, FooterLabel.Top);
        // BB/100 shows one decimal place; otherwise the amount is rounded to two places and then
        // formatted. For example, 12.345 becomes 12.35 before formatting.
        FooterLabel.Text = UCHeader.ShowBB100
            ? Math.Round(bbResult, 1).ToString()
            : Math.Round(amount, 2).ToString(
                StringTable.Get(751198));
        // Zero counts as a loss colour, because only a strictly positive amount is shown in green.
        FooterLabel.ForeColor = (amount > 0 ? System.Drawing.Color.DarkGreen : System.Drawing.Color.DarkRed);
        NoteLabel.Show();
        FooterLabel.Show();
        Dictionary<string, bool> results =
            EvaluateHands(mode, entryKeys, holeCardControls, index, amount, bbResult, secondResult, thirdResult, fourthResult,
                          filter1Hands, filter2Hands);
        List<string> allKeys = new List<string>();
        List<string> matchingKeys = new List<string>();
        // allKeys keeps every evaluated key in dictionary order for the note text. matchingKeys
        // keeps only those flagged true, and these are returned to the caller.
        foreach (string key in results.Keys) {
            if (results[key]) {
                matchingKeys.Add(key);
            }
            allKeys.Add(key);
        }
        // The note text starts with two blank lines. Registered users in Action mode get three
        // more, which pushes the list further down the panel.
        string main = Environment.NewLine + Environment.NewLine;
        if ((LicenseState.Registered && ActionRadio.Checked)) {
            main = (((main + Environment.NewLine) + Environment.NewLine) +
                    Environment.NewLine);
        }
        // Each key is translated and followed by two line breaks, so every grouping takes two
        // lines in CountLabel.
        foreach (string key in allKeys) {
            main = ((main + Localizer.Translate(key)) +
                    Environment.NewLine) +
                   Environment.NewLine;
        }
        CountLabel.Text = main;
        // The scroll position is reset after the text changes, so a new list always opens at the
        // top.
        footerPanel.VerticalScroll.Value = 0;
        footerPanel.Refresh();
        return matchingKeys;
    } catch (Exception ex) {
        ErrorReporter.Report(ex, StringTable.Get(751212));
    }
    return new List<string>();
}

        /// <summary>
        /// Returns the amount stored in the label whose value matches the hand, or 0 when the hand
        /// is not in the list. The two lists must be index-aligned, and each label's Tag must hold
        /// a LookupHelper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double GetHandValue(List<string> holeCardsValues, List<BorderedLabel> holeCardsLBs, string hand) {
            int position;
            if ((position = holeCardsValues.IndexOf(hand)) != (-1)) {
                return
                    (holeCardsLBs[position].Tag as LookupHelper)
                    .Amount;
            }
            return 0;
        }

        /// <summary>
        /// Same lookup as GetHandValue, but returns the Index field, or 0 when the hand is absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetHandCount(List<string> holeCardsValues, List<BorderedLabel> holeCardsLBs, string hand) {
            int position;
            if ((position = holeCardsValues.IndexOf(hand)) != (-1)) {
                return
                    (holeCardsLBs[position].Tag as LookupHelper)
                    .Index;
            }
            return 0;
        }

        /// <summary>
        /// Strips everything from the first line break onward from each hole-card label, leaving
        /// only the first line, and zeroes the stored amount and index. Every control in the panel
        /// must be a BorderedLabel whose Tag is a LookupHelper, or the cast fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetHandLabels() {
            foreach (BorderedLabel label in this.holeCardsPanel.Controls) {
                int newLine;
                // A label without a line break keeps its text unchanged.
                if ((newLine = label.Text.IndexOf(Environment.NewLine)) != (-1)) {
                    label.Text = label.Text.Substring(0, newLine);
                }
                (label.Tag as LookupHelper).Amount = 0;
                (label.Tag as LookupHelper).Index = 0;
            }
        }

        /// <summary>
        /// Highlights the clicked hole-card label and fills the grid with its hands. The sender
        /// must be a BorderedLabel with a LookupHelper Tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHandClicked(object sender, System.Windows.Forms.MouseEventArgs e) {
            BusyIndicator.Start();
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // Every border is cleared first, so only the clicked label ends up outlined.
            foreach (BorderedLabel label in holeCardControls) {
                label.ShowBorder = false;
                label.Refresh();
            }
            (sender as BorderedLabel).ShowBorder = true;
            (sender as BorderedLabel).Refresh();
            LookupHelper cell = (sender as BorderedLabel).Tag as LookupHelper;
            List<PlayerHandStats> hands = PlayerHandStats.BuildSituationHands(currentStake, ByDayRadio.Checked, ActionRadio.Checked,
                                                                          RangeRadio.Checked, ByStakeRadio.Checked,
                                                                          ByPositionRadio.Checked, ByHandRadio.Checked,
                                                                          ByMonthRadio.Checked, ByYearRadio.Checked,
                                                                          FilterRadio.Checked, FilterRadio.Checked,
                                                                          DepthRadio.Checked,
                                                                          DepthRadio.Checked, MonthlyRadio.Checked,
                                                                          MonthlyRadio.Checked, ViewRadio.Checked,
                                                                          ViewRadio.Checked,
                                                                          Selector.Text.Equals(StringTable.Get(751252)), CurrentPromotion.CashGamesOnly, CurrentPromotion.HandCount, CurrentPromotion.PlayerName, CurrentPromotion.FromDate, CurrentPromotion.ToDate, true, cell.Value);
            // In the four filter modes a second query is appended. That query passes false in each
            // first filter slot and the radio state in each second slot, so both halves are merged
            // into one list.
            if (((((FilterRadio.Checked || DepthRadio.Checked) || MonthlyRadio.Checked) || ViewRadio.Checked))) {
                hands.AddRange(PlayerHandStats.BuildSituationHands(currentStake, ByDayRadio.Checked, ActionRadio.Checked,
                                                          RangeRadio.Checked, ByStakeRadio.Checked, ByPositionRadio.Checked,
                                                          ByHandRadio.Checked, ByMonthRadio.Checked, ByYearRadio.Checked,
                                                          false, FilterRadio.Checked, false, DepthRadio.Checked, false,
                                                          MonthlyRadio.Checked, false, ViewRadio.Checked,
                                                          Selector.Text.Equals(StringTable.Get(751266)), CurrentPromotion.CashGamesOnly, CurrentPromotion.HandCount, CurrentPromotion.PlayerName, CurrentPromotion.FromDate, CurrentPromotion.ToDate, true, cell.Value));
            }
            // The busy indicator and cursor are restored only after the grid is filled. If
            // anything before this point throws, they stay in the busy state.
            this.FillHandGrid(hands);
            BusyIndicator.Stop();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillHandGrid(List<PlayerHandStats> allHands) {
            comboGrid.Rows.Clear();
            Logger.Log(StringTable.Get(751280) + allHands.Count);
            try {
                System.Drawing.Image holeCardsImage = null;
                System.Drawing.Image winningCardsImage;
                System.Drawing.Image flopImage;
                System.Drawing.Image riverImage;
                System.Drawing.Image turnImage;
                foreach (PlayerHandStats stats in allHands) {
                    LeakBuster.BL.IHM2PlayerHand hand = stats.sourceHand;
                    holeCardsImage = PlayerHandStats.RenderHand((new string[]{ hand.HoleCardsAsIntArray[0].ToString(),
                                                   hand.HoleCardsAsIntArray[
                                                    1].ToString()}));
                    // Winning cards and flop are rendered only when the array is present and has
                    // exactly 2 or 3 entries. Otherwise an empty card list is passed to
                    // RenderHand.
                    winningCardsImage =
                        PlayerHandStats.RenderHand((hand.WinningHoleCards != null) && (hand.WinningHoleCards.Length == 2)
                                            ? (new string[]{ hand.WinningHoleCards[0].ToString(),
                                              hand.WinningHoleCards[
                                               1].ToString()})
                                            : (new string[0]));
                    flopImage =
                        PlayerHandStats.RenderHand((hand.FlopCardsAsIntArray != null) && (hand.FlopCardsAsIntArray.Length == 3)
                                            ? (new string[]{ hand.FlopCardsAsIntArray[0].ToString(),
                                              hand.FlopCardsAsIntArray[
                                               1].ToString(),
                                              hand.FlopCardsAsIntArray[
                                               2].ToString()})
                                            : (new string[0]));
                    riverImage = PlayerHandStats.RenderHand((new string[]{ hand.RiverCard.ToString()}));
                    turnImage = PlayerHandStats.RenderHand((new string[]{ hand.TurnCard.ToString()}));
                    string preflopText;
                    // Unlisted preflop situations show as an empty string rather than an enum
                    // name.
                    switch (hand.PreflopActionFacingPlayer) {
                    case LeakBuster.BL.PreflopActionFacingPlayerType.FourBetPlus:
                        preflopText =
                            StringTable.Get(751298);
                        break;
                    case LeakBuster.BL.PreflopActionFacingPlayerType.Limpers:
                        preflopText =
                            StringTable.Get(751330);
                        break;
                    case LeakBuster.BL.PreflopActionFacingPlayerType.Raise:
                        preflopText =
                            StringTable.Get(751350);
                        break;
                    case LeakBuster.BL.PreflopActionFacingPlayerType.ThreeBet:
                        preflopText =
                            StringTable.Get(751386);
                        break;
                    case LeakBuster.BL.PreflopActionFacingPlayerType.Unopened:
                        preflopText =
                            StringTable.Get(751410);
                        break;
                    default:
                        preflopText = "";
                        break;
                    }
                    string positionText;
                    // Positions outside the six listed show as blank.
                    switch (PlayerHandStats.GetPosition(hand)) {
                    case LeakBuster.BL.PositionType.EarlyPosition:
                        positionText =
                            StringTable.Get(751430);
                        break;
                    case LeakBuster.BL.PositionType.Button:
                        positionText =
                            StringTable.Get(751438);
                        break;
                    case LeakBuster.BL.PositionType.Cutoff:
                        positionText =
                            StringTable.Get(751448);
                        break;
                    case LeakBuster.BL.PositionType.SmallBlind:
                        positionText =
                            StringTable.Get(751456);
                        break;
                    case LeakBuster.BL.PositionType.BigBlind:
                        positionText =
                            StringTable.Get(751464);
                        break;
                    case LeakBuster.BL.PositionType.MiddlePosition:
                        positionText =
                            StringTable.Get(751472);
                        break;
                    default:
                        positionText = "";
                        break;
                    }
                    // The object order must match the grid's column order. The big-blind column
                    // divides the net amount by the hand's big-blind size. EV difference is
                    // converted from cents and rounded to 2 places; for example, 1234 cents
                    // becomes 12.34.
                    int rowIndex =
                        comboGrid.Rows.Add((new object[]{
                                           hand.HandTimestamp, hand.GameTypeDescription, holeCardsImage,
                                           hand.PreflopActionsString, flopImage, hand.FlopActionsString, turnImage, hand.TurnActionsString, riverImage,
                                           hand.RiverActionsString, hand.NetAmountWon,
                                           hand.NetAmountWon / hand.HandBigBlindSize, Math.Round((double)hand.EVDifferenceInCents / 100,                                          2),
                                           positionText, preflopText, hand.Action,
                                           hand.StreetWentAllIn ==
                                           LeakBuster.BL.StreetType.NoStreetType
                                               ? ""
                                               : hand.StreetWentAllIn.ToString(),
                                           hand.EVEquityString, hand.WinningPlayerName, winningCardsImage, hand.WinningPlayerNetAmountWon}));
                    // A strictly negative net result gives a red row, and zero or above gives a
                    // green row.
                    comboGrid.Rows[rowIndex].DefaultCellStyle.BackColor = (hand.NetAmountWon < 0 ? System.Drawing.Color.FromArgb(247, 143,
                                                                                                 143) : System.Drawing.Color.FromArgb(170, 215, 189));
                    comboGrid.Rows[rowIndex].Cells[
                        StringTable.Get(751480)].Style.ForeColor = (hand.NetAmountWon < 0
                        ? System.Drawing.Color.DarkRed
                        : System.Drawing.Color.DarkGreen);
                    comboGrid.Rows[rowIndex].Tag = hand;
                    comboGrid.Rows[rowIndex].Selected = false;
                }
            } catch (System.Exception ex) {
                // Only the cursor is reset here. The busy indicator shown by the click handler is
                // not hidden on this path.
                this.Cursor = System.Windows.Forms.Cursors.Default;
                ErrorReporter.Report(ex, StringTable.Get(751504));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHandMouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHandMouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHandMouseLeave(object sender, System.EventArgs e) {
            // Restores the cursor set by OnLabelMouseEnter.
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLabelMouseEnter(object sender, System.EventArgs e) {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            System.Windows.Forms.Label label = sender as System.Windows.Forms.Label;
            // The tooltip shows the text after the first line break, skipping the two characters
            // of the Windows newline. Labels with a single line get no tooltip.
            if (label.Text.Contains(Environment.NewLine)) {
                handToolTip.SetToolTip(label,
                                      UCHeader.ShowBB100
                                          ? (label.Text.Substring(label.Text.IndexOf(Environment.NewLine) + 2) +
                                             StringTable.Get(751534))
                                          : label.Text.Substring(label.Text.IndexOf(Environment.NewLine) + 2));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnContentChanged(object sender, System.EventArgs e) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PaintPanelBorder(object sender, System.Windows.Forms.PaintEventArgs e) {
            System.Windows.Forms.Panel panel = sender as System.Windows.Forms.Panel;
            // A 2-pixel pen is used, and the rectangle is shrunk by the pen width so the right and
            // bottom edges stay inside the panel.
            System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.Black, 2);
            e.Graphics.DrawRectangle(pen, new System.Drawing.Rectangle(0,
                                                                      0, 
                                                                      panel.Width - (int)pen.Width,
                                          panel.Height - (int)pen.Width));
        }

        /// <summary>
        /// Runs every grouping in turn, then returns the control to a neutral state. The stake
        /// group is cleared before each analysis radio and the period group before each filter
        /// radio, so only one radio is checked per pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RunAllAnalyses(Stake stake, bool sixMax, bool filterEnabled, int minimumHands, string playerName, System.DateTime dateFrom, System.DateTime dateTo) {
            System.Windows.Forms.RadioButton[] analysisRadios = new System.Windows.Forms.RadioButton[]{
                ActionRadio, RangeRadio, ByStakeRadio, ByPositionRadio,
                ByHandRadio, ByDayRadio, ByMonthRadio, ByYearRadio
                                              };
            System.Windows.Forms.RadioButton[]
                filterRadios = new System.Windows.Forms.RadioButton[]{ FilterRadio, DepthRadio, MonthlyRadio, ViewRadio
                                              };
            foreach (System.Windows.Forms.RadioButton radio in analysisRadios) {
                ClearStakeRadios();
                radio.Checked = true;
                UCHeader.Instance.ReportCompleteAnalysisProgress(StringTable.Get(751552) +
                                                                 radio.Text +
                                                                 StringTable.Get(751610));
                BuildStatistics(false, null, stake, sixMax, filterEnabled, minimumHands, playerName, dateFrom, dateTo);
            }
            ClearStakeRadios();
            foreach (System.Windows.Forms.RadioButton radio in filterRadios) {
                ClearPeriodRadios();
                radio.Checked = true;
                UCHeader.Instance.ReportCompleteAnalysisProgress(StringTable.Get(751616) +
                                                                 radio.Text +
                                                                 StringTable.Get(751674));
                RebuildStatistics(false, null, stake, sixMax, filterEnabled, minimumHands, playerName, dateFrom, dateTo);
            }
            // Labels are reset only after all passes, so the final screen shows no leftover
            // results or selection.
            ResetHandLabels();
            ClearStakeRadios();
            ClearPeriodRadios();
            foreach (BorderedLabel label in holeCardControls) {
                label.BackColor = System.Drawing.Color.White;
                label.ForeColor = System.Drawing.Color.Black;
                label.ShowBorder = false;
                label.Refresh();
            }
            FooterLabel.Text = "";
            CountLabel.Text = "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RefreshAnalysis() {
            // The table size flag comes from whether the selector text matches one fixed entry.
            RebuildStatistics(false, null, currentStake,
                       Selector.Text.Equals(StringTable.Get(751680)), CurrentPromotion.CashGamesOnly, CurrentPromotion.HandCount, CurrentPromotion.PlayerName, CurrentPromotion.FromDate, CurrentPromotion.ToDate);
            analysisLoaded = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ApplySelection(LeakRecord record) {
            // record.context must be a PriceRecord, or price is null and the next line throws.
            PriceRecord price = record.context as PriceRecord;
            RebuildStatistics(true, record, currentStake, record.isSuited, price.Source.CashGamesOnly, price.Source.HandCount, price.Source.PlayerName, price.Source.FromDate,
                       price.Source.ToDate);
            analysisLoaded = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SyncTableSizeSelection() {
            // The handler is detached while the index is set in code, so syncing does not trigger
            // a rebuild. It is reattached right afterwards.
            Selector.SelectedIndexChanged -= new EventHandler(this.OnStakeSelectionChanged);
            // Index 0 is used for 6-max and index 1 otherwise.
            Selector.SelectedIndex = (UCHeader.Instance.Is6Max ? 0 : 1);
            Selector.SelectedIndexChanged += new EventHandler(this.OnStakeSelectionChanged);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<LeakBuster.BL.IHM2PlayerHand> GetSelectedHands(LeakRecord record) {
            int id = (record.context as PriceRecord).Id;
            // Both groups are cleared before one radio is checked, so earlier state cannot combine
            // with the new choice.
            ClearPeriodRadios();
            this.ClearStakeRadios();
            if (id >= 9) {
                switch (id) {
                case 9:
                    FilterRadio.Checked = true;
                    break;
                case 10:
                    DepthRadio.Checked = true;
                    break;
                case 11:
                    MonthlyRadio.Checked = true;
                    break;
                default:
                    ViewRadio.Checked = true;
                    break;
                }
                this.ApplySelection(record);
            } else {
                switch (id) {
                case 1:
                    ActionRadio.Checked = true;
                    break;
                case 2:
                    RangeRadio.Checked = true;
                    break;
                case 3:
                    ByStakeRadio.Checked = true;
                    break;
                case 4:
                    ByPositionRadio.Checked = true;
                    break;
                case 5:
                    ByHandRadio.Checked = true;
                    break;
                case 6:
                    ByDayRadio.Checked = true;
                    break;
                case 7:
                    ByMonthRadio.Checked = true;
                    break;
                default:
                    ByYearRadio.Checked = true;
                    break;
                }
                this.ReloadFromArgs(record);
            }
            List<LeakBuster.BL.IHM2PlayerHand> hands = new List<LeakBuster.BL.IHM2PlayerHand>();
            // Matching uses string containment. A key that is a substring of another key in the
            // notes also matches, and each matching key's hands are added, so duplicates are
            // possible.
            foreach (string key in comboLookup.Keys) {
                if (record.adviceNotes.Contains(key)) {
                    foreach (PlayerHandStats stats in comboLookup[key]) {
                        hands.Add(stats.sourceHand);
                    }
                }
            }
            return hands;
        }
    }
}
