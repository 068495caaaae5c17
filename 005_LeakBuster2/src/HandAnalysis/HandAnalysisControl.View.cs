/*
 * Builds a grid of hole-card labels that show per-hand results for a poker player, and handles the
 * radio buttons, stake selector and filter dialog that drive it. The two statistics builders each
 * fetch hands through HandHistoryAnalysis.PlayerHandStats.BuildSituationHands. They group the
 * hands by hole cards in a Hashtable of Double arrays, then colour and caption the matching labels
 * in holeCardControls by their position in entryTexts. Each label's Tag keeps the amount, count
 * and BB/100 sum, so RefreshStatLabels can redraw the captions later without rebuilding. When a
 * grouping radio is set and the run did not come from a selection, a summary record is saved
 * through StakeAdvice.PriceRecord.SaveRecord.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LeakBuster2._5;
using LeakBuster.BL;

namespace HandAnalysis {
	internal partial class HandAnalysisControl: UserControl {
		/// <summary>
		/// Builds statistics from two hand sets, main and extra, fetched with the period radios in
		/// swapped argument slots. It clears the stake radios before reading them, so every stake
		/// flag it passes is false. For a selection, the source filter comes from the selection's
		/// PriceRecord context. Otherwise it comes from the parameters and currentStake.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void RebuildStatistics(Boolean fromSelection, PokerLeakReview.LeakRecord selection, Stake stake, Boolean allFiltered, Boolean filterEnabled, Int32 siteId, String playerName, DateTime fromDate, DateTime toDate) {
			Runtime2.BusyIndicator.Start();
			if (!fromSelection) {
				Cursor = Cursors.WaitCursor;
			}
			SubtitleCaption.Hide();
			try {
				comboGrid.Rows.Clear();
				ClearStakeRadios();
				ResetHandLabels();

				List<HandHistoryAnalysis.PlayerHandStats> mainHands, extraHands;
				if (fromSelection) {
					StakeAdvice.PriceRecord record = selection.context as StakeAdvice.PriceRecord;
					mainHands = HandHistoryAnalysis.PlayerHandStats.BuildSituationHands(selection.stake, ByDayRadio.Checked, ActionRadio.Checked, RangeRadio.Checked, ByStakeRadio.Checked, ByPositionRadio.Checked, ByHandRadio.Checked, ByMonthRadio.Checked, ByYearRadio.Checked, FilterRadio.Checked, false, DepthRadio.Checked, false, MonthlyRadio.Checked, false, ViewRadio.Checked, false, selection.isSuited, record.Source.CashGamesOnly, record.Source.HandCount, record.Source.PlayerName, record.Source.FromDate, record.Source.ToDate, false, null);

					extraHands = HandHistoryAnalysis.PlayerHandStats.BuildSituationHands(selection.stake, ByDayRadio.Checked, ActionRadio.Checked, RangeRadio.Checked, ByStakeRadio.Checked, ByPositionRadio.Checked, ByHandRadio.Checked, ByMonthRadio.Checked, ByYearRadio.Checked, false, FilterRadio.Checked, false, DepthRadio.Checked, false, MonthlyRadio.Checked, false, ViewRadio.Checked, selection.isSuited, record.Source.CashGamesOnly, record.Source.HandCount, record.Source.PlayerName, record.Source.FromDate, record.Source.ToDate, true, null);
				} else {
					mainHands = HandHistoryAnalysis.PlayerHandStats.BuildSituationHands(currentStake, ByDayRadio.Checked, ActionRadio.Checked, RangeRadio.Checked, ByStakeRadio.Checked, ByPositionRadio.Checked, ByHandRadio.Checked, ByMonthRadio.Checked, ByYearRadio.Checked, FilterRadio.Checked, false, DepthRadio.Checked, false, MonthlyRadio.Checked, false, ViewRadio.Checked, false, allFiltered, filterEnabled, siteId, playerName, fromDate, toDate, false, null);
					extraHands = HandHistoryAnalysis.PlayerHandStats.BuildSituationHands(currentStake, ByDayRadio.Checked, ActionRadio.Checked, RangeRadio.Checked, ByStakeRadio.Checked, ByPositionRadio.Checked, ByHandRadio.Checked, ByMonthRadio.Checked, ByYearRadio.Checked, false, FilterRadio.Checked, false, DepthRadio.Checked, false, MonthlyRadio.Checked, false, ViewRadio.Checked, allFiltered, filterEnabled, siteId, playerName, fromDate, toDate, true, null);
				}

				// Main hands come first, so when a hole-card key is first seen, the main set
				// decides whether it gets an entry.
				List<HandHistoryAnalysis.PlayerHandStats> allHands = new List<HandHistoryAnalysis.PlayerHandStats>();
				allHands.AddRange(mainHands);
				allHands.AddRange(extraHands);
				// Every label is reset to plain white first, so hole cards with no hands in this
				// run stay blank.
				foreach (BorderedLabels.BorderedLabel holeCardControl in holeCardControls) {
					holeCardControl.BackColor = Color.White;
					holeCardControl.ForeColor = Color.Black;
					holeCardControl.ShowBorder = false;
					holeCardControl.Refresh();
				}
				Double totalWon = 0, bb100Sum = 0;
				Hashtable totals = new Hashtable();
				Int32 handCount = 0;
				// Entry layout: [0] count, [1] net won, [2] status flag, [3] unverified net, [4]
				// verified net, [5] BB/100 sum. A key not found in entryTexts the first time it
				// appears is never added. Later hands with the same key are then skipped as well,
				// and none of them count toward handCount.
				foreach (HandHistoryAnalysis.PlayerHandStats hand in allHands) {
					if (totals.ContainsKey(hand.holeCards)) {
						Double[] entry = totals[hand.holeCards] as Double[];
						entry[0]++;
						entry[1] += hand.NetAmountWon;
						// Status trace: a new verified hand sets 2 and a new unverified hand sets
						// 1. A later unverified hand always resets it to 1. A verified hand turns
						// 1 into 3, and turns anything but 3 into 2.
						if (!hand.GetIsVerified()) {
							entry[2] = 1;
						} else {
							if (hand.GetIsVerified() && entry[2] == 1) {
								entry[2] = 3;
							} else {
								if (hand.GetIsVerified() && entry[2] != 3) {
									entry[2] = 2;
								}
							}
						}
						entry[3] += hand.GetIsVerified() ? 0 : hand.NetAmountWon;
						entry[4] += hand.GetIsVerified() ? hand.NetAmountWon : 0;
						entry[5] += hand.bb100Total;
						totals[hand.holeCards] = entry;
						handCount++;
						bb100Sum += hand.bb100Total;
					} else {
						Double[] newEntry = new Double[] {1, hand.NetAmountWon, 0, 0, 0, 0};
						if (entryTexts.Contains(hand.holeCards)) {
							newEntry[2] = (hand.GetIsVerified() ? 2 : 1);
							newEntry[3] = (hand.GetIsVerified() ? 0 : hand.NetAmountWon);
							newEntry[4] = (hand.GetIsVerified() ? hand.NetAmountWon : 0);
							newEntry[5] = hand.bb100Total;
							bb100Sum += hand.bb100Total;
							totals.Add(hand.holeCards, newEntry);
							handCount++;
						}
					}
				}
				Double unverifiedWon = 0, verifiedWon = 0, bb100Average = 0;
				foreach (DictionaryEntry total in totals) {
					Int32 index = entryTexts.IndexOf(total.Key.ToString());
					if (index != -1) {
						Double[] values = total.Value as Double[];
						Int32 count = (Int32)values[0];
						Double amount = values[1];
						Double status = values[2];
						Double unverified = values[3];
						Double verified = values[4];
						Double bb100 = values[5];
						BorderedLabels.BorderedLabel label = holeCardControls[index];
						// Light green is the default. The branches are checked in order, so
						// mixed-sign cases fall to the first match. For example, unverified -5
						// with verified +8 gives the light red of the unverified<0 branch.
						Color backColor = Color.FromArgb(170, 215, 189);
						label.ForeColor = Color.Black;
						if (unverified > 0 && verified > 0) {
							backColor = Color.Blue;
							label.ForeColor = Color.White;
						} else if (unverified < 0 && verified < 0) {
							backColor = Color.Black;
							label.ForeColor = Color.White;
						} else if (unverified < 0) {
							backColor = Color.FromArgb(247, 143, 143);
						} else if (verified < 0) {
							backColor = Color.FromArgb(213, 50, 50);
						} else if ((unverified > 0 && status == 1)) {
							backColor = Color.FromArgb(170, 215, 189);
						} else if ((verified > 0 && status == 2)) {
							backColor = Color.FromArgb(33, 160, 86);
						}
						label.BackColor = backColor;
						(label.Tag as DatabaseAccess.LookupHelper).Amount = amount;
						(label.Tag as DatabaseAccess.LookupHelper).Index = count;
						(label.Tag as DatabaseAccess.LookupHelper).Ratio = bb100;
						// Appends a second caption line. With ShowBB100 set it shows 100 times the
						// BB/100 sum divided by the count: a sum of 0.2 over 4 hands shows 5.
						// Otherwise it shows the net amount as currency to two decimals.
						label.Text += Environment.NewLine + (UCHeader.ShowBB100 ? (Math.Round(100 * bb100 / count, 1)).ToString() : Math.Round(amount, 2).ToString("C"));
						totalWon += amount;
						unverifiedWon += values[3];
						verifiedWon += values[4];
					}
				}
				// The average is scaled by 100. For example, a bb100Sum of 0.6 over 12 hands gives
				// 5. With no hands it is 0, as in a cell with a count of zero.
				bb100Average = handCount == 0 ? 0 : bb100Sum * 100 / handCount;

				List<String> summaryLines = ComputeFilteredHands(handCount, totalWon, bb100Average, 0, unverifiedWon, verifiedWon, mainHands, extraHands);
				var rows = new List<object[]>();
				foreach (var line in summaryLines) {
					rows.Add(new object[] { totalWon, line });
				}

				// Period radios map to codes 9 to 12, and 0 means none is set. No record is saved
				// for 0 or for a run that came from a selection.
				Int32 periodType = FilterRadio.Checked ? 9 : (DepthRadio.Checked ? 10 : (MonthlyRadio.Checked ? 11 : (ViewRadio.Checked ? 12 : 0)));
				if (periodType != 0 && !fromSelection) {
					StakeAdvice.PriceRecord.SaveRecord(new StakeAdvice.PriceRecord(periodType, totalWon, bb100Average) {
						Rank = handCount
					}, rows, stake, playerName, false, siteId, allFiltered, filterEnabled, fromDate, toDate);
					UCHeader.Instance.UpdateStepState(false, 6, false);
				}
			} catch (Exception ex) {
				// The cursor is reset here and again after the try block. An exception is reported
				// with an empty message, and the busy indicator is still stopped.
				Cursor = Cursors.Default;
				Diagnostics2.ErrorReporter.Report(ex, "");
			}
			Runtime2.BusyIndicator.Stop();
			Cursor = Cursors.Default;
			// After a selection run, the grid, stake radios and labels are cleared again. None of
			// that run's colouring stays on screen.
			if (fromSelection) {
				comboGrid.Rows.Clear();
				ClearStakeRadios();
				ResetHandLabels();
				foreach (BorderedLabels.BorderedLabel holeCardControl in holeCardControls) {
					holeCardControl.BackColor = Color.White;
					holeCardControl.ForeColor = Color.Black;
					holeCardControl.ShowBorder = false;
					holeCardControl.Refresh();
				}
			}
		}
		/// <summary>
		/// Redraws captions after the BB/100 or currency mode changes, using the values cached in
		/// each label's Tag. Only labels that already have a second line get stats again. For
		/// example, Ratio 0.3 with Index 2 shows 15. Labels without a second line just get their
		/// base Value back.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		internal void RefreshStatLabels() {
			foreach (Label label in holeCardsPanel.Controls) {
				DatabaseAccess.LookupHelper data = label.Tag as DatabaseAccess.LookupHelper;
				if (label.Text.Contains(Environment.NewLine)) {
					label.Text = data.Value;
					label.Text += Environment.NewLine + (UCHeader.ShowBB100 ? (Math.Round(100 * data.Ratio / data.Index, 1)).ToString() : Math.Round(data.Amount, 2).ToString("C"));
				} else {
					label.Text = data.Value;
				}
			}
		}
		/// <summary>
		/// Rebuilds from the current promotion filter. The "All Currently Filtered" selector text
		/// sets allFiltered, and the promotion fields fill the remaining positional parameters in
		/// order.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void ApplyCurrentFilter() {
			BuildStatistics(false, null, currentStake, Selector.Text.Equals("All Currently Filtered"), CurrentPromotion.CashGamesOnly, CurrentPromotion.HandCount, CurrentPromotion.PlayerName, CurrentPromotion.FromDate, CurrentPromotion.ToDate);
			analysisLoaded = false;
		}
		/// <summary>
		/// Rebuilds for a selected record. The selection's isSuited flag fills the allFiltered
		/// slot, and the source filter comes from the record's PriceRecord context.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void ReloadFromArgs(PokerLeakReview.LeakRecord selection) {
			StakeAdvice.PriceRecord record = selection.context as StakeAdvice.PriceRecord;
			BuildStatistics(true, selection, selection.stake, selection.isSuited, record.Source.CashGamesOnly, record.Source.HandCount, record.Source.PlayerName, record.Source.FromDate, record.Source.ToDate);
			analysisLoaded = false;
		}
		/// <summary>
		/// Builds statistics for one hand set with the stake radios in effect. ClearPeriodRadios
		/// runs first, so every period flag passed to BuildSituationHands is false. Entry layout:
		/// [0] count, [1] net won, [2] position-based net, [3] BB/100 sum.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void BuildStatistics(Boolean fromSelection, PokerLeakReview.LeakRecord selection, Stake stake, Boolean allFiltered, Boolean filterEnabled, Int32 siteId, String playerName, DateTime fromDate, DateTime toDate) {
			Runtime2.BusyIndicator.Start();
			if (!fromSelection) {
				Cursor = Cursors.WaitCursor;
			}
			try {
				comboGrid.Rows.Clear();
				ClearPeriodRadios();
				ResetHandLabels();
				List<HandHistoryAnalysis.PlayerHandStats> hands = HandHistoryAnalysis.PlayerHandStats.BuildSituationHands(stake, ByDayRadio.Checked, ActionRadio.Checked, RangeRadio.Checked, ByStakeRadio.Checked, ByPositionRadio.Checked, ByHandRadio.Checked, ByMonthRadio.Checked, ByYearRadio.Checked, FilterRadio.Checked, false, DepthRadio.Checked, false, MonthlyRadio.Checked, false, ViewRadio.Checked, false, allFiltered, filterEnabled, siteId, playerName, fromDate, toDate, false, null);
				foreach (BorderedLabels.BorderedLabel holeCardControl in holeCardControls) {
					holeCardControl.BackColor = Color.White;
					holeCardControl.ForeColor = Color.Black;
					holeCardControl.ShowBorder = false;
					holeCardControl.Refresh();
				}
				Double bb100Sum = 0;
				Hashtable totals = new Hashtable();
				Int32 handCount = 0;
				foreach (HandHistoryAnalysis.PlayerHandStats hand in hands) {
					if (totals.ContainsKey(hand.holeCards)) {
						Double[] entry = totals[hand.holeCards] as Double[];
						entry[0]++;
						entry[1] += hand.NetAmountWon;
						totals[hand.holeCards] = entry;
						// For a key already present, only Busto or Steal position types add to the
						// position net. For a first hand, Waiting or Coming In copies its net into
						// that slot.
						if (hand.PositionType.Equals("Busto") || hand.PositionType.Equals("Steal")) {
							entry[2] += hand.NetAmountWon;
						}
						entry[3] += hand.bb100Total;
						bb100Sum += hand.bb100Total;
						handCount++;
					} else {
						Double[] newEntry = new Double[] {1, hand.NetAmountWon, 0, 0};
						if (entryTexts.Contains(hand.holeCards)) {
							if (hand.PositionType.Equals("Waiting") || hand.PositionType.Equals("Coming In")) {
								newEntry[2] = newEntry[1];
							}
							newEntry[3] = hand.bb100Total;
							bb100Sum += hand.bb100Total;
							totals.Add(hand.holeCards, newEntry);
							handCount++;
						}
					}
				}
				Double totalWon = 0, positionWon = 0;
				foreach (DictionaryEntry total in totals) {
					Int32 index = entryTexts.IndexOf(total.Key.ToString());
					if (index != -1) {
						Double[] values = total.Value as Double[];
						Int32 count = (Int32)values[0];
						Double amount = values[1];
						Double bb100 = values[3];
						BorderedLabels.BorderedLabel label = holeCardControls[index];
						// Any amount above zero gets light green, and zero or below gets light
						// red.
						label.BackColor = amount > 0 ? Color.FromArgb(170, 215, 189) : Color.FromArgb(247, 143, 143);
						(label.Tag as DatabaseAccess.LookupHelper).Amount = amount;
						(label.Tag as DatabaseAccess.LookupHelper).Index = count;
						(label.Tag as DatabaseAccess.LookupHelper).Ratio = bb100;
						// The count==0 guard returns 0 instead of dividing, which keeps the BB/100
						// caption finite.
						label.Text += Environment.NewLine + (UCHeader.ShowBB100 ? (count == 0 ? 0 : Math.Round(100 * bb100 / count, 1)).ToString() : Math.Round(amount, 2).ToString("C"));
						totalWon += amount;
						positionWon += values[2];
					}
				}
				// The subtitle is shown only for the Action grouping on a registered licence.
				SubtitleCaption.Visible = ActionRadio.Checked && Licensing2.LicenseState.Registered;

				// Same scaling as the other builder: a bb100Sum of 0.6 over 12 hands gives 5, and
				// no hands gives 0.
				Double bb100Average = handCount == 0 ? 0 : bb100Sum * 100 / handCount;
				// This path has no verified split, so unverified and verified are passed as 0 and
				// the extra hand list is empty.
				List<String> summaryLines = ComputeFilteredHands(handCount, totalWon, bb100Average, positionWon, 0, 0, hands, new List<HandHistoryAnalysis.PlayerHandStats>());
				var rows = new List<object[]>();
				foreach (var line in summaryLines) {
					rows.Add(new object[] { totalWon, line });
				}

				// Stake radios map to codes 1 to 8 in this order of precedence, and 0 means none
				// is checked.
				Int32 periodType = ActionRadio.Checked ? 1 : (RangeRadio.Checked ? 2 : (ByStakeRadio.Checked ? 3 : (ByPositionRadio.Checked ? 4 : (ByHandRadio.Checked ? 5 : (ByDayRadio.Checked ? 6 : (ByMonthRadio.Checked ? 7 : (ByYearRadio.Checked ? 8 : 0)))))));
				if (periodType != 0 && !fromSelection) {
					StakeAdvice.PriceRecord.SaveRecord(new StakeAdvice.PriceRecord(periodType, totalWon, bb100Average) {
						Rank = handCount
					}, rows, stake, playerName, false, siteId, allFiltered, filterEnabled, fromDate, toDate);
					UCHeader.Instance.UpdateStepState(false, 6, false);
				}
			} catch (Exception ex) {
				Cursor = Cursors.Default;
				Diagnostics2.ErrorReporter.Report(ex, "");
			}
			Cursor = Cursors.Default;
			Runtime2.BusyIndicator.Stop();
		}
		/// <summary>
		/// Runs the first load once, when the control becomes visible with no unsaved changes. It
		/// skips the designer.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void OnPanelShown(Object sender, System.EventArgs args) {
			if (Utilities.DesignModeGuard.IsDesignMode(this)) {
				return;
			}
			if (Visible && initialLoadPending && !IsDirty) {
				// Lets pending window messages run before the slow first build starts.
				Application.DoEvents();
				ActionRadio.Checked = true;
				ApplyCurrentFilter();
				initialLoadPending = false;
			}
		}
		/// <summary>
		/// A header click has row index -1 and is ignored. Otherwise the row's Tag is opened as a
		/// hand replay.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void OnResultsCellClick(Object sender, DataGridViewCellMouseEventArgs args) {
			if (args.RowIndex == -1) {
				return;
			}
			CollectionUtilities.ArrayMatching.ShowHandReplay(comboGrid.Rows[args.RowIndex].Tag as HM2PlayerHand);
		}
		/// <summary>
		/// Unchecks the four period radios. Their codes are 9 to 12 in RebuildStatistics.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void ClearPeriodRadios() {
			FilterRadio.Checked = false;
			ViewRadio.Checked = false;
			MonthlyRadio.Checked = false;
			DepthRadio.Checked = false;
		}
		/// <summary>
		/// Unchecks the eight stake radios. Their codes are 1 to 8 in BuildStatistics.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void ClearStakeRadios() {
			ActionRadio.Checked = false;
			ByMonthRadio.Checked = false;
			ByPositionRadio.Checked = false;
			ByYearRadio.Checked = false;
			ByDayRadio.Checked = false;
			ByStakeRadio.Checked = false;
			RangeRadio.Checked = false;
			ByHandRadio.Checked = false;
		}
		/// <summary>
		/// Selector index 2 opens a stake picker. Any other index sets currentStake to null.
		/// lastLoadedIndex is updated only after a successful reload.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void OnStakeSelectionChanged(Object sender, EventArgs args) {
			if (Selector.SelectedIndex == 2) {
				StakePickerForm picker = new StakePickerForm(Stake.GetAllStakes(CurrentPromotion.AllDates, CurrentPromotion.FromDate, CurrentPromotion.ToDate, CurrentPromotion.PlayerName, CurrentPromotion.HandCount, CurrentPromotion.CashGamesOnly));
				if (picker.IsDisposed || picker.ShowDialog() != DialogResult.OK) {
					// The handler is detached while the old index is restored, so resetting the
					// selector does not reopen the picker. lastLoadedIndex holds the index recorded
					// after the last reload.
					Selector.SelectedIndexChanged -= OnStakeSelectionChanged;
					Selector.SelectedIndex = lastLoadedIndex;
					Selector.SelectedIndexChanged += OnStakeSelectionChanged;
					return;
				}
				currentStake = picker.SelectedStake;
			} else {
				currentStake = null;
			}
			ReloadView();
			lastLoadedIndex = Selector.SelectedIndex;
		}
		/// <summary>
		/// Reloads only when the promotion dialog returns OK.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		internal void ShowFilterDialog() {
			if (CurrentPromotion.ShowDialog() == DialogResult.OK) {
				ReloadView();
			}
		}
		/// <summary>
		/// Runs a full filtered build while analysisLoaded is false. Otherwise it calls
		/// RefreshAnalysis.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void ReloadView() {
			if (!analysisLoaded) {
				ApplyCurrentFilter();
				return;
			}
			RefreshAnalysis();
		}
		/// <summary>
		/// Runs only when the sender's Checked state becomes false. It then clears the stake group,
		/// re-checks the sender and rebuilds.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void OnStakeRadioChecked(Object sender, EventArgs args) {
			if ((sender as RadioButton).Checked) {
				return;
			}
			// Without registration, only Action and Range can be chosen. Any other button shows
			// the register dialog and changes nothing.
			if (!Licensing2.LicenseState.Registered && !sender.Equals(ActionRadio) && !sender.Equals(RangeRadio)) {
				RegisterDialog dialog = new RegisterDialog();
				dialog.ShowDialog();
				return;
			}
			ClearStakeRadios();
			(sender as RadioButton).Checked = true;
			ApplyCurrentFilter();
		}
		/// <summary>
		/// Same pattern as OnStakeRadioChecked for the period group, but every period radio needs
		/// registration. It calls RefreshAnalysis instead of rebuilding.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void OnPeriodRadioChecked(Object sender, EventArgs args) {
			if ((sender as RadioButton).Checked) {
				return;
			}
			if (!Licensing2.LicenseState.Registered) {
				RegisterDialog dialog = new RegisterDialog();
				dialog.ShowDialog();
				return;
			}
			ClearPeriodRadios();
			(sender as RadioButton).Checked = true;
			RefreshAnalysis();
		}
		/// <summary>
		/// On OK, the title caption's Tag is set to 1 before the promotion is applied.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void OnFilterButtonClick(Object sender, EventArgs args) {
			if (CurrentPromotion.ShowDialog() == DialogResult.OK) {
				TitleCaption.Tag = 1;
				ApplyPromotion();
			}
		}
		/// <summary>
		/// Resets the promotion filter, then applies it.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		internal void ResetFilterAndReload() {
			CurrentPromotion.Reset();
			ApplyPromotion();
		}
	}
}
