/*
 * Turns entries and score values into a gauge picture and a report bitmap, and handles the page's
 * navigation clicks. DrawGauge maps a raw value onto a 0–100 score and draws a ZedGraph gas gauge
 * into one bitmap, which both this page and the step-one page display. BuildReportImage paints an
 * 850-pixel-wide bitmap with a header, a summary box copied from this page's value labels, and a
 * table of the primary entries followed by the secondary ones. That table can start with three
 * scenario rows. Proceed lets the user move to step 2 only when an entry exists; the other
 * handlers forward clicks to link opening, rerun or navigation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using LeakBuster2._5;
using LeakBuster2._5.Properties;
using ZedGraph;
using StepNavigation;
using GradedStats;

namespace App.Lookup
{
	internal partial class GaugeResultPage : UserControl
	{
		private void OnItemClick(object sender, EventArgs e)
		{
			// Panels without a Tag open nothing; otherwise the Tag's text is the link key passed
			// to OpenLink.
			if ((sender as PanelEx).Tag == null)
			{
				return;
			}
			string text = (sender as PanelEx).Tag.ToString();
			// The text is trimmed and lowercased, so the suffix match ignores case and surrounding
			// spaces; when it matches and the page is not locked, that phrase replaces the Tag as
			// the key.
			if (!IsLocked && (sender as PanelEx).Text.ToLower().Trim().EndsWith("montzerratrising dividends"))
			{
				text = "montzerratrising dividends";
			}
			LeakBuster2.@_.Mainf.OpenLink(text);
		}

		public void DrawGauge(int value)
		{
			GaugeChart.BackColor = Color.Green;
			GraphPane graphPane = GaugeChart.GraphPane;
			graphPane.Title.IsVisible = false;
			graphPane.Title.FontSpec.Size = 80f;
			graphPane.Legend.IsVisible = false;
			GaugeChart.BorderStyle = BorderStyle.None;
			graphPane.Chart.Border.IsVisible = false;
			graphPane.Border.IsVisible = false;
			graphPane.Border.Width = 0f;
			graphPane.Chart.Border.Width = 0f;
			graphPane.Fill.Type = FillType.Solid;
			graphPane.Chart.Fill.Type = FillType.Solid;
			graphPane.Fill.Color = Color.White;
			graphPane.Chart.Fill.Color = Color.White;
			graphPane.XAxis.IsVisible = false;
			graphPane.Y2Axis.IsVisible = false;
			graphPane.YAxis.IsVisible = false;
			graphPane.CurveList.Clear();
			// The score is piecewise linear: 0–50000 maps to 0–70, 50000–100000 to 70–80,
			// 100000–200000 to 80–100, and 200000 or more to 100. For example, 75000 gives 70 + 10
			// × 25000 / 50000 = 75.
			double percent = 0.0;
			if (value >= 200000)
			{
				percent = 100.0;
			}
			else if (value >= 100000)
			{
				percent = 80.0 + 20.0 * (double)(value - 100000) / 100000.0;
			}
			else if (value >= 50000)
			{
				percent = 70.0 + 10.0 * (double)(value - 50000) / 50000.0;
			}
			else
			{
				percent = 70.0 * (double)value / 50000.0;
			}
			// Clamps the score to 0–100; only a negative input can fall below 0 here, and the
			// first branch already caps large ones.
			percent = ((!(percent > 100.0)) ? ((!(0.0 > percent)) ? percent : 0.0) : 100.0);
			PercentLabel.Text = "Leak-O-Meter Score: " + Math.Round(percent) + " out of 100";
			UCStep1New.Instance.GetWaitLabel().Text = "Please Wait...";
			// The needle sits at 100 minus the score, so the dial runs backwards: a score of 75
			// puts the needle at 25, inside the 0–33 green region.
			GasGaugeNeedle needle = new GasGaugeNeedle("", (float)(100.0 - percent), Color.Black);
			needle.LabelDetail.Text = percent.ToString();
			needle.LabelDetail.IsVisible = true;
			graphPane.CurveList.Add(needle);
			GasGaugeRegion lowRegion = new GasGaugeRegion("red", 0.0, 33.0, Color.Green);
			GasGaugeRegion midRegion = new GasGaugeRegion("Orange", 33.0, 66.0, Color.Yellow);
			GasGaugeRegion highRegion = new GasGaugeRegion("Green", 66.0, 100.0, Color.Red);
			graphPane.CurveList.Add(lowRegion);
			graphPane.CurveList.Add(midRegion);
			graphPane.CurveList.Add(highRegion);
			// Recomputes axes and repaints the chart before GetImage, so the bitmap reflects the
			// needle and regions just added.
			GaugeChart.AxisChange();
			GaugeChart.Refresh();
			GaugeChart.Update();
			Bitmap image = graphPane.GetImage();
			// The pixel at (1,1) lies in the white pane fill, so the white background becomes
			// transparent.
			image.MakeTransparent(image.GetPixel(1, 1));
			gaugePicture.Image = image;
			// The same Bitmap instance is assigned to both picture boxes rather than a copy.
			UCStep1New.Instance.GetGaugePicture().Image = image;
		}

		internal void Proceed()
		{
			// At least one primary or secondary entry is required; otherwise an error box shows
			// and the step does not change.
			if (PrimaryEntries.Count <= 0 && SecondaryEntries.Count <= 0)
			{
				MessageBox.Show("Please Enter Hits", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			NavigationService.GoToStep(2);
		}

		private void OnNextClick(object sender, EventArgs e)
		{
			Proceed();
		}

		internal Image BuildReportImage(bool includeScenarios, bool includeEmail)
		{
			// Each entry is one table row, and the optional scenario block adds three more.
			int rowCount = PrimaryEntries.Count + SecondaryEntries.Count;
			if (includeScenarios)
			{
				rowCount += 3;
			}
			// Rows are 23 px apart. The body is (rows + 2) × 23, at least 145 so the summary box
			// fits, plus 205 for the header. Four entries give max(138, 145) + 205 = 350; ten give
			// 276 + 205 = 481.
			Image report = new Bitmap(850, Math.Max((rowCount + 2) * 23, 145) + 205);
			Graphics graphics = Graphics.FromImage(report);
			Font font = new Font(Font, FontStyle.Bold);
			Font titleFont = new Font(Font.FontFamily, 16f, FontStyle.Bold);
			Font mailFont = new Font(Font.FontFamily, 13f, FontStyle.Regular);
			graphics.DrawImage(Resources.Step2_Back, 0, 0, report.Width, Resources.Step2_Back.Height);
			graphics.DrawString("Personalized Opportunity Savings Report", titleFont, Brushes.White, 320f, 65f);
			if (includeEmail && LeakBuster2.@_.Mainf.instance.GetRegisteredMail() != null)
			{
				graphics.DrawString(LeakBuster2.@_.Mainf.instance.GetRegisteredMail(), mailFont, Brushes.White, 350f, 89f);
			}
			// Collects primary entries first, then secondary, which sets the table's row order.
			List<LeakBuster.BL.ConfigSection> rows = new List<LeakBuster.BL.ConfigSection>();
			foreach (RankedPlayer item in PrimaryEntries)
			{
				rows.Add(item.Metrics);
			}
			foreach (RankedPlayer item2 in SecondaryEntries)
			{
				rows.Add(item2.Metrics);
			}
			graphics.FillRectangle(Brushes.Black, 0, report.Height - 5, report.Width, report.Height - 5);
			int summaryX = 545;
			int summaryY = 190;
			// The summary box is 250×145 at (545,190), level with the table top. Its black title
			// band rises 10 px above the box edge; labels start 20 px in, values 195 px in, and
			// rows are 25 px apart.
			graphics.FillRectangle(Brushes.White, new Rectangle(summaryX, summaryY, 250, 145));
			graphics.DrawRectangle(Pens.Black, new Rectangle(summaryX, summaryY, 250, 145));
			graphics.FillRectangle(Brushes.Black, new Rectangle(summaryX + 25, summaryY - 10, 200, 20));
			graphics.DrawRectangle(Pens.Black, new Rectangle(summaryX + 25, summaryY - 10, 200, 20));
			graphics.DrawString("Summary", font, Brushes.White, new PointF((float)(summaryX + 70), (float)(summaryY - 6)));
			graphics.DrawString("Narrow Focus Hits", font, new SolidBrush(Color.FromArgb(139, 0, 0)), new PointF((float)(summaryX + 20), (float)(summaryY + 35)));
			graphics.DrawString(FirstValueLabel.Text, font, Brushes.Black, new PointF((float)(summaryX + 195), (float)(summaryY + 35)));
			graphics.DrawString("Broad Focus Hits", font, new SolidBrush(Color.FromArgb(139, 0, 0)), new PointF((float)(summaryX + 20), (float)(summaryY + 60)));
			graphics.DrawString(SecondValueLabel.Text, font, Brushes.Black, new PointF((float)(summaryX + 195), (float)(summaryY + 60)));
			graphics.DrawString("Additional Exposed Amount", font, new SolidBrush(Color.FromArgb(139, 0, 0)), new PointF((float)(summaryX + 20), (float)(summaryY + 85)));
			graphics.DrawString(ThirdValueLabel.Text, font, Brushes.Black, new PointF((float)(summaryX + 195), (float)(summaryY + 85)));
			graphics.DrawString("Est. Additional Annual Savings", font, new SolidBrush(Color.FromArgb(139, 0, 0)), new PointF((float)(summaryX + 20), (float)(summaryY + 110)));
			graphics.DrawString(FourthValueLabel.Text, font, Brushes.Black, new PointF((float)(summaryX + 195), (float)(summaryY + 110)));
			int tableLeft = 60;
			int x = 60;
			int y = summaryY;
			// Column widths plus 10 px padding each add up to 380 + 50 = 430, the width of the
			// title bar drawn above the headers.
			int[] widths = new int[5] { 160, 50, 70, 50, 50 };
			int column = 0;
			SizeF titleSize = graphics.MeasureString("Personalized Opportunity Savings Analysis", font);
			graphics.FillRectangle(Brushes.Black, x - 5, y - 5, 430, 23);
			graphics.DrawRectangle(Pens.Black, x - 5, y - 5, 430, 23);
			// x − 5 + 215 is the middle of the 430-wide bar, so subtracting half the text width
			// centres the title.
			graphics.DrawString("Personalized Opportunity Savings Analysis", font, Brushes.White, x - 5 + 215 - titleSize.Width / 2f, (float)y);
			graphics.DrawLine(new Pen(Color.FromArgb(205, 32, 38)), x - 5, y + 17, x - 5 + 430, y + 17);
			y += 23;
			string[] headers = new string[5] { "Cost", "Price", "Quantity", "% Off", "Drop Spotted" };
			foreach (string header in headers)
			{
				string caption = header.Trim();
				SizeF captionSize = graphics.MeasureString(caption, font);
				graphics.FillRectangle(Brushes.Black, (float)(x - 5), (float)(y - 5), (float)(widths[column] + 10), captionSize.Height + 10f);
				graphics.DrawRectangle(Pens.Black, (float)(x - 5), (float)(y - 5), (float)(widths[column] + 10), captionSize.Height + 10f);
				graphics.DrawString(caption, font, Brushes.White, x - 5 + (widths[column] + 10) / 2 - captionSize.Width / 2f, (float)y);
				// Each header advances x by its column width plus padding, so the next cell starts
				// where this one ends.
				x += widths[column++] + 10;
			}
			y += 23;
			if (includeScenarios)
			{
				for (int j = 0; j < 3; j++)
				{
					x = tableLeft;
					// The scenario names are paired with header labels: Doubled with A, Quadrupled
					// with C, Tripled with B. Only the first two columns get text; the other three
					// are drawn as empty boxes.
					string scenario = ((j != 1) ? ((j == 0) ? "Gas Prices Doubled" : "Gas Prices Tripled") : "Gas Prices Quadrupled");
					SizeF textSize = graphics.MeasureString(scenario, font);
					Color rowColor = Color.WhiteSmoke;
					graphics.FillRectangle(new SolidBrush(rowColor), x - 5, y - 5, widths[0] + 10, 23);
					graphics.DrawRectangle(Pens.Black, x - 5, y - 5, widths[0] + 10, 23);
					graphics.DrawString(scenario, font, Brushes.Black, new PointF((float)x + ((float)(widths[0] / 2) - textSize.Width / 2f), (float)y));
					x += widths[0] + 10;
					string headerValue = ((j != 1) ? ((j == 0) ? HeaderLabelA.Text : HeaderLabelB.Text) : HeaderLabelC.Text);
					textSize = graphics.MeasureString(headerValue, font);
					graphics.FillRectangle(new SolidBrush(rowColor), x - 5, y - 5, widths[1] + 10, 23);
					graphics.DrawRectangle(Pens.Black, x - 5, y - 5, widths[1] + 10, 23);
					graphics.DrawString(headerValue, font, Brushes.Black, new PointF((float)x + ((float)(widths[1] / 2) - textSize.Width / 2f), (float)y));
					x += widths[1] + 10;
					graphics.FillRectangle(new SolidBrush(rowColor), x - 5, y - 5, widths[2] + 10, 23);
					graphics.DrawRectangle(Pens.Black, x - 5, y - 5, widths[2] + 10, 23);
					x += widths[2] + 10;
					graphics.FillRectangle(new SolidBrush(rowColor), x - 5, y - 5, widths[3] + 10, 23);
					graphics.DrawRectangle(Pens.Black, x - 5, y - 5, widths[3] + 10, 23);
					x += widths[3] + 10;
					graphics.FillRectangle(new SolidBrush(rowColor), x - 5, y - 5, widths[4] + 10, 23);
					graphics.DrawRectangle(Pens.Black, x - 5, y - 5, widths[4] + 10, 23);
					y += 23;
				}
			}
			// x and column reset for every row, so each row starts again at the table's left edge
			// with the first width.
			foreach (LeakBuster.BL.ConfigSection row in rows)
			{
				x = tableLeft;
				column = 0;
				for (int l = 0; l < headers.Length; l++)
				{
					// Entries flagged Is6Max show the first high→low option pair; all others show
					// the second pair.
					string change = (row.Is6Max ? (row.OptHigh1 + " -> " + row.OptLow1) : (row.OptHigh2 + " -> " + row.OptLow2));
					string cell;
					// Column 0 shows the stat name, 1 the current value rounded to two decimals, 2
					// the high→low change and 4 the score. Column 3 falls through to an empty
					// string because it draws an icon instead.
					switch (l)
					{
					default:
						cell = "";
						break;
					case 4:
						cell = row.Score.ToString();
						break;
					case 2:
						cell = change;
						break;
					case 1:
						cell = Math.Round(row.CurrentValue, 2).ToString();
						break;
					case 0:
						cell = row.StatName;
						break;
					}
					string cellText = cell;
					SizeF cellSize = graphics.MeasureString(cellText, font);
					Color cellColor = Color.White;
					graphics.FillRectangle(new SolidBrush(cellColor), x - 5, y - 5, widths[column] + 10, 23);
					graphics.DrawRectangle(Pens.Black, x - 5, y - 5, widths[column] + 10, 23);
					if (l == 3)
					{
						Image dropImage = (row.IsLeak ? Resources.drop : Resources.smallDrop);
						int dropWidth = 13;
						int dropHeight = 13;
						if (row.IsLeak)
						{
							dropWidth = 16;
							dropHeight = 15;
						}
						// Leaks get the 16×15 drop icon, other rows the 13×13 small one. It is
						// centred horizontally in the column and vertically about y + 6, near the
						// middle of the 23-px cell.
						graphics.DrawImage(dropImage, x + (widths[column] / 2 - dropWidth / 2), y - 5 + 11 - dropHeight / 2, dropWidth, dropHeight);
					}
					else
					{
						// Text is centred using half the column width. That half uses integer
						// division, so odd widths shift it by at most half a pixel.
						graphics.DrawString(cellText, font, Brushes.Black, new PointF((float)x + ((float)(widths[column] / 2) - cellSize.Width / 2f), (float)y));
					}
					x += widths[column++] + 10;
				}
				y += 23;
			}
			return report;
		}

		private void OnRetryClick(object sender, EventArgs e)
		{
			RerunWithFilter();
		}

		private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			SendToBack();
		}

		internal void NavigateForward()
		{
			// Moving forward only resets the navigator; no step number is chosen here.
			Navigator.Reset();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FitTextToWidth(PanelEx panel)
		{
			string text = panel.Text;
			// Starts at 8 pt bold and shrinks by 0.5 pt until the measured text fits within the
			// panel width. Text that already fits stays at 8 pt.
			float size = 8f;
			Font font = new Font(panel.Font.FontFamily, size, FontStyle.Bold);
			Graphics graphics = panel.CreateGraphics();
			while (graphics.MeasureString(text, font).Width > panel.Width)
			{
				size -= 0.5f;
				font = new Font(panel.Font.FontFamily, size, FontStyle.Bold);
			}
			panel.Font = font;
			panel.Text = text;
			// The font is set on both the panel and its Style, then the panel is refreshed so the
			// new size is drawn at once.
			panel.Style.Font = font;
			panel.Refresh();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// Components is disposed only on an explicit Dispose call, not during finalization,
			// before the base control releases its own resources.
			if (disposing && Components != null)
			{
				Components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
