/*
 * Builds the ranked-player report for the panel. The period combo box's Tag holds one player list
 * per period. OnPeriodChanged shows one of those lists, and GroupRows cuts each list down to its
 * leading leak or potential-leak players. RenderReport draws the cut lists as side-by-side tables
 * under a summary box on a 1080 pixel wide bitmap. IsLockedEntry checks an entry against
 * CategoryNames and the free stat names. ConfigureGrid rebuilds the history grid's columns. The
 * Tag must be set before the period handler, GroupRows or RenderReport runs.
 */
using LeakBuster2._5.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GradedStats;

namespace StatPreviewForms
{
  internal partial class ReportPanel : UserControl
  {
    /// <summary>
    /// Maps the combo box text to a list index by comparing it with five entries from
    /// LocalText.StringTable.jJvQsjMKLXY, and any other text gives index 5. The chosen list is
    /// shown and its first player is selected, or the display is cleared when the list is empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnPeriodChanged(object sender, EventArgs e)
    {
      if (this.periodComboBox.Tag == null)
        return;
      List<List<RankedPlayer>> periodLists = this.periodComboBox.Tag as List<List<RankedPlayer>>;
      int index = this.periodComboBox.Text.Equals(LocalText.StringTable.jJvQsjMKLXY(669432)) ? 0 : (this.periodComboBox.Text.Equals(LocalText.StringTable.jJvQsjMKLXY(669458)) ? 1 : (this.periodComboBox.Text.Equals(LocalText.StringTable.jJvQsjMKLXY(669480)) ? 2 : (this.periodComboBox.Text.Equals(LocalText.StringTable.jJvQsjMKLXY(669494)) ? 3 : (this.periodComboBox.Text.Equals(LocalText.StringTable.jJvQsjMKLXY(669510)) ? 4 : 5))));
      // For example, text matching none of the five entries gives index 5, which needs at least
      // six lists. With only five lists the method returns and leaves the display as it was.
      if (periodLists.Count <= index)
        return;
      List<RankedPlayer> players = periodLists[index];
      this.ShowEntries(players);
      if (players.Count > 0)
        this.SelectEntry(players[0], null);
      else
        this.ClearDisplay();
    }

    /// <summary>
    /// Returns one new list per Tag list, in the same order. Each holds only the players before the
    /// first one whose Metrics is neither IsLeak nor IsPotentialLeak. For flags leak, potential,
    /// none, leak, only the first two are kept. An empty input list still adds an empty output
    /// list, so positions stay aligned with CategoryNames.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private List<List<RankedPlayer>> GroupRows()
    {
      List<List<RankedPlayer>> source = new List<List<RankedPlayer>>();
      foreach (List<RankedPlayer> playerList in this.periodComboBox.Tag as List<List<RankedPlayer>>)
      {
        source.Add(new List<RankedPlayer>());
        foreach (RankedPlayer player in playerList)
        {
          if (player.Metrics.IsLeak || player.Metrics.IsPotentialLeak)
            source[source.Count - 1].Add(player);
          else
            break;
        }
      }
      return source;
    }

    /// <summary>
    /// Picks the first CategoryNames entry contained in the entry, ignoring case. With no match the
    /// index stays 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsLockedEntry(string entry)
    {
      int index = 0;
      for (int startIndex = 0; startIndex < CategoryNames.Length; ++startIndex)
      {
        string lower1 = CategoryNames[startIndex];
        string lower2 = entry.ToLower();
        if (lower2.Contains(lower1.ToLower()))
        {
          index = startIndex;
          break;
        }
      }
      bool result;
      // When Registered is set, result is false and the method returns true. When it is not set,
      // index 0 or 1 returns true only if the trimmed text before the separator is in
      // FreeStatNames, and a higher index returns false.
      if (!Licensing2.LicenseState.Registered)
      {
        if (index <= 1)
          result = !App.Lookup.GaugeResultPage.FreeStatNames.Contains(entry.Substring(0, entry.IndexOf(LocalText.StringTable.jJvQsjMKLXY(669526))).Trim());
        else
          result = true;
      }
      else
        result = false;
      // result holds the opposite of the answer, so the negation here gives the value described
      // above.
      return !result;
    }

