/*
 * Shows a graded statistics report on a user control. Its rows and header figures come either from
 * a saved snapshot or from a fresh filtered query. DisplayResults clamps each row's value, grades
 * it against the config section of the same name, and sums the nonzero scores into a point total.
 * It then picks one overall advice text, buckets and sorts the entries, and fills the summary
 * labels and grade picture from GetGradeImage. On a fresh query it also runs LoadPreviousStats,
 * adds a history grid row at the top and saves a snapshot, which a later saved replay reads back.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Threading;
using System.Globalization;
using LeakBuster2;
using LeakBuster2._5;
using System.Linq;
using GradedStats;

namespace App.Lookup
{
    internal partial class GaugeResultPage : UserControl
    {
        /// <summary>
        /// DisplayResults replays saved data when useSaved is true and savedStatsArray is non-null,
        /// and then nothing is queried, added to history or saved. Otherwise it queries with the
        /// given filters. Every exception raised inside the outer try is reported and swallowed, so
        /// callers never see a throw. IsUpdating is set true only on the query path and is cleared
        /// on every way out.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DisplayResults(bool isBackground, bool useHistory, bool useStakeFilter, bool isSixMax, bool isVariant, DateTime fromDate, DateTime toDate, string filter, int handLimit, LeakBuster2._5.Stake stake, List<object[]> savedStatsArray, CharacterStats.StatSnapshot savedSnapshot, bool useSaved)
        {
            Logger.Log(LocalText.StringTable.Get(734370));
            // This is set for the current thread and left that way after returning, so every later
            // float and date ToString on this thread formats with invariant culture, including the
            // labels and the history row below.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            List<object[]> statRows = new List<object[]>();
            try
            {
                int total = 0;
                float weight = 0f;
                float level = 0f;
                // This is only a default. It is replaced by the snapshot's status or by the
                // query's out value, and it selects both the metric dictionary and two of the
                // advice rules.
                ResultKind kind = ResultKind.SQL;
                // If useSaved is true but savedStatsArray is null, control falls through to a
                // fresh query.
                if (useSaved && savedStatsArray != null)
                {
                    statRows.AddRange(savedStatsArray);
                    total = savedSnapshot.Total;
                    weight = (float)savedSnapshot.Weight;
                    level = (float)savedSnapshot.Level;
                    kind = savedSnapshot.Status;
                }
                else
                {
                    Logger.Log(LocalText.StringTable.Get(734426));
                    IsUpdating = true;
                    PokerHandFilters.HandStatistics2 stats = null;
                    try
                    {
                        // This string is built only for the log line below. A null filter or null
                        // stake gets fixed text instead of its ToString.
                        string parameters = "";
                        parameters += isSixMax.ToString() + LocalText.StringTable.Get(734454);
                        parameters += isVariant.ToString() + LocalText.StringTable.Get(734460);
                        parameters += useHistory.ToString() + LocalText.StringTable.Get(734466);
                        parameters += fromDate.ToString() + LocalText.StringTable.Get(734472);
                        parameters += toDate.ToString() + LocalText.StringTable.Get(734478);
                        if (filter != null)
                        {
                            parameters += filter.ToString() + LocalText.StringTable.Get(734484);
                        }
                        else
                        {
                            parameters += LocalText.StringTable.Get(734490);
                        }
                        parameters += handLimit.ToString() + LocalText.StringTable.Get(734504);
                        if (stake != null)
                        {
                            parameters += stake.ToString() + LocalText.StringTable.Get(734510);
                        }
                        else
                        {
                            parameters += LocalText.StringTable.Get(734516);
                        }
                        Logger.Log(LocalText.StringTable.Get(734530) + parameters);
                        stats = PokerHandFilters.HandStatistics2.GetFilteredHandsWithStatus(isSixMax, isVariant, useHistory, fromDate, toDate, filter, handLimit, stake, out kind);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(LocalText.StringTable.Get(734578));
                        IsUpdating = false;
                        // This rethrows to the outer catch, which reports the error and then runs
                        // the final log and reset.
                        throw ex;
                    }
                    // With no matching hands, an empty snapshot is saved for these filters and the
                    // header step is updated, as on the normal path. The early return skips the
                    // final log and reset at the end, which is why IsUpdating is cleared here. The
                    // notifier appears only for foreground calls.
                    if (stats == null)
                    {
                        IsUpdating = false;
                        CharacterStats.StatSnapshot emptySnapshot = new CharacterStats.StatSnapshot();
                        emptySnapshot.Timestamp = DateTime.Now.ToShortDateString() + LocalText.StringTable.Get(734634) + DateTime.Now.ToShortTimeString();
                        CharacterStats.StatSnapshot.SaveNonAllInData(emptySnapshot, true, stake, filter, useHistory, handLimit, isSixMax, isVariant, fromDate, toDate);
                        UCHeader.Instance.UpdateStepState(false, 2, false);
                        Logger.Log(LocalText.StringTable.Get(734640));
                        Focus();
                        if (!isBackground)
                        {
                            NoDataNotifier.Show();
                        }
                        return;
                    }
                    // The header figures come from the query: the hand count as total, Rate1 as
                    // weight and Metric02 as level.
                    total = stats.Count;
                    // This runs before the rows are built, and it does nothing unless useHistory
                    // is true.
                    LoadPreviousStats(stats, useHistory, isSixMax, isVariant, filter, stake);
                    // Each row must hold a name at index 0 and a boxed float at index 1. The
                    // unboxing casts below throw for any other type.
                    statRows = stats.BuildFrequencyRows(false);
                    weight = stats.Rate1;
                    level = stats.Metric02;
                }
                DrawGauge(total);
                GaugePanel.BorderStyle = BorderStyle.None;
                SummaryPanel.Visible = (ResultsPanel.Visible = true);
                ModeToggle.Visible = true;
                IsLocked = isSixMax;
                // With the stake filter off, fixed text from the string table is shown instead of
                // the filter.
                CurrentFilter = (useStakeFilter ? filter : LocalText.StringTable.Get(734674));
                GradeCaptionLabel.Visible = (LeakCaptionLabel.Visible = (PointsCaptionLabel.Visible = true));
                ModeToggle.Show();
                ResultsPanel.Show();
                DetailsPanel.Show();
                GaugePanel.Controls.Clear();
                // The keys must cover every row name. A missing name throws KeyNotFoundException
                // at the lookup below, and the whole display is abandoned to the outer catch.
                Dictionary<string, LeakBuster.BL.ConfigSection> metrics = global::Localization.Localizer.GetPrimaryMetrics(kind);
                int majorCount = 0;
                int minorCount = 0;
                int pointsCount = 0;
                double points = 0.0;
                List<RankedPlayer> players = new List<RankedPlayer>();
                for (int rowIndex = 0; rowIndex < statRows.Count; rowIndex++)
                {
                    string name = statRows[rowIndex][0].ToString();
                    LeakBuster.BL.ConfigSection metric = metrics[name];
                    // Negative values are clamped before grading, so -3.5 is graded as 0.
                    metric.CurrentValue = (((float)statRows[rowIndex][1] < 0f) ? 0f : ((float)statRows[rowIndex][1]));
                    StatPreviewForms.ReportPanel.UpdateEntryState(metric, isSixMax);
                    // This override runs after the grading so that it wins. In variant mode
                    // this statistic scores nothing, counts as no leak and is sorted with the
                    // hidden entries.
                    if (isVariant && name.Equals(LocalText.StringTable.Get(734710)))
                    {
                        metric.Score = 0.0;
                        metric.IsLeak = (metric.IsPotentialLeak = false);
                        metric.ShouldHide = true;
                    }
                    RankedPlayer player = new RankedPlayer(metric);
                    // Unregistered users see only the statistics in FreeStatNames. All others are
                    // locked and are later sorted into the hidden group.
                    player.IsLocked = (!FreeStatNames.Contains(name) && !Licensing2.LicenseState.Registered);
                    players.Add(player);
                    // Only nonzero scores count toward the average, so a row scoring 0 adds no
                    // points and does not lower the average. Locked entries still add their score
                    // and their leak counts.
                    if (metric.Score != 0.0)
                    {
                        points += metric.Score;
                        pointsCount++;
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
                // The overall advice is chosen from the advice flags of four other sections. The
                // rules below are independent ifs, so when several match, the last one wins. The
                // whole step is skipped while the overall section is hidden.
                LeakBuster.BL.ConfigSection overall = GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Overall);
                if (!overall.ShouldHide)
                {
                    if (GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.First).ShowingAdviceHigh && !GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Second).ShowingAdviceHigh && GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Fourth).ShowingAdviceLow && !GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Third).ShowingAdviceLow)
                    {
                        overall.CurrentAdviceNB = LocalText.StringTable.Get(734738);
                    }
                    if (!GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.First).ShowingAdviceLow && GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Second).ShowingAdviceHigh && GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Fourth).ShowingAdviceLow && !GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Third).ShowingAdviceLow)
                    {
                        overall.CurrentAdviceNB = LocalText.StringTable.Get(734750);
                    }
                    if (GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.First).ShowingAdviceHigh && !GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Second).ShowingAdviceHigh && !GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Fourth).ShowingAdviceLow && GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Third).ShowingAdviceLow)
                    {
                        overall.CurrentAdviceNB = LocalText.StringTable.Get(734762);
                    }
                    // This rule and the next have identical flag conditions and differ only by
                    // kind. Standard and Extended results therefore get different texts, and any
                    // other kind gets neither.
                    if (GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.First).ShowingAdviceLow && GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Second).ShowingAdviceLow && GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Fourth).ShowingAdviceHigh && !GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Third).ShowingAdviceLow && kind == ResultKind.Standard)
                    {
                        overall.CurrentAdviceNB = LocalText.StringTable.Get(734774);
                    }
                    if (GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.First).ShowingAdviceLow && GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Second).ShowingAdviceLow && GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Fourth).ShowingAdviceHigh && !GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Third).ShowingAdviceLow && kind == ResultKind.Extended)
                    {
                        overall.CurrentAdviceNB = LocalText.StringTable.Get(734786);
                    }
                    if (!GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.First).ShowingAdviceHigh && GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Second).ShowingAdviceHigh && !GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Fourth).ShowingAdviceLow && GetConfigSection(metrics, PokerHandFilters.HandStatistics2.SectionKey.Third).ShowingAdviceLow)
                    {
                        overall.CurrentAdviceNB = LocalText.StringTable.Get(734798);
                    }
                }
                PrimaryEntries = new List<RankedPlayer>();
                SecondaryEntries = new List<RankedPlayer>();
                List<RankedPlayer> others = new List<RankedPlayer>();
                List<RankedPlayer> hidden = new List<RankedPlayer>();
                // The order of the checks sets the precedence: locked or hidden beats leak, and
                // leak beats potential leak. A locked leak therefore lands in hidden, though it
                // was already counted in majorCount above.
                foreach (RankedPlayer entry in players)
                {
                    if (entry.IsLocked || entry.Metrics.ShouldHide)
                    {
                        hidden.Add(entry);
                    }
                    else if (entry.Metrics.IsLeak)
                    {
                        PrimaryEntries.Add(entry);
                    }
                    else if (entry.Metrics.IsPotentialLeak)
                    {
                        SecondaryEntries.Add(entry);
                    }
                    else
                    {
                        others.Add(entry);
                    }
                }
                // Each visible group is first sorted by ascending Score with a selection sort. A
                // second pass then reorders ties so that the highest LISScore comes first. The
                // hidden group keeps the original row order.
                foreach (List<RankedPlayer> group in new List<RankedPlayer>[]
                    {
                        PrimaryEntries,
                        SecondaryEntries,
                        others
                    })
                {
                    for (int first = 0; first < group.Count - 1; first++)
                    {
                        int lowest = first;
                        for (int next = first + 1; next < group.Count; next++)
                        {
                            if (group[next].Metrics.Score < group[lowest].Metrics.Score)
                            {
                                lowest = next;
                            }
                        }
                        if (first != lowest)
                        {
                            RankedPlayer swap = group[lowest];
                            group[lowest] = group[first];
                            group[first] = swap;
                        }
                    }
                    // The first pass leaves equal scores next to each other. This pass pulls the
                    // largest LISScore of each tie run forward, one position at a time, without
                    // disturbing the Score order. For example, scores 3, 1, 3 with LISScore 5 and
                    // 9 on the two 3s become 1, 3(5), 3(9) after the first pass and 1, 3(9), 3(5)
                    // after this one.
                    for (int first = 0; first < group.Count - 1; first++)
                    {
                        int best = first;
                        for (int next = first + 1; next < group.Count; next++)
                        {
                            if (group[next].Metrics.Score == group[best].Metrics.Score && group[next].Metrics.LISScore > group[best].Metrics.LISScore)
                            {
                                best = next;
                            }
                        }
                        if (first != best)
                        {
                            RankedPlayer swap = group[best];
                            group[best] = group[first];
                            group[first] = swap;
                        }
                    }
                }
                // The final display order is leaks, potential leaks, the rest, then hidden. This
                // same list feeds the cache, the saved snapshot and the initial selection.
                AllEntries = new List<RankedPlayer>();
                AllEntries.AddRange(PrimaryEntries);
                AllEntries.AddRange(SecondaryEntries);
                AllEntries.AddRange(others);
                AllEntries.AddRange(hidden);
                ShowEntries(AllEntries);
                IsLocked = isSixMax;
                HasResults = true;
                // The snapshot stores these two counts in Rank and Streak, set below. A replay
                // therefore shows the counts from save time rather than a recount from the rows.
                if (useSaved)
                {
                    majorCount = savedSnapshot.Rank;
                    minorCount = savedSnapshot.Streak;
                }
                FirstValueLabel.Text = majorCount.ToString();
                SecondValueLabel.Text = minorCount.ToString();
                // Math.Round uses banker's rounding by default, so 172.5 points shows as 172.
                ThirdValueLabel.Text = ((int)Math.Round(points)).ToString();
                // This is a float division. For example, 10 points over 3 scores shows 3.33. With
                // pointsCount at 0 it computes 0/0, and the label shows NaN.
                string average = Math.Round((float)points / pointsCount, 2).ToString();
                FourthValueLabel.Text = average;
                // The grade is taken from the unrounded point total.
                GradePicture.Image = GetGradeImage(points, isVariant);
                HeaderLabelB.Text = level.ToString();
                // IsNegative follows the sign of the unrounded level.
                IsNegative = (level < 0f);
                CollectionUtilities.ArrayMatching.FitText(weight.ToString(), 21f, HeaderLabelC);
                CollectionUtilities.ArrayMatching.FitText(total.ToString(), 21f, HeaderLabelA);
                ResultsCache.Update(AllEntries);
                // Only background calls refresh the cache immediately.
                if (isBackground)
                {
                    ResultsCache.Refresh();
                }
                // Only fresh queries record history and a snapshot, so replaying a saved result
                // adds no duplicate row.
                if (!useSaved)
                {
                    string tableLabel = isSixMax ? LocalText.StringTable.Get(734832) : LocalText.StringTable.Get(734810);
                    // When useStakeFilter is true, stake must be non-null here. Otherwise the
                    // exception lands in the outer catch after the page has already been filled.
                    string stakeLabel = useStakeFilter ? stake.GameTypeDescription : LocalText.StringTable.Get(734850);
                    // The column order must match the history grid: stake, table type, total,
                    // weight, level, today's date, current time, major count, minor count, points,
                    // average, then one column per statistic in row order.
                    List<object> row = new List<object>();
                    row.Add(stakeLabel);
                    row.Add(tableLabel);
                    row.Add(total);
                    row.Add(weight.ToString().Replace(LocalText.StringTable.Get(734886), LocalText.StringTable.Get(734892)));
                    row.Add(level.ToString().Replace(LocalText.StringTable.Get(734898), LocalText.StringTable.Get(734904)));
                    // rk and rl refer to the same list as row, so these two adds append to row.
                    List<object> rk = row;
                    rk.Add(DateTime.Today.ToString(CultureInfo.InvariantCulture));
                    List<object> rl = row;
                    rl.Add(DateTime.Now.ToString(CultureInfo.InvariantCulture));
                    row.Add(majorCount);
                    row.Add(minorCount);
                    row.Add(points);
                    row.Add(average);
                    for (int statIndex = 0; statIndex < statRows.Count; statIndex++)
                    {
                        // This mirrors the locking rule above. A locked statistic is stored as
                        // placeholder text instead of its value.
                        if (!Licensing2.LicenseState.Registered && !FreeStatNames.Contains(statRows[statIndex][0].ToString()))
                        {
                            row.Add(LocalText.StringTable.Get(734910));
                        }
                        else
                        {
                            row.Add(Math.Round((float)statRows[statIndex][1], 2).ToString().Replace(LocalText.StringTable.Get(734898), LocalText.StringTable.Get(734916)));
                        }
                    }
                    // The row is inserted at index 0 so that the newest result is the top row.
                    HistoryView.Grid.Rows.Insert(0, row.ToArray());
                    HistoryView.RefreshLayout();
                    // Rank and Streak hold the leak and potential-leak counts that the saved
                    // replay above reads back. Score and Level are rounded to two places.
                    CharacterStats.StatSnapshot snapshot = new CharacterStats.StatSnapshot
                    {
                        Status = kind,
                        Score = Math.Round(points, 2)
                    };
                    snapshot.Timestamp = DateTime.Now.ToShortDateString() + LocalText.StringTable.Get(734922) + DateTime.Now.ToShortTimeString();
                    snapshot.Rank = majorCount;
                    snapshot.Level = Math.Round((double)level, 2);
                    snapshot.Streak = minorCount;
                    snapshot.Weight = weight;
                    snapshot.Total = total;
                    // The statistics are taken from AllEntries, so the saved order is the sorted
                    // display order, not the query's row order.
                    snapshot.Stats = StatPreviewForms.ReportPanel.BuildStatRows(new List<List<RankedPlayer>> { AllEntries });
                    CharacterStats.StatSnapshot.SaveNonAllInData(snapshot, true, stake, filter, useHistory, handLimit, isSixMax, isVariant, fromDate, toDate);
                    UCHeader.Instance.UpdateStepState(false, 2, false);
                }
                if (AllEntries.Count > 0)
                {
                    // The first sorted entry starts selected, which is a leak whenever any visible
                    // leak exists.
                    SelectEntry(AllEntries[0], null);
                }
            }
            catch (Exception ex)
            {
                // This catches everything raised in the try, including missing keys, cast errors
                // and the rethrown query failure. The page may be left partly filled.
                Diagnostics2.ErrorReporter.Report(ex, LocalText.StringTable.Get(734928));
            }
            Logger.Log(LocalText.StringTable.Get(734952));
            IsUpdating = false;
        }
        /// <summary>
        /// GetConfigSection turns a section key into its situation name and indexes the dictionary
        /// with it, so an absent name throws KeyNotFoundException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal LeakBuster.BL.ConfigSection GetConfigSection(Dictionary<string, LeakBuster.BL.ConfigSection> configSections, PokerHandFilters.HandStatistics2.SectionKey key)
        {
            return configSections[PokerHandFilters.HandStatistics2.GetSituationName(key)];
        }
        /// <summary>
        /// GetGradeImage uses bands of 10 points above a base of 160, or 152 when isVariant is
        /// true. Points at or below the base give F. The next bands give D-, D, D+, C-, C, C+, B-,
        /// B, B+, A- and A, and base+110 or more gives A+. Each lower edge belongs to the higher
        /// band, so with base 160, 160 is F, 170 and 175 are both D, and 270 is A+.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Image GetGradeImage(double points, bool isVariant)
        {
            int baseScore = isVariant ? 152 : 160;
            if (points <= baseScore)
            {
                return LeakBuster2._5.Properties.Resources.grade_circled_f_pt_res;
            }
            if (points < baseScore + 10)
            {
                return LeakBuster2._5.Properties.Resources.grade_circled_d_minus_pt_res;
            }
            if (points < baseScore + 20)
            {
                return LeakBuster2._5.Properties.Resources.grade_circled_d_pt_res;
            }
            if (points < baseScore + 30)
            {
                return LeakBuster2._5.Properties.Resources.grade_circled_d_plus_pt_res;
            }
            if (points < baseScore + 40)
            {
                return LeakBuster2._5.Properties.Resources.grade_circled_c_minus_pt_res;
            }
            if (points < baseScore + 50)
            {
                return LeakBuster2._5.Properties.Resources.grade_circled_c_pt_res;
            }
            if (points < baseScore + 60)
            {
                return LeakBuster2._5.Properties.Resources.grade_circled_c_plus_pt_res;
            }
            if (points < baseScore + 70)
            {
                return LeakBuster2._5.Properties.Resources.grade_circled_b_minus_pt_res;
            }
            if (points < baseScore + 80)
            {
                return LeakBuster2._5.Properties.Resources.grade_circled_b_pt_res;
            }
            if (points < baseScore + 90)
            {
                return LeakBuster2._5.Properties.Resources.grade_circled_b_plus_pt_res;
            }
            if (points < baseScore + 100)
            {
                return LeakBuster2._5.Properties.Resources.grade_circled_a_minus_pt_res;
            }
            if (points < baseScore + 110)
            {
                return LeakBuster2._5.Properties.Resources.grade_circled_a_pt_res;
            }
            return LeakBuster2._5.Properties.Resources.grade_circled_a_plus_pt_res;
        }
        /// <summary>
        /// LoadPreviousStats works only with history. It reruns the query from a stored start date
        /// up to now and saves, per statistic, that query's value beside the current one. It
        /// returns early when fewer than minHands new hands were added since the stored total.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadPreviousStats(PokerHandFilters.HandStatistics2 stats, bool useHistory, bool isSixMax, bool isVariant, string filter, LeakBuster2._5.Stake stake)
        {
            if (!useHistory)
            {
                return;
            }
            // This is the default threshold. ReadVersionInfo may replace it, and versionInfo too,
            // through ref.
            int minHands = 10000;
            string versionInfo = null;
            CharacterStats.StatSnapshot.ReadVersionInfo(ref minHands, ref versionInfo, isSixMax, stake);
            DateTime fromDate = DateTime.MinValue;
            // If versionInfo is null, lacks the marker, or its number does not parse, fromDate
            // stays MinValue and the comparison query spans all dates up to now.
            if (versionInfo != null && versionInfo.Contains(LocalText.StringTable.Get(735002)))
            {
                int savedTotal = 0;
                string info = versionInfo;
                // The integer is read from one character past the first occurrence of the marker
                // to the end of the string.
                if (int.TryParse(info.Substring(info.IndexOf(LocalText.StringTable.Get(735008)) + 1), out savedTotal))
                {
                    // For example, with 25000 hands now, a saved total of 20000 and a threshold of
                    // 10000, the 5000 new hands fall below the threshold, so nothing is saved.
                    if (stats.Count - savedTotal < minHands)
                    {
                        return;
                    }
                    // DateTime.Parse uses the thread culture, so the culture is set to invariant
                    // again just before it.
                    Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                    try
                    {
                        // The date is the text before the other marker. If that marker is missing,
                        // IndexOf returns -1 and Substring throws. Either that or a parse failure
                        // falls back to now, so the comparison range starts at the current time.
                        fromDate = DateTime.Parse(versionInfo.Substring(0, versionInfo.IndexOf(LocalText.StringTable.Get(735014))));
                    }
                    catch (Exception)
                    {
                        fromDate = DateTime.Now;
                    }
                }
            }
            DateTime start = fromDate;
            DateTime end = DateTime.Now;
            // When a stake is given, six-max comes from the stake instead of isSixMax.
            PokerHandFilters.HandStatistics2 previous = PokerHandFilters.HandStatistics2.GetFilteredHands((stake == null) ? isSixMax : stake.Is6Max, isVariant, useHistory, start, end, LocalText.StringTable.Get(735020), -1, stake);
            if (previous == null)
            {
                return;
            }
            List<object[]> previousRows = previous.BuildFrequencyRows(false);
            List<object[]> currentRows = stats.BuildFrequencyRows(false);
            List<ReportModels.AdviceEntry> entries = new List<ReportModels.AdviceEntry>();
            // Rows are paired by index, so both queries must yield the same statistics in the same
            // order, and currentRows must have at least as many rows as previousRows. Id comes
            // from the current row, MaxValue takes the value from the date-range query and Gap
            // takes the current value.
            for (int index = 0; index < previousRows.Count; index++)
            {
                ReportModels.AdviceEntry entry = new ReportModels.AdviceEntry();
                entry.Id = currentRows[index][0].ToString();
                entry.MaxValue = (float)previousRows[index][1];
                entry.Gap = (float)currentRows[index][1];
                entries.Add(entry);
            }
            // The entries are saved together with the current hand count and the stake.
            CharacterStats.StatSnapshot.SaveStatEntries(entries, isSixMax, stats.Count, stake);
        }
    }
}
