/*
 * Adds the results views and the hand-history export to the main window. InitializeViews creates a
 * seat-kind selection panel and a bottom bar chart, both hidden at first, and adds the View and
 * export menu items. A choice in the panel stores a kind and a count, and ShowChart reads them to
 * draw one bar per hand that has an equity. The export parses a hand-history text, writes its RTF
 * report and an HTML player table beside it, fills in equities for the hands shown down, and opens
 * a window listing the seats and actions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Charting;
using HandHistoryExport;
using MeasurementModels;
using Models;
using Scoring;
using Selection;
using Simulator;
using SeatKind = CardImaging.CardHelper.SeatKind;

namespace JaldaVio
{
    /// <summary>
    /// The main window's views of the results (the view menu and the chart) and the hand-history export.
    /// </summary>
    public partial class FrmMain
    {
        private PlayerSelectPanel selectPanel;
        private BarChartControl chart;
        /// <summary>
        /// Null until the first choice in the panel, and ShowChart does nothing while it is null.
        /// </summary>
        private SeatKind? shownKind;
        /// <summary>
        /// Only the RollEq_Cnt view uses this, as the number of hands to chart.
        /// </summary>
        private int shownCount;

        private void InitializeViews()
        {
            this.selectPanel = new PlayerSelectPanel();
            this.selectPanel.Visible = false;
            this.selectPanel.SelectionMade += new EventHandler(this.SelectPanel_SelectionMade);
            this.chart = new BarChartControl();
            this.chart.Dock = DockStyle.Bottom;
            this.chart.Height = 220;
            this.chart.Visible = false;
            this.Controls.Add(this.selectPanel);
            this.Controls.Add(this.chart);
            // Brought to the front so the panel and chart added above don't cover it.
            this.playersPanel.BringToFront();
            this.menuStrip.Items.Add(new ToolStripMenuItem("View", null, new EventHandler(this.ViewItem_Click)));
            this.menuStrip.Items.Add(new ToolStripMenuItem("Export hand history...", JaldaVio.Properties.Resources.export_small_TALREDEX, new EventHandler(this.ExportItem_Click)));
        }

        private void ViewItem_Click(object sender, EventArgs e)
        {
            // Places the panel at the left edge, just below the menu strip, and brings it above
            // the other controls.
            this.selectPanel.Location = new Point(0, this.menuStrip.Bottom);
            this.selectPanel.Show();
            this.selectPanel.BringToFront();
        }

        private void SelectPanel_SelectionMade(object sender, EventArgs e)
        {
            // The panel sends its choice as the sender: an object array holding the seat kind,
            // then the count.
            object[] choice = (object[])sender;
            this.shownKind = (SeatKind)choice[0];
            this.shownCount = (int)choice[1];
            this.selectPanel.HighlightSeat(this.shownKind.Value, this.shownCount);
            ShowChart();
        }

        /// <summary>
        /// Draws, per player with a result, the figure of the chosen view. Only the equities are
        /// computed; the other views have no figure and show an empty chart.
        /// </summary>
        private void ShowChart()
        {
            if (this.shownKind == null)
            {
                return;
            }
            // Hands whose Ratio is still -1 have no computed equity, so they get no bar.
            List<ScoreCalculator> hands = GetActiveHands().FindAll(hand => hand.Ratio >= 0);
            List<NamedIndex> bars = new List<NamedIndex>();
            if (this.shownKind == SeatKind.RollEq || this.shownKind == SeatKind.RollEq_Cnt)
            {
                this.statusLabel.Text = "";
                if (this.shownKind == SeatKind.RollEq_Cnt)
                {
                    // Sorts by equity, highest first, so GetRange keeps the top shownCount hands.
                    // Math.Min keeps the range inside the list: a count of 3 with only 2 hands
                    // keeps both.
                    hands.Sort((a, b) => b.Ratio.CompareTo(a.Ratio));
                    hands = hands.GetRange(0, Math.Min(this.shownCount, hands.Count));
                }
                foreach (ScoreCalculator hand in hands)
                {
                    // The bar shows the equity percent rounded to a whole number, so 47.6 becomes
                    // 48.
                    bars.Add(new NamedIndex(hand.Title, (int)Math.Round(hand.Ratio)));
                }
            }
            else
            {
                this.statusLabel.Text = "No figure is computed for this view.";
            }
            // Views with no figure still show the chart, with an empty list of bars.
            this.chart.Visible = true;
            this.chart.UpdateChart(bars);
        }

        private void ExportItem_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog open = new OpenFileDialog { Title = "Hand history", Filter = "Hand history (*.txt)|*.txt|All files|*.*" })
            using (SaveFileDialog save = new SaveFileDialog { Title = "Export to RTF and HTML", Filter = "RTF (*.rtf)|*.rtf" })
            {
                // The save dialog opens only after a file was picked, and cancelling either dialog
                // skips the export.
                if (open.ShowDialog(this) == DialogResult.OK && save.ShowDialog(this) == DialogResult.OK)
                {
                    ExportHandHistory(File.ReadAllText(open.FileName), save.FileName);
                }
            }
        }

        /// <summary>
        /// Writes the hand's report to rtfPath and its players' equities to an HTML file beside it, and
        /// shows the hand's action lines.
        /// </summary>
        internal void ExportHandHistory(string handText, string rtfPath)
        {
            try
            {
                // A running calculation thread stops the export: this exception goes to the catch
                // below, which shows it as an error.
                if (this.calculation != null && this.calculation.IsAlive)
                {
                    throw new InvalidOperationException("Stop the calculation before an export.");
                }
                HandHistory hand = HandHistory.Parse(handText);
                // A text the report can't be made of throws its FormatException here.
                HandReportExporter.FormatHand(handText);
                if (!HandReportExporter.SaveHandToRtf(handText, null, rtfPath))
                {
                    throw new IOException("The report could not be written to " + rtfPath);
                }
                // The equities of the hands shown down, on the hand's board.
                List<ScoreCalculator> shown = hand.Players.FindAll(player => player.Notation != null);
                // Equity needs at least two known hands. With fewer, the players' metrics keep the
                // values they already had.
                if (shown.Count >= 2)
                {
                    // Each known hand in the calculator's form, for example "AhKh(100*", since a
                    // part without a weight gets "(100*".
                    List<string> ranges = shown.ConvertAll(player => player.BuildEntryString(true, true));
                    // results[i] belongs to ranges[i]: index 0 is equity, 1 is win and 2 is tie,
                    // all in percent.
                    List<double[]> results = EquityCalculatorMain.CalculateEquity(ProgramCode, ranges, string.Concat(hand.BoardCards));
                    for (int i = 0; i < shown.Count; i++)
                    {
                        shown[i].metrics.EquityPercent = Math.Round(results[i][0], 2);
                        shown[i].metrics.WinPercent = Math.Round(results[i][1], 2);
                        shown[i].metrics.TiePercent = Math.Round(results[i][2], 2);
                        // The loss share is what wins and ties leave: a win of 40 and a tie of 5
                        // give 55.
                        shown[i].metrics.LosePercent = Math.Round(100d - results[i][1] - results[i][2], 2);
                    }
                }
                string html;
                // The HTML template comes from the resources of the HandHistoryExport assembly;
                // {HAND} is replaced by the hand's name before the player rows are filled in.
                using (StreamReader reader = new StreamReader(typeof(HandReportExporter).Assembly.GetManifestResourceStream("HandHistoryExport.PlayerTable.html")))
                {
                    html = reader.ReadToEnd();
                }
                // The HTML file has the RTF path with a new extension, so report.rtf gives
                // report.html.
                File.WriteAllText(Path.ChangeExtension(rtfPath, ".html"), HandReportExporter.FillPlayerTable(hand, html.Replace("{HAND}", hand.Name)));
                ShowActions(hand);
                this.statusLabel.Text = "Exported to " + rtfPath;
            }
            catch (Exception ex)
            {
                // Every exception ends here, including the two thrown above. An RTF already
                // written stays on disk.
                ErrorReporting.ExceptionDialog.ShowError(ex);
            }
        }

        /// <summary>
        /// A window with one line per seat (its stack) and per action of the hand.
        /// </summary>
        private void ShowActions(HandHistory hand)
        {
            // Opened without blocking, owned by the main window and centred over it.
            Form window = new Form { Text = hand.Name, ClientSize = new Size(320, 400), StartPosition = FormStartPosition.CenterParent };
            FlowLayoutPanel lines = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            foreach (ScoreCalculator player in hand.Players)
            {
                // Each seat is wrapped as a Measurement of the player and its stack, so seats use
                // the same panel type as actions.
                lines.Controls.Add(new Views.PlayerPanel(new Measurement(player, player.Amount)));
            }
            foreach (Measurement action in hand.Actions)
            {
                lines.Controls.Add(new Views.PlayerPanel(action));
            }
            window.Controls.Add(lines);
            window.Show(this);
        }
    }
}