    /// <summary>
    /// Draws the report on a new bitmap that is returned to the caller. It reads source[0] to
    /// source[5], so GroupRows must yield at least six lists.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal Image RenderReport(bool includeMail)
    {
      bool leftColumn = true;
      List<List<RankedPlayer>> source = this.GroupRows();
      // The height estimate pairs the lists by position, (0,1), (2,3) and (4,5), and counts the
      // longer list of each pair.
      int rowCount = Math.Max(source[0].Count, source[1].Count);
      rowCount += Math.Max(source[2].Count, source[3].Count);
      rowCount += Math.Max(source[4].Count, source[5].Count);
      int filledLists = 0;
      foreach (List<RankedPlayer> playerList in source)
      {
        if (playerList.Count > 0)
          ++filledLists;
      }
      int pairGap = 100;
      // Each row is 23 pixels, and the two extra rows cover a table's title and header. Example:
      // pairs with 3/1, 0/2 and 0/0 rows give rowCount 5, so bodyHeight is 7*23+100+200 = 461.
      // With any filled list it becomes 411, and the bitmap is 811 pixels tall.
      int bodyHeight = (rowCount + 2) * 23 + pairGap + 200;
      if (filledLists > 0)
      {
        bodyHeight -= pairGap;
        bodyHeight += 50;
      }
      Bitmap bitmap = new Bitmap(1080, 400 + bodyHeight);
      Graphics graphics = Graphics.FromImage(bitmap);
      Font textFont = new Font(this.Font, FontStyle.Bold);
      Font titleFont = new Font(this.Font.FontFamily, 16f, FontStyle.Bold);
      Font mailFont = new Font(this.Font.FontFamily, 13f, FontStyle.Regular);
      graphics.DrawImage(Resources.Step3_Back, 0, 0, Resources.Step3_Back.Width, Resources.Step3_Back.Height);
      string title = LocalText.StringTable.jJvQsjMKLXY(669532);
      // Centred on x = 540, half the bitmap width, by subtracting half the measured text width.
      // The mail line below is centred the same way, 24 pixels lower.
      graphics.DrawString(title, titleFont, Brushes.White, (float) (int) Math.Round(540.0 - (double) graphics.MeasureString(title, titleFont).Width / 2.0), 65f);
      if (includeMail)
      {
        string mail = LeakBuster2._.Mainf.instance.GetRegisteredMail();
        graphics.DrawString(mail, mailFont, Brushes.White, (float) (int) Math.Round(540.0 - (double) graphics.MeasureString(mail, mailFont).Width / 2.0), 89f);
      }
      // The summary box is 250x145 at x 415, so its centre is also 540. Its black 200x20 caption
      // bar overlaps the top edge by 10 pixels. The four dark red labels are spaced 25 pixels
      // apart, and each value is drawn at offset 195.
      int boxTop = 190;
      int boxLeft = 415;
      graphics.FillRectangle(Brushes.White, new Rectangle(boxLeft, boxTop, 250, 145));
      graphics.DrawRectangle(Pens.Black, new Rectangle(boxLeft, boxTop, 250, 145));
      graphics.FillRectangle(Brushes.Black, new Rectangle(boxLeft + 25, boxTop - 10, 200, 20));
      graphics.DrawRectangle(Pens.Black, new Rectangle(boxLeft + 25, boxTop - 10, 200, 20));
      graphics.DrawString(LocalText.StringTable.jJvQsjMKLXY(669568), textFont, Brushes.White, new PointF((float) (boxLeft + 70), (float) (boxTop - 6)));
      graphics.DrawString(LocalText.StringTable.jJvQsjMKLXY(669612), textFont, new SolidBrush(System.Drawing.Color.FromArgb(139, 0, 0)), new PointF((float) (boxLeft + 20), (float) (boxTop + 35)));
      graphics.DrawString(this.infoLabelOne.Text, textFont, Brushes.Black, new PointF((float) (boxLeft + 195), (float) (boxTop + 35)));
      graphics.DrawString(LocalText.StringTable.jJvQsjMKLXY(669648), textFont, new SolidBrush(System.Drawing.Color.FromArgb(139, 0, 0)), new PointF((float) (boxLeft + 20), (float) (boxTop + 60)));
      graphics.DrawString(this.infoLabelTwo.Text, textFont, Brushes.Black, new PointF((float) (boxLeft + 195), (float) (boxTop + 60)));
      graphics.DrawString(LocalText.StringTable.jJvQsjMKLXY(669704), textFont, new SolidBrush(System.Drawing.Color.FromArgb(139, 0, 0)), new PointF((float) (boxLeft + 20), (float) (boxTop + 85)));
      graphics.DrawString(this.infoLabelThree.Text, textFont, Brushes.Black, new PointF((float) (boxLeft + 195), (float) (boxTop + 85)));
      graphics.DrawString(LocalText.StringTable.jJvQsjMKLXY(669732), textFont, new SolidBrush(System.Drawing.Color.FromArgb(139, 0, 0)), new PointF((float) (boxLeft + 20), (float) (boxTop + 110)));
      graphics.DrawString(this.averageLabel.Text, textFont, Brushes.Black, new PointF((float) (boxLeft + 195), (float) (boxTop + 110)));
      // 190+180 = 370 puts the white rule 35 pixels below the box bottom at 335.
      int top = boxTop + 180;
      graphics.DrawLine(Pens.White, 0, top, bitmap.Width, top);
      int tableLeft = 60;
      int categoryIndex = 0;
      // leftColumn flips only for non-empty lists. Filled lists therefore alternate left and right
      // in order whatever their positions, while empty lists only advance categoryIndex.
      leftColumn = true;
      int pairTop = top + 45;
      bool firstTable = true;
      int pairBottom = 0;
      foreach (List<RankedPlayer> playerList in source)
      {
        if (playerList.Count == 0)
        {
          ++categoryIndex;
          continue;
        }
        int leftMargin = 70;
        // Left tables start at x 70 and right tables at x 590.
        tableLeft = leftColumn ? leftMargin : leftMargin + 520;
        // Only a table that starts a new left/right pair moves down, by pairGap from the bottom of the
        // taller table of the previous pair. The first table starts at pairTop, which is the line position plus 45.
        pairBottom = Math.Max(pairBottom, top);
        if (!firstTable && leftColumn)
          top = pairBottom + pairGap;
        else
          top = pairTop;
        firstTable = false;
        leftColumn = !leftColumn;
        pairTop = top;
        // categoryIndex counts every list, empty ones included, so a category name is matched to the
        // list's position.
        string categoryName = CategoryNames[categoryIndex++];
        graphics.FillRectangle(Brushes.Black, 0, bitmap.Height - 7, bitmap.Width, bitmap.Height - 7);
        int titleLeft = tableLeft;
        // The columns add up to 380, and the title bar width is 380+50 = 430. That matches the
        // five cells, each padded by 10 pixels.
        int[] columnWidths = new int[5]{ 160, 50, 70, 50, 50 };
        int width = columnWidths[0] + columnWidths[1] + columnWidths[2] + columnWidths[3] + columnWidths[4] + 50;
        SizeF titleSize = graphics.MeasureString(categoryName, textFont);
        graphics.FillRectangle(Brushes.Black, (float) (titleLeft - 5), (float) (top - 5), (float) width, titleSize.Height + 10f);
        graphics.DrawRectangle(Pens.Black, (float) (titleLeft - 5), (float) (top - 5), (float) width, titleSize.Height + 10f);
        // A red line runs 2 pixels above the bottom edge of the title bar.
        graphics.DrawLine(new Pen(System.Drawing.Color.FromArgb(208, 31, 37)), (float) (titleLeft - 5), (float) (top - 5) + titleSize.Height + 10f - 2f, (float) (titleLeft - 5 + width), (float) (top - 5) + titleSize.Height + 10f - 2f);
        graphics.DrawString(categoryName, textFont, Brushes.White, (float) (titleLeft - 5 + width / 2) - titleSize.Width / 2f, (float) top);
        // Moves top past the title bar, whose height depends on the measured font height.
        top += (int) (titleSize.Height + 10f);
        int cellLeft = tableLeft;
        string[] headers = new string[5]{ LocalText.StringTable.jJvQsjMKLXY(669764), LocalText.StringTable.jJvQsjMKLXY(669776), LocalText.StringTable.jJvQsjMKLXY(669790), LocalText.StringTable.jJvQsjMKLXY(669804), LocalText.StringTable.jJvQsjMKLXY(669820) };
        for (int index = 0; index < headers.Length; ++index)
        {
          SizeF headerSize = graphics.MeasureString(headers[index], textFont);
          graphics.FillRectangle(Brushes.Black, (float) (cellLeft - 5), (float) (top - 5), (float) (columnWidths[index] + 10), headerSize.Height + 10f);
          graphics.DrawRectangle(Pens.Black, (float) (cellLeft - 5), (float) (top - 5), (float) (columnWidths[index] + 10), headerSize.Height + 10f);
          // Header text is centred within the padded cell, which starts 5 pixels left of cellLeft.
          graphics.DrawString(headers[index], textFont, Brushes.White, (float) (cellLeft - 5 + (columnWidths[index] + 10) / 2) - headerSize.Width / 2f, (float) top);
          cellLeft += columnWidths[index] + 10;
        }
        // The header row always advances 23 pixels, whatever the measured header height.
        top += 23;
        foreach (RankedPlayer player in playerList)
        {
          LeakBuster.BL.ConfigSection metrics = player.Metrics;
          cellLeft = tableLeft;
          for (int index = 0; index < headers.Length; ++index)
          {
            // Column 2 shows one of two value pairs joined by a separator, chosen by Is6Max.
            string rangeText = metrics.Is6Max ? metrics.OptHigh1 + LocalText.StringTable.jJvQsjMKLXY(669844) + metrics.OptLow1 : metrics.OptHigh2 + LocalText.StringTable.jJvQsjMKLXY(669834) + metrics.OptLow2;
            string cellText;
            switch (index)
            {
              case 0:
                // This throws if StatName does not contain the separator, because IndexOf
                // returns -1 and Substring rejects a negative length.
                cellText = metrics.StatName.Substring(0, metrics.StatName.IndexOf(LocalText.StringTable.jJvQsjMKLXY(669854)));
                break;
              case 1:
                // CurrentValue is rounded to two decimals before it is formatted.
                cellText = Math.Round(metrics.CurrentValue, 2).ToString();
                break;
              case 2:
                cellText = rangeText;
                break;
              case 4:
                cellText = metrics.Score.ToString();
                break;
              // Column 3 has no text because it shows an icon instead.
              default:
                cellText = "";
                break;
            }
            SizeF textSize = graphics.MeasureString(cellText, textFont);
            System.Drawing.Color white = System.Drawing.Color.White;
            // Every cell box is 23 pixels tall, from top-5 to top+18, matching the 23 pixel row
            // step.
            graphics.FillRectangle(new SolidBrush(white), cellLeft - 5, top - 5, columnWidths[index] + 10, 23);
            graphics.DrawRectangle(Pens.Black, cellLeft - 5, top - 5, columnWidths[index] + 10, 23);
            // Column 3 draws an icon instead of text. The larger 16x15 image is used when
            // IsLeak is set, otherwise a 13x13 one, centred in the 23 pixel row.
            if (index != 3)
            {
              graphics.DrawString(cellText, textFont, Brushes.Black, new PointF((float) cellLeft + ((float) (columnWidths[index] / 2) - textSize.Width / 2f), (float) top));
            }
            else
            {
              Image drop = metrics.IsLeak ? Resources.drop : Resources.smallDrop;
              int iconWidth = 13;
              int iconHeight = 13;
              if (metrics.IsLeak)
              {
                iconWidth = 16;
                iconHeight = 15;
              }
              // For the 16x15 icon, x is cellLeft+25-8 = cellLeft+17 and y is top-5+11-7 = top-1.
              // The smaller icon sits at cellLeft+19 and top.
              graphics.DrawImage(drop, cellLeft + (columnWidths[index] / 2 - iconWidth / 2), top - 5 + 11 - iconHeight / 2, iconWidth, iconHeight);
            }
            cellLeft += columnWidths[index] + 10;
          }
          top += 23;
        }
      }
      return bitmap;
    }

