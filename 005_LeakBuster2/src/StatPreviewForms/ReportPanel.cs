/*
 * Gathers filter, stake and table-size choices from dialogs, then builds a ranked leak report that
 * splits metrics into six style groups, using either fresh hand statistics or a saved snapshot.
 * StartStatsLoad runs the dialogs, starts a background worker that keeps a centred wait form open
 * while the shared isBusy flag is true, and then calls DisplayStats on the UI thread. DisplayStats
 * clears isBusy on every exit, and that is what closes the wait form. RefreshStakeStats rebuilds
 * six per-style rows from a stored snapshot and replays them through DisplayStats with
 * fromSnapshot set. For fresh data, DisplayStats ranks each group, fills the summary labels and
 * grade image, adds a history row and saves a new snapshot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using CharacterStats;
using Localization;
using ReportModels;
using FilterDialogs;
using LeakBuster.BL;
using PokerHandFilters;
using GradedStats;
using CollectionUtilities;
using Runtime2;
using Diagnostics2;
using Licensing2;
using LeakBuster2._5;
using WaitForms;

namespace StatPreviewForms
{
	internal partial class ReportPanel : System.Windows.Forms.UserControl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void StartStatsLoad()
		{
			// pickStake is only assigned in the OK branch, but the else branch returns, so it is
			// always set before it is read.
			bool pickStake;
			// The filter values are read before the dialog and read again after OK, so any changes
			// the user made in the dialog are what get used.
			bool filterByDate = Filters.AllDates;
			DateTime fromDate = Filters.FromDate;
			DateTime toDate = Filters.ToDate;
			string playerName = Filters.PlayerName;
			int limitId = Filters.HandCount;
			if (FilterDialog.ShowDialog() == DialogResult.OK)
			{
				pickStake = FilterDialog.SelectedStake != null;
				fromDate = Filters.FromDate;
				toDate = Filters.ToDate;
				filterByDate = Filters.AllDates;
				playerName = Filters.PlayerName;
				limitId = Filters.HandCount;
			}
			else
			{
				return;
			}
			// compareMode is read only after the filter dialog closes, so it reflects the user's
			// final choice.
			bool compareMode = Filters.CashGamesOnly;
			bool sixMax = true;
			LeakBuster2._5.Stake stake = null;
			// When no stake is chosen, only the options dialog supplies the six-max flag and stake
			// stays null; DisplayStats later labels that case "All Game Types".
			if (!pickStake)
			{
				if (OptionsDialog.ShowDialog() == DialogResult.OK)
				{
					sixMax = OptionsDialog.IsSixMax;
				}
				else
				{
					return;
				}
			}
			else
			{
				// The wait cursor covers the query that lists the stakes matching the current
				// filters.
				this.Cursor = Cursors.WaitCursor;
				StakePickerForm picker = new StakePickerForm(LeakBuster2._5.Stake.GetAllStakes(filterByDate, fromDate, toDate, playerName, limitId, compareMode));
				this.Cursor = Cursors.Default;
				// If the picker is already disposed or the user does not confirm, the load is
				// abandoned and nothing is displayed.
				if (picker.IsDisposed || picker.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				sixMax = picker.SelectedStake.Is6Max;
				stake = picker.SelectedStake;
			}
			// Pumps pending messages so the closed dialogs can repaint before the long work
			// starts.
			Application.DoEvents();
			BackgroundWorker worker = new BackgroundWorker();
			worker.DoWork += RunWaitDialog;
			// isBusy must be true before the worker starts; otherwise the wait loop could see
			// false and close the form at once.
			isBusy = true;
			// Argument slot 0 is the marquee flag (false here) and slot 1 is the screen rectangle,
			// computed here from the panel's Location and Size.
			worker.RunWorkerAsync(new object[] { false, new Rectangle(PointToScreen(Location), Size) });
			BusyIndicator.Start();
			// Runs synchronously on the UI thread with quiet false, so an empty result shows the
			// no-data notice; no saved rows or snapshot are passed.
			DisplayStats(false, filterByDate, pickStake, sixMax, compareMode, fromDate, toDate, playerName, limitId, stake, null, null, false);
			BusyIndicator.Stop();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PlaceholderStep()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RunWaitDialog(object sender, DoWorkEventArgs e)
		{
			WaitForm waitForm = new WaitForm(false);
			// The panel's screen area is read on the UI thread and handed in with the mode.
			object[] arguments = (object[])e.Argument;
			Rectangle area = (Rectangle)arguments[1];
			Point origin = area.Location;
			// Centres the form in the area; for example, an area at X 100 and 600 wide with a
			// 200-wide form gives 100 + 300 - 100 = 300.
			waitForm.Location = new Point(origin.X + area.Width / 2 - waitForm.Width / 2, origin.Y + area.Height / 2 - waitForm.Height / 2);
			waitForm.SetMarquee((bool)arguments[0]);
			waitForm.Show();
			// The centred position is applied again after Show so that it holds once the form is
			// visible.
			waitForm.Location = new Point(origin.X + area.Width / 2 - waitForm.Width / 2, origin.Y + area.Height / 2 - waitForm.Height / 2);
			// Keeps the form responsive until DisplayStats clears isBusy; only then does the form
			// close.
			while (isBusy)
			{
				Application.DoEvents();
			}
			waitForm.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RefreshStakeStats(LeakBuster2._5.Stake stake, bool sixMax, DisplayOptions options)
		{
			try
			{
				bool compareMode = options.CashGamesOnly;
				// Tries the snapshot with the first flag false and, if none is found, retries with
				// it true.
				StatSnapshot snapshot = StatSnapshot.LoadSnapshot(false, false, sixMax, stake, true);
				if (snapshot == null)
				{
					snapshot = StatSnapshot.LoadSnapshot(true, false, sixMax, stake, true);
				}
				// With no snapshot from either attempt, every result label and the grade image are
				// blanked and nothing further is drawn.
				if (snapshot == null)
				{
					ClearDisplay();
					resultsPanel.Controls.Clear();
					infoLabelOne.Text = "";
					infoLabelTwo.Text = "";
					infoLabelThree.Text = "";
					averageLabel.Text = "";
					gradePicture.Image = null;
					percentLabel.Text = "";
					profitLabel.Text = "";
					handCountLabel.Text = "";
					return;
				}
				string playerName = options.PlayerName;
				// Each style name ends in a space, so the ids matched are metricKey + "_" + style;
				// a key "K" matches "K_Patient " including the trailing space.
				string[] styles = new string[] { "Patient ", "Tight Aggro ", "Loose Passive ", "Aggressive ", "Loose Aggro ", "Maniac " };
				string[] metricKeys = Localizer.ListMetricKeys(true, false);
				// One list per style, in the same order as the styles array and as the suffixes in
				// DisplayStats, so index 2 is the third style in both.
				List<List<object[]>> savedStats = new List<List<object[]>>();
				savedStats.Add(new List<object[]>());
				savedStats.Add(new List<object[]>());
				savedStats.Add(new List<object[]>());
				savedStats.Add(new List<object[]>());
				savedStats.Add(new List<object[]>());
				savedStats.Add(new List<object[]>());
				foreach (string metricKey in metricKeys)
				{
					for (int style = 0; style < styles.Length; style++)
					{
						foreach (AdviceEntry entry in snapshot.Stats)
						{
							// The first matching entry wins; a metric with no entry simply adds no
							// row for that style.
							if (entry.Id.Equals(metricKey + "_" + styles[style]))
							{
								savedStats[style].Add(new object[] { metricKey, (float)entry.Weight });
								break;
							}
						}
					}
				}
				// The dates, limit and stake passed here are not used to load data, because with
				// fromSnapshot true DisplayStats skips both loading and saving.
				DisplayStats(false, false, stake != null, sixMax, compareMode, DateTime.Now, DateTime.Now, playerName, -1, null, savedStats, snapshot, true);
			}
			catch (Exception ex)
			{
				ErrorReporter.Report(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void DisplayStats(bool quiet, bool filterByDate, bool pickStake, bool sixMax, bool compareMode, DateTime fromDate, DateTime toDate, string playerName, int limitId, LeakBuster2._5.Stake stake, List<List<object[]>> savedStatsArray, StatSnapshot snapshot, bool fromSnapshot)
		{
			Logger.Log("ReportPanel_InitCharts: Start");
			// Sets the thread culture to invariant, so the numbers written into labels below use
			// invariant formatting.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			isBusy = true;
			try
			{
				ResultKind status;
				List<HandStatistics2> handStats = new List<HandStatistics2>();
				Dictionary<string, ConfigSection> metrics;
				int majorCount, minorCount, costCount;
				double totalCost;
				List<List<RankedPlayer>> groups;
				string[] suffixes;
				List<List<RankedPlayer>> ordered;
				float profitableHands, vpipHands;
				int totalHands;
				string average;
				DateTime now;
				if (!fromSnapshot)
				{
					try
					{
						handStats = HandStatistics2.GetHandsByPosition(sixMax, compareMode, filterByDate, fromDate, toDate, playerName, limitId, stake, out status);
					}
					catch (Exception ex)
					{
						// isBusy is cleared before rethrowing so the wait form closes; the outer
						// catch reports the error.
						isBusy = false;
						throw ex;
					}
					// An empty result still saves a snapshot, carrying only a date-newline-time
					// timestamp, and advances header step 3; the notice is shown only when quiet
					// is false.
					if (handStats.Count == 0)
					{
						isBusy = false;
						StatSnapshot emptySnapshot = new StatSnapshot();
						now = DateTime.Now;
						string date = now.ToShortDateString();
						string separator = "\n";
						now = DateTime.Now;
						emptySnapshot.Timestamp = date + separator + now.ToShortTimeString();
						StatSnapshot.SaveNonAllInData(emptySnapshot, false, stake, playerName, filterByDate, limitId, sixMax, compareMode, fromDate, toDate);
						LeakBuster2._5.UCHeader.Instance.UpdateStepState(false, 3, false);
						Logger.Log("ReportPanel_InitCharts: returning stats array == nothing, unsuccessful init");
						this.Focus();
						if (!quiet)
						{
							NoDataNotifier.Show();
						}
						return;
					}
				}
				else
				{
					status = snapshot.Status;
				}
				periodComboBox.Items.Clear();
				periodComboBox.Items.Add("Whole pokerroom");
				periodComboBox.Items.Add("Pokerroom settings");
				// In compare mode "Same game types" is left out, so the list has five entries
				// instead of six.
				if (!compareMode)
				{
					periodComboBox.Items.Add("Same game types");
				}
				periodComboBox.Items.Add("Same table type");
				periodComboBox.Items.Add("Hero VPIP");
				periodComboBox.Items.Add("Hero PFR");
				resultsPanel.BorderStyle = BorderStyle.None;
				headerBar.Visible = overviewPanel.Visible = nextArrow.Visible = true;
				isReadOnly = sixMax;
				currentTitle = pickStake ? playerName : "Hero VPIP";
				secondaryLabel.Visible = primaryCaption.Visible = secondaryCaption.Visible = true;
				headerBar.Show();
				nextArrow.Show();
				DetailsPanel.Show();
				resultsPanel.Controls.Clear();
				metrics = Localizer.GetExtendedMetrics(status);
				majorCount = 0;
				minorCount = 0;
				costCount = 0;
				totalCost = 0d;
				groups = new List<List<RankedPlayer>>();
				for (int index = 0; index < 6; index++)
				{
					groups.Add(new List<RankedPlayer>());
				}
				suffixes = new string[] { "_Patient", "_TAG", "_LAP", "_Aggro", "_LAG", "_Maniac" };
				ordered = new List<List<RankedPlayer>>();
				profitableHands = 0f;
				vpipHands = 0f;
				totalHands = 0;
				for (int group = 0; group < 6; group++)
				{
					// Fresh data fills only as many groups as there are hand-statistics entries;
					// snapshot mode always fills all six, so savedStatsArray must hold six lists.
					if (fromSnapshot || handStats.Count >= group + 1)
					{
						HandStatistics2 stats = fromSnapshot ? null : handStats[group];
						int hands = fromSnapshot ? snapshot.Total : stats.Count;
						List<object[]> rows = fromSnapshot ? savedStatsArray[group] : stats.BuildFrequencyRows(true);
						for (int row = 0; row < rows.Count; row++)
						{
							string key = rows[row][0].ToString();
							// Builds the metric key from the row key and the group suffix, such as
							// "K_TAG" in group 1; a missing key throws and is handled by the outer
							// catch.
							ConfigSection metric = metrics[key + suffixes[group]];
							// Negative values are clamped to zero before the entry state is
							// evaluated.
							metric.CurrentValue = (float)rows[row][1] < 0f ? 0f : (float)rows[row][1];
							UpdateEntryState(metric, sixMax);
							// A group with no hands cannot flag leaks, so its flags and score are
							// reset after evaluation.
							if (hands == 0)
							{
								metric.IsLeak = false;
								metric.IsPotentialLeak = false;
								metric.Score = 0d;
							}
							// Hidden metrics are still listed if either optimal bound is non-zero.
							if (!metric.ShouldHide || metric.OptHigh != 0d || metric.OptLow != 0d)
							{
								RankedPlayer player = new RankedPlayer(metric);
								// When unregistered, every metric past the first two groups is
								// locked, and so is any metric in those groups whose key is not in
								// the free list.
								player.IsLocked = !LicenseState.Registered && (group > 1 || !App.Lookup.GaugeResultPage.FreeStatNames.Contains(key));
								groups[group].Add(player);
								// Totals and leak counts include locked metrics, because they are
								// counted before the bucket split.
								if (metric.Score != 0d)
								{
									totalCost += metric.Score;
									costCount++;
								}
								if (metric.IsLeak)
								{
									majorCount++;
								}
								else if (metric.IsPotentialLeak)
								{
									minorCount++;
								}
							}
						}
						List<RankedPlayer> major = new List<RankedPlayer>();
						List<RankedPlayer> minor = new List<RankedPlayer>();
						List<RankedPlayer> other = new List<RankedPlayer>();
						List<RankedPlayer> locked = new List<RankedPlayer>();
						// The locked check comes first, so a locked leak goes into the locked
						// bucket rather than the leak buckets.
						foreach (RankedPlayer player in groups[group])
						{
							if (player.IsLocked)
							{
								locked.Add(player);
							}
							else if (player.Metrics.IsLeak)
							{
								major.Add(player);
							}
							else if (player.Metrics.IsPotentialLeak)
							{
								minor.Add(player);
							}
							else
							{
								other.Add(player);
							}
						}
						// First pass: selection sort by ascending Score, so [3,1,2] becomes
						// [1,2,3]. Second pass: among items tied on Score, the one with the higher
						// LISScore moves forward. The locked bucket is left unsorted.
						foreach (List<RankedPlayer> bucket in new List<RankedPlayer>[] { major, minor, other })
						{
							for (int first = 0; first < bucket.Count - 1; first++)
							{
								int lowest = first;
								for (int next = first + 1; next < bucket.Count; next++)
								{
									if (bucket[next].Metrics.Score < bucket[lowest].Metrics.Score)
									{
										lowest = next;
									}
								}
								if (first != lowest)
								{
									RankedPlayer swap = bucket[lowest];
									bucket[lowest] = bucket[first];
									bucket[first] = swap;
								}
							}
							for (int first = 0; first < bucket.Count - 1; first++)
							{
								int best = first;
								for (int next = first + 1; next < bucket.Count; next++)
								{
									if (bucket[next].Metrics.Score == bucket[best].Metrics.Score && bucket[next].Metrics.LISScore > bucket[best].Metrics.LISScore)
									{
										best = next;
									}
								}
								if (first != best)
								{
									RankedPlayer swap = bucket[best];
									bucket[best] = bucket[first];
									bucket[first] = swap;
								}
							}
						}
						List<RankedPlayer> combined = new List<RankedPlayer>();
						combined.AddRange(major);
						combined.AddRange(minor);
						combined.AddRange(other);
						combined.AddRange(locked);
						// A group with no hands adds an empty list, which keeps the positions in
						// ordered aligned with the groups.
						ordered.Add(hands > 0 ? combined : new List<RankedPlayer>());
						if (!fromSnapshot)
						{
							profitableHands += stats.Rate1;
							totalHands += stats.Count;
							// Metric02 is treated as a percentage of Count; for example, 25 on 400
							// hands adds 100 VPIP hands.
							vpipHands += stats.Metric02 * stats.Count / 100f;
						}
					}
				}
				// For example, 100 VPIP hands out of 400 total gives a percent of 25; snapshot
				// mode uses the stored Level instead.
				float percent = fromSnapshot ? (float)snapshot.Level : 100f * vpipHands / totalHands;
				if (fromSnapshot)
				{
					totalHands = snapshot.Total;
					profitableHands = snapshot.Weight;
				}
				// The ranked groups are kept on the combo's Tag, and the first group is shown
				// straight away.
				periodComboBox.Tag = ordered;
				ShowEntries(ordered[0]);
				StatsPublisher.Publish(ordered);
				isReadOnly = sixMax;
				if (fromSnapshot)
				{
					// In snapshot mode the leak counts come from the stored Rank and Streak, not
					// from the recount above.
					majorCount = snapshot.Rank;
					minorCount = snapshot.Streak;
				}
				ShowHandCount(totalHands);
				infoLabelOne.Text = majorCount.ToString();
				infoLabelTwo.Text = minorCount.ToString();
				int roundedCost = (int)Math.Round(totalCost);
				infoLabelThree.Text = roundedCost.ToString();
				// Average cost per non-zero score, rounded to two places; for example, a total of
				// 45 over 4 scores gives 11.25.
				average = Math.Round((double)((float)totalCost / costCount), 2).ToString();
				averageLabel.Text = average;
				gradePicture.Image = GetGradeImage(totalCost, compareMode);
				ArrayMatching.FitText(Math.Round((double)percent, 2).ToString(), 27f, percentLabel);
				ArrayMatching.FitText(profitableHands.ToString(), 21f, profitLabel);
				ArrayMatching.FitText(totalHands.ToString(), 21f, handCountLabel);
				if (!fromSnapshot)
				{
					CultureInfo previousCulture = Thread.CurrentThread.CurrentCulture;
					// History values are written in the history store's culture, and the previous
					// culture is restored after the snapshot is saved.
					Thread.CurrentThread.CurrentCulture = RunHistory.HistoryStore.GetCulture();
					string chartName = sixMax ? "VPIP" : "Starting Hand Chart";
					// Holds two labels, one count per group, one profitable-hands text per group,
					// then date, time, the two leak counts, cost and average; six groups fill 20
					// of the 28 slots.
					object[] historyRow = new object[28];
					historyRow[0] = stake == null ? "All Game Types" : stake.GameTypeDescription;
					historyRow[1] = chartName;
					int column = 2;
					foreach (HandStatistics2 item in handStats)
					{
						historyRow[column++] = item.Count.ToString();
					}
					foreach (HandStatistics2 item in handStats)
					{
						historyRow[column++] = "Profitable Hands:" + item.Rate1.ToString();
					}
					historyRow[column++] = DateTime.Today;
					historyRow[column++] = DateTime.Now;
					historyRow[column++] = majorCount;
					historyRow[column++] = minorCount;
					historyRow[column++] = totalCost;
					historyRow[column++] = average;
					// New runs are inserted at the top of the history grid.
					HistoryView.Grid.Rows.Insert(0, historyRow);
					HistoryView.RefreshLayout();
					// Rank, Streak, Level, Total and Weight hold the same fields that snapshot
					// mode reads back above.
					StatSnapshot savedSnapshot = new StatSnapshot { Status = status, Score = Math.Round(totalCost, 2) };
					now = DateTime.Now;
					string savedDate = now.ToShortDateString();
					string lineBreak = "\n";
					now = DateTime.Now;
					savedSnapshot.Timestamp = savedDate + lineBreak + now.ToShortTimeString();
					savedSnapshot.Rank = majorCount;
					savedSnapshot.Level = (float)Math.Round((double)percent, 2);
					savedSnapshot.Streak = minorCount;
					savedSnapshot.Stats = BuildStatRows(ordered);
					savedSnapshot.Total = totalHands;
					savedSnapshot.Weight = profitableHands;
					StatSnapshot.SaveNonAllInData(savedSnapshot, false, stake, playerName, filterByDate, limitId, sixMax, compareMode, fromDate, toDate);
					LeakBuster2._5.UCHeader.Instance.UpdateStepState(false, 3, false);
					Thread.CurrentThread.CurrentCulture = previousCulture;
				}
				// Selects the first ranked entry of the first group, or clears the detail view
				// when that group is empty.
				if (ordered[0].Count > 0)
				{
					SelectEntry(ordered[0][0], null);
				}
				else
				{
					ClearDisplay();
				}
				// The handler is detached while index 0 is set, so this programmatic selection
				// does not fire OnPeriodChanged.
				periodComboBox.SelectedIndexChanged -= new EventHandler(OnPeriodChanged);
				periodComboBox.SelectedIndex = 0;
				periodComboBox.SelectedIndexChanged += new EventHandler(OnPeriodChanged);
			}
			catch (Exception ex)
			{
				ErrorReporter.Report(ex, "ReportPanel_InitCharts");
			}
			Logger.Log("ReportPanel_InitCharts: End");
			// Reached after both success and a caught error, so the wait form always closes.
			isBusy = false;
		}

		/// <summary>
		/// Blanks the summary text, hides the item list, empties the overview panel and its Tag,
		/// and re-lays out the panels.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClearDisplay()
		{
			summaryLabel.Text = "";
			itemsList.Hide();
			overviewPanel.Text = "";
			overviewPanel.Tag = null;
			LayoutPanels();
		}

		/// <summary>
		/// A higher score earns a better grade. The top mark is 900, or 750 in compare mode; A+ is
		/// at or above the top, A is within 80 of it, and each further grade drops by 20 down to D-
		/// at top minus 280. Below that the grade is F. For example, 790 with a top of 900 falls
		/// below 800 but reaches 780, which gives B+.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Image GetGradeImage(double score, bool compareMode)
		{
			Image gradeImage;
			double top = compareMode ? 750 : 900;
			if (score >= top) { gradeImage = LeakBuster2._5.Properties.Resources.grade_circled_a_plus_pt_res; }
			else if (score >= top - 80) { gradeImage = LeakBuster2._5.Properties.Resources.grade_circled_a_pt_res; }
			else if (score >= top - 100) { gradeImage = LeakBuster2._5.Properties.Resources.grade_circled_a_minus_pt_res; }
			else if (score >= top - 120) { gradeImage = LeakBuster2._5.Properties.Resources.grade_circled_b_plus_pt_res; }
			else if (score >= top - 140) { gradeImage = LeakBuster2._5.Properties.Resources.grade_circled_b_pt_res; }
			else if (score >= top - 160) { gradeImage = LeakBuster2._5.Properties.Resources.grade_circled_b_minus_pt_res; }
			else if (score >= top - 180) { gradeImage = LeakBuster2._5.Properties.Resources.grade_circled_c_plus_pt_res; }
			else if (score >= top - 200) { gradeImage = LeakBuster2._5.Properties.Resources.grade_circled_c_pt_res; }
			else if (score >= top - 220) { gradeImage = LeakBuster2._5.Properties.Resources.grade_circled_c_minus_pt_res; }
			else if (score >= top - 240) { gradeImage = LeakBuster2._5.Properties.Resources.grade_circled_d_plus_pt_res; }
			else if (score >= top - 260) { gradeImage = LeakBuster2._5.Properties.Resources.grade_circled_d_pt_res; }
			else if (score >= top - 280) { gradeImage = LeakBuster2._5.Properties.Resources.grade_circled_d_minus_pt_res; }
			else { gradeImage = LeakBuster2._5.Properties.Resources.grade_circled_f_pt_res; }

			return gradeImage;
		}
	}
}
