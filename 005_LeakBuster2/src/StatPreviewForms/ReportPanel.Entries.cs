/*
 * Reads per-statistic data, scores it and shows advice for one statistic on a report panel.
 * ReadMeasurementsFromGrid turns matching rows of the history grid into HandStatistics2 records,
 * keeping one per date and sorting them by date. UpdateEntryState picks the primary or secondary
 * threshold set and rates the current value, then blends that rating with ComputeScore's band
 * score and sets the leak flags and advice text on a ConfigSection. BuildStatRows flattens grouped
 * players into AdviceEntry rows from the fields UpdateEntryState wrote. ShowEntry draws one
 * section's filters and advice panels, using SetPanelText, FitFontToWidth and LayoutPanels, and it
 * shares lastShownMetrics and showExtended with OnOptionsClick so it can be redrawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar;
using ReportOptions;
using DevComponents.DotNetBar.Controls;
using PokerHandFilters;
using LeakBuster.BL;
using GradedStats;
using System.Runtime.CompilerServices;
using ReportModels;
using LeakBuster2;
using LeakBuster2._5;

namespace StatPreviewForms
{
    internal partial class ReportPanel : UserControl
    {
        #region ReadMeasurementsFromGrid
        /// <summary>
        /// Builds one HandStatistics2 per grid row whose player name matches and whose type cell
        /// matches the requested set. The results are reduced to one entry per HandDate and
        /// returned in ascending date order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<HandStatistics2> ReadMeasurementsFromGrid(string name, bool primary)
        {
            List<HandStatistics2> results = new List<HandStatistics2>();
            foreach (DataGridViewRow row in Instance.HistoryView.Grid.Rows)
            {
                HandStatistics2 stats = new HandStatistics2();
                // Columns 4 and 9 are parsed on every row, before the name and type filter runs.
                // These two cells must therefore hold numbers on all rows, not just on matching
                // ones.
                stats.Metric01 = float.Parse(row.Cells[4].Value.ToString());
                stats.Rate4 = float.Parse(row.Cells[9].Value.ToString());
                if (row.Cells[0].Value != null && row.Cells[1].Value != null)
                {
                    // Only the cell value is trimmed, while both sides are lowercased. A name
                    // passed in with surrounding spaces never matches.
                    if (row.Cells[0].Value.ToString().ToLower().Trim().Equals(name.ToLower()))
                    {
                        // When primary is true, the type cell must equal the first table string.
                        // Otherwise it must equal the second.
                        if ((row.Cells[1].Value.ToString().ToLower().Equals(LocalText.StringTable.jJvQsjMKLXY(669048)) & primary) || (row.Cells[1].Value.ToString().ToLower().Equals(LocalText.StringTable.jJvQsjMKLXY(669066)) && !primary))
                        {
                            try
                            {
                                stats.HandDate = DateTime.Parse(row.Cells[5].Value.ToString());
                            }
                            catch (Exception)
                            {
                                // A date cell that cannot be parsed is stamped with the current
                                // time, so the row is still kept.
                                stats.HandDate = DateTime.Now;
                            }
                            // Columns from 11 onward hold the stat values, and each one's offset
                            // from 11 picks the field it fills.
                            int firstStatColumn = 11;
                            for (int column = firstStatColumn; column < Instance.HistoryView.Grid.Columns.Count; column++)
                            {
                                if (row.Cells[column].Value != null)
                                {
                                    int statIndex = column - firstStatColumn;
                                    float value = float.NaN;
                                    // If parsing fails, TryParse overwrites the NaN initializer
                                    // with 0, so an unparsable cell stores 0. An empty (null) cell
                                    // is skipped and leaves the field at its default.
                                    float.TryParse(row.Cells[column].Value.ToString(), out value);
                                    if (statIndex == 0)
                                    {
                                        stats.Metric02 = value;
                                    }
                                    else if (statIndex == 1)
                                    {
                                        stats.Metric03 = value;
                                    }
                                    else if (statIndex == 2)
                                    {
                                        stats.Metric04 = value;
                                    }
                                    else if (statIndex == 3)
                                    {
                                        stats.Metric05 = value;
                                    }
                                    else if (statIndex == 4)
                                    {
                                        // The offset-to-field mapping does not follow the field
                                        // numbers. For example, offset 4 (column 15) fills
                                        // Metric34 rather than Metric06.
                                        stats.Metric34 = value;
                                    }
                                    else if (statIndex == 5)
                                    {
                                        stats.Metric08 = value;
                                    }
                                    else if (statIndex == 6)
                                    {
                                        stats.Metric09 = value;
                                    }
                                    else if (statIndex == 7)
                                    {
                                        stats.Metric10 = value;
                                    }
                                    else if (statIndex == 8)
                                    {
                                        stats.Metric12 = value;
                                    }
                                    else if (statIndex == 9)
                                    {
                                        // Offsets 8 and 9 are crossed: column 19 fills Metric12
                                        // and column 20 fills Metric11.
                                        stats.Metric11 = value;
                                    }
                                    else if (statIndex == 10)
                                    {
                                        stats.Metric13 = value;
                                    }
                                    else if (statIndex == 11)
                                    {
                                        stats.Metric14 = value;
                                    }
                                    else if (statIndex == 12)
                                    {
                                        stats.Metric15 = value;
                                    }
                                    else if (statIndex == 13)
                                    {
                                        stats.Metric16 = value;
                                    }
                                    else if (statIndex == 14)
                                    {
                                        stats.Metric17 = value;
                                    }
                                    else if (statIndex == 15)
                                    {
                                        stats.Metric18 = value;
                                    }
                                    else if (statIndex == 16)
                                    {
                                        stats.Metric19 = value;
                                    }
                                    else if (statIndex == 17)
                                    {
                                        stats.Metric20 = value;
                                    }
                                    else if (statIndex == 18)
                                    {
                                        stats.Metric24 = value;
                                    }
                                    else if (statIndex == 19)
                                    {
                                        stats.Metric25 = value;
                                    }
                                    else if (statIndex == 20)
                                    {
                                        stats.Metric26 = value;
                                    }
                                    else if (statIndex == 21)
                                    {
                                        stats.Metric27 = value;
                                    }
                                    else if (statIndex == 22)
                                    {
                                        stats.Metric28 = value;
                                    }
                                    else if (statIndex == 23)
                                    {
                                        stats.Metric29 = value;
                                    }
                                    else if (statIndex == 24)
                                    {
                                        stats.Metric30 = value;
                                    }
                                    else if (statIndex == 25)
                                    {
                                        stats.Metric31 = value;
                                    }
                                    else if (statIndex == 26)
                                    {
                                        stats.Metric32 = value;
                                    }
                                    else if (statIndex == 27)
                                    {
                                        stats.Metric33 = value;
                                    }
                                    else if (statIndex == 28)
                                    {
                                        stats.Metric35 = value;
                                    }
                                    else if (statIndex == 29)
                                    {
                                        stats.Metric36 = value;
                                    }
                                    else if (statIndex == 30)
                                    {
                                        stats.Metric37 = value;
                                    }
                                    else if (statIndex == 31)
                                    {
                                        stats.Metric38 = value;
                                    }
                                    else if (statIndex == 32)
                                    {
                                        // Offset 32 (column 43) is the last mapped one. Any grid
                                        // columns past 43 are read but dropped.
                                        stats.Metric39 = value;
                                    }
                                }
                            }
                            results.Add(stats);
                        }
                    }
                }
            }
            // Each record whose HandDate was already seen is queued in duplicates, then removed
            // from results below. This leaves a single record per date.
            List<DateTime> seenDates = new List<DateTime>();
            List<HandStatistics2> duplicates = new List<HandStatistics2>();
            foreach (HandStatistics2 item in results)
            {
                if (seenDates.Contains(item.HandDate))
                {
                    duplicates.Add(item);
                    continue;
                }
                else
                {
                    seenDates.Add(item.HandDate);
                }
            }
            while (duplicates.Count > 0)
            {
                results.Remove(duplicates[0]);
                duplicates.RemoveAt(0);
            }
            // A selection sort orders results by HandDate, earliest first. For dates [Mar 3, Mar
            // 1, Mar 2], pass 0 swaps Mar 1 to the front and pass 1 swaps Mar 2 into the middle.
            for (int index = 0; index < results.Count - 1; index++)
            {
                int minIndex = index;
                for (int other = index + 1; other < results.Count; other++)
                {
                    if (results[other].HandDate < results[minIndex].HandDate)
                    {
                        minIndex = other;
                    }
                }
                if (minIndex != index)
                {
                    HandStatistics2 temp = results[index];
                    results[index] = results[minIndex];
                    results[minIndex] = temp;
                }
            }
            return results;
        }
        #endregion
        #region BuildStatRows
        /// <summary>
        /// Flattens the grouped players into AdviceEntry rows, keeping group order and then player
        /// order. Every field is copied from the player's ConfigSection as UpdateEntryState left
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<AdviceEntry> BuildStatRows(
            List<List<RankedPlayer>> orderedStatPreviews
            )
        {
            List<AdviceEntry> rows = new List<AdviceEntry>();
            foreach (List<RankedPlayer> group in orderedStatPreviews)
            {
                foreach (RankedPlayer player in group)
                {
                    ConfigSection metrics = player.Metrics;
                    // In primary mode, a section whose OptHigh1 and OptLow1 are both 0 produces no
                    // row.
                    if (metrics.Is6Max && metrics.OptHigh1 == metrics.OptLow1 && metrics.OptLow1 == 0d) { continue; }
                    AdviceEntry row = new AdviceEntry();
                    row.IsVisible = metrics.IsLeak;
                    row.IsFlagged = metrics.IsPotentialLeak;
                    row.Gap = metrics.Score;
                    row.Id = metrics.StatName;
                    row.Weight = metrics.CurrentValue;
                    // Since && binds tighter than ||, this compares CurrentValue with OptHigh1 in
                    // primary mode and with OptHigh2 otherwise. For example, OptHigh1 = 30 and a
                    // value of 32 gives true.
                    row.IsRequired = (metrics.Is6Max && metrics.CurrentValue > metrics.OptHigh1 || !metrics.Is6Max && metrics.CurrentValue > metrics.OptHigh2);
                    row.TextKey = metrics.CurrentAdviceTitleNB;
                    row.AdviceKey = metrics.CurrentAdviceNB;
                    row.Name = metrics.CurrentAdviceLink;
                    rows.Add(row);
                }
            }
            return rows;
        }
        #endregion
        #region UpdateEntryState
        /// <summary>
        /// Scores one section against its primary (set 1) or secondary (set 2) thresholds and sets
        /// the leak flags. For a leak or potential leak, it also picks the advice title, text and
        /// link for the side of the optimal range the value falls on. The flags are only ever
        /// switched on here, so earlier true values persist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateEntryState(ConfigSection metrics, bool primary)
        {
            metrics.Is6Max = primary;
            // Each pair of fields below picks set 1 when primary is true and set 2 otherwise. The
            // primary flag is also kept in Is6Max, which BuildStatRows reads.
            double first = primary ? metrics.ScrHigh1 : metrics.ScrHigh2;
            double second = primary ? metrics.ScrLow1 : metrics.ScrLow2;
            double upper = primary ? metrics.OptHigh1 : metrics.OptHigh2;
            double lower = primary ? metrics.OptLow1 : metrics.OptLow2;
            // The high multiplier, a fixed table string and the low multiplier are joined into one
            // string that is passed to RateStatistic.
            string nnString = (primary ? metrics.Multi1H : metrics.Multi2H).ToString();
            nnString += LocalText.StringTable.jJvQsjMKLXY(669140) + (primary ? metrics.Multi1L : metrics.Multi2L);

            int rating = LeakBuster2._.Mainf.RateStatistic((float)metrics.CurrentValue, (float)first, (float)second, nnString);
            metrics.LISScore = rating;

            // ComputeScore averages its band result with LISScore, so the rating has to be stored
            // before this call.
            float score = ComputeScore(metrics);
            metrics.Score = score;

            // The cutoffs depend on the rating. Below 8, a score under 8.5 is a potential leak and
            // under 7 a leak. At 8 or above, the cutoffs drop to 7 and 5. A -1 error score from
            // ComputeScore falls under all of them and marks a leak.
            if (metrics.LISScore < 8 && metrics.Score < 8.5)
            {
                metrics.IsPotentialLeak = true;
            }
            if (metrics.LISScore < 8 && metrics.Score < 7)
            {
                metrics.IsLeak = true;
            }
            if (metrics.LISScore >= 8 && metrics.Score < 7)
            {
                metrics.IsPotentialLeak = true;
            }
            if (metrics.LISScore >= 8 && metrics.Score < 5)
            {
                metrics.IsLeak = true;
            }
            // A leak overrides a potential leak. For example, LIS 6 with score 6 first sets both
            // flags, and then only IsLeak stays set.
            if (metrics.IsPotentialLeak && metrics.IsLeak)
            {
                metrics.IsPotentialLeak = false;
            }

            if (metrics.IsLeak || metrics.IsPotentialLeak)
            {
                // The midpoint splits the optimal range into a high and a low side. With lower 10
                // and upper 30 the middle is 20, so a value of 25 shows high advice and 15 shows
                // low advice. A value of exactly 20 sets neither flag and gets empty strings.
                double middle = lower + ((upper - lower) / 2d);

                metrics.ShowingAdviceHigh = metrics.CurrentValue > middle;
                metrics.ShowingAdviceLow = metrics.CurrentValue < middle;

                // Inside the optimal range, the in-range advice for the chosen side is used first.
                if (metrics.CurrentValue >= lower && metrics.CurrentValue <= upper)
                {
                    metrics.CurrentAdviceNB = metrics.ShowingAdviceHigh ? metrics.AdviceHighLeakInRangeNB : metrics.ShowingAdviceLow ? metrics.AdviceLowLeakInRangeNB : "";
                }
                // If no in-range text was set, or it was empty, the general high or low advice is
                // used as a fallback.
                if (metrics.CurrentAdviceNB == null || metrics.CurrentAdviceNB.Equals(""))
                {
                    metrics.CurrentAdviceNB = metrics.ShowingAdviceHigh ? metrics.AdviceHighNB : metrics.ShowingAdviceLow ? metrics.AdviceLowNB : "";
                }

                metrics.CurrentAdviceTitleNB = metrics.ShowingAdviceHigh ? metrics.AdviceHighTitleNB : metrics.ShowingAdviceLow ? metrics.AdviceLowTitleNB : "";
                metrics.CurrentAdviceLink = metrics.ShowingAdviceHigh ? metrics.AdviceHighLink : metrics.ShowingAdviceLow ? metrics.AdviceLowLink : "";

            }
        }
        #endregion
        #region ComputeScore
        /// <summary>
        /// Builds a 1-to-10 score for the current value, then averages it with LISScore and clamps
        /// the result to at least 1. Any exception returns -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static float ComputeScore(ConfigSection metrics)
        {
            try
            {
                // A range list shorter than required (3 ideal, 4 high, 4 low) is replaced by that
                // many {0, 0} ranges, and its values list by the same number of zeros. This keeps
                // the two lists the same length.
                if (metrics.IdealRanges1.Count < 3)
                {
                    metrics.IdealRanges1 = new List<double[]>();
                    metrics.IdealRangesValues1 = new List<double>();
                    for (int i = 0; i < 3; i++)
                    {
                        metrics.IdealRanges1.Add(new double[] { 0, 0 });
                        metrics.IdealRangesValues1.Add(0.0);
                    }
                }
                if (metrics.IdealRanges2.Count < 3)
                {
                    metrics.IdealRanges2 = new List<double[]>();
                    metrics.IdealRangesValues2 = new List<double>();
                    for (int i = 0; i < 3; i++)
                    {
                        metrics.IdealRanges2.Add(new double[] { 0, 0 });
                        metrics.IdealRangesValues2.Add(0.0);
                    }
                }
                if (metrics.Ranges1H.Count < 4)
                {
                    metrics.Ranges1H = new List<double[]>();
                    metrics.Ranges1HValues = new List<double>();
                    for (int i = 0; i < 4; i++)
                    {
                        metrics.Ranges1H.Add(new double[] { 0, 0 });
                        metrics.Ranges1HValues.Add(0.0);
                    }
                }
                if (metrics.Ranges2H.Count < 4)
                {
                    metrics.Ranges2H = new List<double[]>();
                    metrics.Ranges2HValues = new List<double>();
                    for (int i = 0; i < 4; i++)
                    {
                        metrics.Ranges2H.Add(new double[] { 0, 0 });
                        metrics.Ranges2HValues.Add(0.0);
                    }
                }
                if (metrics.Ranges1L.Count < 4)
                {
                    metrics.Ranges1L = new List<double[]>();
                    metrics.Ranges1LValues = new List<double>();
                    for (int i = 0; i < 4; i++)
                    {
                        metrics.Ranges1L.Add(new double[] { 0, 0 });
                        metrics.Ranges1LValues.Add(0.0);
                    }
                }
                if (metrics.Ranges2L.Count < 4)
                {
                    metrics.Ranges2L = new List<double[]>();
                    metrics.Ranges2LValues = new List<double>();
                    for (int i = 0; i < 4; i++)
                    {
                        metrics.Ranges2L.Add(new double[] { 0, 0 });
                        metrics.Ranges2LValues.Add(0.0);
                    }
                }

                // The band width comes from the mean of the first three high values, and the bands
                // start at the mean of the first three low values.
                double firstAverage = (metrics.RangesHValues[0] + metrics.RangesHValues[1] + metrics.RangesHValues[2]) / 3d;
                double secondAverage = (metrics.RangesLValues[0] + metrics.RangesLValues[1] + metrics.RangesLValues[2]) / 3d;

                // The ideal ranges go in reversed order, followed by the high and then the low
                // ranges. rangeValues is built in the same order, so an index in one list points
                // to the matching entry in the other.
                List<double[]> ranges = new List<double[]>();
                ranges.AddRange(metrics.IdealRanges);
                ranges.Reverse();
                ranges.AddRange(metrics.RangesH);
                ranges.AddRange(metrics.RangesL);

                List<double> rangeValues = new List<double>();
                rangeValues.AddRange(metrics.IdealRangesValues);
                rangeValues.Reverse();
                rangeValues.AddRange(metrics.RangesHValues);
                rangeValues.AddRange(metrics.RangesLValues);

                List<double[]> bands = new List<double[]>();
                // The step is 30% of firstAverage and is made positive, so the bands always run
                // downward.
                double step = firstAverage * 0.3;
                if (step < 0) { step = -step; }
                // Nine bands are labelled 9 down to 1. For example, with firstAverage 10 (step 3)
                // and secondAverage 20, band 9 is [17, 20], band 8 is [14, 17], and so on down to
                // band 1 at [-7, -4]. When the step is 0, every band collapses to a single point.
                for (int band = 9; band >= 1; band--)
                {
                    bands.Add(new double[] { Math.Min(secondAverage - step, secondAverage), Math.Max(secondAverage - step, secondAverage), band });
                    secondAverage -= step;
                }

                // The first range containing CurrentValue supplies matchedValue. If no range
                // matches, it stays NaN and every band comparison below is false.
                double matchedValue = double.NaN;
                for (int i2 = 0; i2 < ranges.Count; i2++)
                {
                    if (metrics.CurrentValue >= ranges[i2][0] && metrics.CurrentValue <= ranges[i2][1])
                    {
                        matchedValue = rangeValues[i2];
                        break;
                    }
                }

                float pkt = 0;
                for (int i2 = 0; i2 < bands.Count; i2++)
                {
                    double[] range = bands[i2];
                    // A value above the top of band 9 scores 10. Otherwise the first band
                    // containing the value gives its label. Values below band 1, and NaN, leave
                    // pkt at 0.
                    if (i2 == 0 && matchedValue > range[1])
                    {
                        pkt = 10;
                        break;
                    }
                    else if (matchedValue >= range[0] && matchedValue <= range[1])
                    {
                        pkt = (float)range[2];
                        break;
                    }
                }

                // A 0 is raised to 1 before averaging. For example, band 8 with LISScore 6 gives
                // (8 + 6) / 2 = 7.
                if (pkt < 1) { pkt = 1; }
                pkt = (pkt + (float)metrics.LISScore) / 2f;
                if (pkt < 1) { pkt = 1; }

                return pkt;
            }
            catch (Exception) { }
            return -1;
        }
        #endregion
        #region ShowEntry
        /// <summary>
        /// Displays one section: its filter list, its advice panel or panels, and their layout. The
        /// section is remembered so OnOptionsClick can redraw it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowEntry(ConfigSection metrics)
        {
            lastShownMetrics = metrics;

            OnEntryLoaded(metrics);

            itemsList.Items.Clear();
            // FiltersHigh and FiltersLow hold 1-based indexes into ItemNames. High filters are
            // listed first, and low filters are added only if not already present.
            foreach (int index in metrics.FiltersHigh)
            {
                itemsList.Items.Add(LeakBuster2._5.UCStep7.ItemNames[index - 1]);
            }
            foreach (int index in metrics.FiltersLow)
            {
                if (!metrics.FiltersHigh.Contains(index))
                {
                    itemsList.Items.Add(LeakBuster2._5.UCStep7.ItemNames[index - 1]);
                }
            }

            Point location1 = new Point(326, 102);
            Point location2 = new Point(326, 88);

            int height3 = nextArrow.Height;
            int height1 = secondaryPanel.Height;

            summaryLabel.Text = metrics.CurrentAdvice;

            // Both panels are hidden and the overview panel is moved back to its single-panel
            // position and arrow height before either mode is applied.
            secondaryPanel.Hide();
            overviewPanel.Hide();
            overviewPanel.Location = location1;
            overviewPanel.Height = height3;

            // In the normal mode only the side chosen by UpdateEntryState is shown, and only when
            // its title is not empty. If neither side is flagged, the panel stays hidden.
            if (!showExtended)
            {
                if (metrics.ShowingAdviceHigh)
                {
                    overviewPanel.Visible = !metrics.AdviceHighTitle.Equals("");
                    SetPanelText(overviewPanel, metrics.AdviceHighTitle);
                    overviewPanel.Tag = metrics.AdviceHighLink;
                }
                else if (metrics.ShowingAdviceLow)
                {
                    overviewPanel.Visible = !metrics.AdviceLowTitle.Equals("");
                    SetPanelText(overviewPanel, metrics.AdviceLowTitle);
                    overviewPanel.Tag = metrics.AdviceLowLink;
                }
            }
            else
            {
                // The extended mode shows both panels only when both titles are set and their
                // links differ. The overview panel then moves up and takes the secondary panel's
                // height. Otherwise whichever title exists is shown alone.
                if (!metrics.AdviceHighTitle.Equals("") && !metrics.AdviceLowTitle.Equals("") && !metrics.AdviceHighLink.Equals(metrics.AdviceLowLink))
                {
                    overviewPanel.Show();
                    secondaryPanel.Show();

                    overviewPanel.Location = location2;
                    overviewPanel.Height = height1;

                    SetPanelText(overviewPanel, metrics.AdviceHighTitle);
                    overviewPanel.Tag = metrics.AdviceHighLink;

                    SetPanelText(secondaryPanel, metrics.AdviceLowTitle);
                    secondaryPanel.Tag = metrics.AdviceLowLink;
                }
                else if (!metrics.AdviceHighTitle.Equals(""))
                {
                    overviewPanel.Show();
                    SetPanelText(overviewPanel, metrics.AdviceHighTitle);
                    overviewPanel.Tag = metrics.AdviceHighLink;
                }
                else if (!metrics.AdviceLowTitle.Equals(""))
                {
                    overviewPanel.Show();
                    SetPanelText(overviewPanel, metrics.AdviceLowTitle);
                    overviewPanel.Tag = metrics.AdviceLowLink;
                }
            }

            // A panel left hidden is shown blank with a null Tag, and OnPanelClick ignores panels
            // with a null Tag.
            if (!overviewPanel.Visible)
            {
                SetPanelText(overviewPanel, "");
                overviewPanel.Tag = null;
                overviewPanel.Show();
            }

            DetailsPanel.Visible = itemsList.Items.Count > 0;

            // Layout runs last because it centers the panels using the widths SetPanelText just
            // set.
            LayoutPanels();
        }
        #endregion
        #region SetPanelText
        /// <summary>
        /// Sizes a panel to fit its text, then shrinks the font if the text is still too wide.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetPanelText(PanelEx panel, string text)
        {
            panel.Font = new System.Drawing.Font(panel.Font.FontFamily, 8f);
            panel.Width = 238;

            // The measured width gets 20 pixels of padding. The panel only grows past its 238
            // default, and never beyond 440. Text measuring 300 gives width 320, and text
            // measuring 500 is capped at 440.
            SizeF size = panel.CreateGraphics().MeasureString(text, panel.Font);
            size.Width += 20;
            int maxWidth = 440;

            if (size.Width > panel.Width || size.Width > maxWidth)
            {
                if (size.Width > maxWidth)
                {
                    size.Width = maxWidth;
                }
                panel.Width = (int)size.Width;
            }

            panel.Text = text;
            // The text above was measured in regular 8pt, while FitFontToWidth measures in bold,
            // so it may still step the size down.
            FitFontToWidth(panel);
        }
        #endregion
        #region LayoutPanels
        /// <summary>
        /// Centers both advice panels within mainGroup and places the header bar and next arrow 6
        /// pixels to the left and right of the wider panel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LayoutPanels()
        {
            int center = mainGroup.Width / 2;
            overviewPanel.Location = new Point(center - overviewPanel.Width / 2, overviewPanel.Location.Y);
            secondaryPanel.Location = new Point(center - secondaryPanel.Width / 2, secondaryPanel.Location.Y);

            // The secondary panel decides the placement only when it is visible and wider than the
            // overview panel.
            PanelEx widest = secondaryPanel.Width > overviewPanel.Width && secondaryPanel.Visible ? secondaryPanel : overviewPanel;

            headerBar.Location = new Point(widest.Left - (headerBar.Width + 6), headerBar.Location.Y);
            nextArrow.Location = new Point(widest.Right + 6, nextArrow.Location.Y);
        }
        #endregion
        #region FitFontToWidth
        /// <summary>
        /// Starts at 8pt bold and steps the size down by 0.5 until the measured text fits the panel
        /// width. It then applies that font to the panel and its style and repaints.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FitFontToWidth(PanelEx panel)
        {
            string text = panel.Text;
            float size = 8f;
            Font font = new Font(panel.Font.FontFamily, size, FontStyle.Bold);
            System.Drawing.Graphics graphics = panel.CreateGraphics();
            bool fits = false;
            while (!fits)
            {
                if (graphics.MeasureString(text, font).Width <= panel.Width)
                {
                    fits = true;
                    break;
                }
                size -= 0.5f;
                font = new Font(panel.Font.FontFamily, size, FontStyle.Bold);
            }
            panel.Font = font;
            panel.Text = text;
            panel.Style.Font = font;
            panel.Refresh();
        }
        #endregion
        #region OnRefreshClick
        /// <summary>
        /// Starts loading the stats again when the refresh control is clicked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRefreshClick(object sender, EventArgs e)
        {
            StartStatsLoad();
        }
        #endregion
        #region OnEntryLoaded
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEntryLoaded(ConfigSection metrics)
        {
        }
        #endregion
        #region OnOptionsClick
        /// <summary>
        /// Opens the options dialog modally and stores the extended-view choice. It then redraws
        /// the last shown section and puts the results panel back at its earlier scroll position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOptionsClick(object sender, EventArgs e)
        {
            // The scroll position is saved before the dialog opens and restored after the redraw.
            int scrollPosition = resultsPanel.VerticalScroll.Value;

            ReportOptionsDialog optionsDialog = new ReportOptionsDialog(true, showExtended, isReadOnly);
            optionsDialog.ShowDialog();
            showExtended = optionsDialog.IsExtended;

            // Before any section has been shown, no redraw takes place.
            if (lastShownMetrics != null)
            {
                ShowEntry(lastShownMetrics);
            }
            resultsPanel.Refresh();
            resultsPanel.VerticalScroll.Value = scrollPosition;
            resultsPanel.Refresh();
            resultsPanel.Invalidate();
            resultsPanel.Update();
        }
        #endregion
        #region OnStepSelected
        /// <summary>
        /// Once an item is selected, the text of itemsList's selected entry is passed to RunFilter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStepSelected(object sender, EventArgs e)
        {
            if ((sender as ListBox).SelectedIndex >= 0)
            {
                LeakBuster2._.Mainf.instance.RunFilter(itemsList.Text);
            }
        }
        #endregion
        #region OnPanelClick
        /// <summary>
        /// Opens the link stored in the clicked panel's Tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPanelClick(object sender, EventArgs e)
        {
            // Blank panels have a null Tag and do nothing when clicked.
            if ((sender as PanelEx).Tag == null) { return; }
            string tag = (sender as PanelEx).Tag.ToString();

            // When editing is allowed and the panel text ends with one fixed table string, a
            // different fixed table link is opened instead of the Tag.
            if (!isReadOnly && (sender as PanelEx).Text.ToLower().Trim().EndsWith(LocalText.StringTable.jJvQsjMKLXY(669188)))
            {
                tag = LocalText.StringTable.jJvQsjMKLXY(669212);
            }

            LeakBuster2._.Mainf.OpenLink(tag);
        }
        #endregion
        #region ValidateAndRun
        /// <summary>
        /// Goes to step 3 only when periodComboBox.Tag holds the grouped players and at least one
        /// group is non-empty. Otherwise it shows a stop message and stays on the current step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ValidateAndRun()
        {
            bool hasData = true;
            // A null Tag, or a list whose groups are all empty, counts as having no data.
            if (periodComboBox.Tag != null)
            {
                hasData = false;
                List<List<RankedPlayer>> groups = periodComboBox.Tag as List<List<RankedPlayer>>;
                for (int i = 0; i < groups.Count; i++)
                {
                    if (groups[i].Count > 0)
                    {
                        hasData = true;
                        break;
                    }
                }
            }
            else
            {
                hasData = false;
            }

            if (hasData == false)
            {
                MessageBox.Show(LocalText.StringTable.jJvQsjMKLXY(669356), LocalText.StringTable.jJvQsjMKLXY(669410), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            StepNavigation.NavigationService.GoToStep(3);
        }
        #endregion
        #region OnRunClick
        /// <summary>
        /// The run button uses the same check and navigation as ValidateAndRun.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRunClick(object sender, EventArgs e)
        {
            ValidateAndRun();
        }
        #endregion
    }
}