    /// <summary>
    /// Replaces HistoryView with a new store, resets it and copies the default history grid style.
    /// It then clears the columns and adds twenty columns, each with a name and a header text from
    /// the string table.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ConfigureGrid()
    {
      this.HistoryView = new RunHistory.HistoryStore();
      this.HistoryView.ResetGrid();
      this.HistoryView.CopyStyleFrom(false, App.Lookup.GaugeResultPage.GridDefaults.HistoryView.Grid);
      this.HistoryView.Grid.Columns.Clear();
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(669888), LocalText.StringTable.jJvQsjMKLXY(669896));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(669942), LocalText.StringTable.jJvQsjMKLXY(669950));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(669972), LocalText.StringTable.jJvQsjMKLXY(669980));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670002), LocalText.StringTable.jJvQsjMKLXY(670010));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670032), LocalText.StringTable.jJvQsjMKLXY(670040));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670062), LocalText.StringTable.jJvQsjMKLXY(670070));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670092), LocalText.StringTable.jJvQsjMKLXY(670100));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670122), LocalText.StringTable.jJvQsjMKLXY(670130));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670152), LocalText.StringTable.jJvQsjMKLXY(670160));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670174), LocalText.StringTable.jJvQsjMKLXY(670184));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670198), LocalText.StringTable.jJvQsjMKLXY(670208));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670222), LocalText.StringTable.jJvQsjMKLXY(670232));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670246), LocalText.StringTable.jJvQsjMKLXY(670256));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670270), LocalText.StringTable.jJvQsjMKLXY(670280));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670294), LocalText.StringTable.jJvQsjMKLXY(670308));
      // Columns are found here by name, so the name must match one already added, which is why
      // each format is set right after its Add.
      this.HistoryView.Grid.Columns[LocalText.StringTable.jJvQsjMKLXY(670320)].DefaultCellStyle.Format = LocalText.StringTable.jJvQsjMKLXY(670334);
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670340), LocalText.StringTable.jJvQsjMKLXY(670354));
      this.HistoryView.Grid.Columns[LocalText.StringTable.jJvQsjMKLXY(670366)].DefaultCellStyle.Format = LocalText.StringTable.jJvQsjMKLXY(670380);
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670386), LocalText.StringTable.jJvQsjMKLXY(670396));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670410), LocalText.StringTable.jJvQsjMKLXY(670420));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670454), LocalText.StringTable.jJvQsjMKLXY(670464));
      this.HistoryView.Grid.Columns.Add(LocalText.StringTable.jJvQsjMKLXY(670478), LocalText.StringTable.jJvQsjMKLXY(670488));
      // Runs after every column exists so that all widths are fitted together.
      this.HistoryView.Grid.AutoResizeColumns();
    }

    /// <summary>
    /// Hides the notice group and moves the panel behind its siblings. ShowNotice shows the group
    /// again.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnNoticeLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      this.mainGroup.Hide();
      this.SendToBack();
    }

    /// <summary>
    /// Reloading is left entirely to StartStatsLoad.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnRefreshRequested(object sender, EventArgs e) => this.StartStatsLoad();

    /// <summary>
    /// Resets Filters and does not touch this panel's own state.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void RefreshHost() => Filters.Reset();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void ShowNotice() => this.mainGroup.Show();

    /// <summary>
    /// The designer components are disposed only on an explicit dispose, and the base class is
    /// always called.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }
  }
}
