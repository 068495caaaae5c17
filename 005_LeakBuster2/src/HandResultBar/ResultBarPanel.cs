/*
 * Draws a vertical thermometer of one table position's hands, with a colored bar segment and a
 * pair of clickable labels per hand. ShowHands or RequestRedraw stores the data, sets
 * _RedrawThermal and calls Refresh. The pictureBox1 Paint handler then runs UpdateLevel, which
 * rebuilds the labels and the bar's ColorList only on that flagged pass. Later paints only redraw
 * the tick lines. UpdateLevel also re-sorts _HandsOfCurrentPos through SortByBb100, and the
 * summary methods read the list in whatever order it then holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LeakBuster.BL;
using HandHistoryAnalysis;

namespace HandResultBar
{
    internal class ResultBarPanel : UserControl
    {
        public delegate void BarClickHandler(object sender, EventArgs e);
        public event BarClickHandler BarClicked;
        /// <summary>
        /// Hands shown for the current position. UpdateLevel replaces it with the SortByBb100
        /// result on every paint.
        /// </summary>
        private List<PlayerHandStats> _HandsOfCurrentPos;

        /// <summary>
        /// Set by ShowHands and RequestRedraw and cleared at the start of UpdateLevel, so exactly
        /// one paint after each request rebuilds the labels and colors.
        /// </summary>
        private bool _RedrawThermal;

        private IContainer components;
        private ColorBar.ColorBar colorBar1;
        private Panel panel1;
        private Label lblPosition;
        private PictureBox pictureBox1;
        private ColorBar.ColorBar thermalBar;
        private ToolTip toolTip1;

        /// <summary>
        /// Hands out the thermometer bar itself, which holds the per-hand ColorList built by
        /// UpdateLevel.
        /// </summary>
        internal ColorBar.ColorBar GetResultBar()
        {
            return thermalBar;
        }

        /// <summary>
        /// Any PositionType other than the six checked here leaves the label empty.
        /// </summary>
        public void ShowPositionName(PositionType pos)
        {
            string position = "";
            if (pos == PositionType.Cutoff)
                position = "CO";
            if (pos == PositionType.Button)
                position = "BTN";
            if (pos == PositionType.SmallBlind)
                position = "SB";
            if (pos == PositionType.BigBlind)
                position = "BB"; 
            if (pos == PositionType.EarlyPosition)
                position = "UTG";
            if (pos == PositionType.MiddlePosition)
                position = "MP";


            lblPosition.Text = position;
        }
        /// <summary>
        /// Scans from the start and stops at the first hand with a non-negative bb100Total, so only
        /// the leading run of losing entries is returned, capped at maxRecordsCount. The cap is
        /// checked after each add, so a cap of 0 never matches and the whole leading run comes
        /// back.
        /// </summary>
        internal List<DatabaseAccess.LookupHelper> BuildTopEntries(int maxRecordsCount)
        {
            var list = new List<DatabaseAccess.LookupHelper>();

            for (int i = 0; i < _HandsOfCurrentPos.Count; i++)
            {
                if (_HandsOfCurrentPos[i].bb100Total >= 0) break;
                var rec = new DatabaseAccess.LookupHelper(_HandsOfCurrentPos[i].holeCards);
                rec.Amount = Math.Round(_HandsOfCurrentPos[i].NetAmountWon, 2);
                rec.Index = _HandsOfCurrentPos[i].handCount;
                rec.Ratio = Math.Round(_HandsOfCurrentPos[i].bb100Total, 1);
                list.Add(rec);
                if (list.Count == maxRecordsCount) break;
            }
            return list;
        }

        /// <summary>
        /// Uses the same leading run of negative bb100Total entries as BuildTopEntries, but without
        /// a cap.
        /// </summary>
        internal double SumLeadingNetAmount()
        {
            double val = 0;
            for (int i = 0; i < _HandsOfCurrentPos.Count; i++)
            {
                if (_HandsOfCurrentPos[i].bb100Total >= 0) break;
                val += _HandsOfCurrentPos[i].NetAmountWon;
            }
            return val;
        }

        /// <summary>
        /// Averages bb100Total over the leading negative run, scaled by 100. Example: -0.5 and -1.5
        /// give -2 * 100 / 2 = -100. If the list is empty or its first entry is non-negative, this
        /// is 0/0 in double arithmetic and returns NaN.
        /// </summary>
        internal double AverageLeadingPercent()
        {
            double val = 0; int index = 0;
            for (int i = 0; i < _HandsOfCurrentPos.Count; i++)
            {
                if (_HandsOfCurrentPos[i].bb100Total >= 0) break;
                val += _HandsOfCurrentPos[i].bb100Total;
                index++;
            }
            return ((val*100) / index);
        }

        private void UpdateLevel(Graphics GraphicsObject)
        {
            thermalBar.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
            thermalBar.BorderStyle = BorderStyle.None;
            if (Utilities.DesignModeGuard.IsDesignMode(this))
                return;

            // The flag is copied and cleared before any drawing, so paints set off while labels
            // are added do not rebuild them again.
            bool redraw = _RedrawThermal;
            _RedrawThermal = false;
            bool removed = true;
            // Disposing a label takes it out of pictureBox1 and the indices shift, so the scan
            // restarts from the start. It repeats until a pass removes nothing. Every hand label
            // is removed, but lblPosition is kept.
            while (redraw && removed)
            {
                removed = false;
                for (int i = 0; i < pictureBox1.Controls.Count; i++)
                {
                    if (pictureBox1.Controls[i] is Label && !pictureBox1.Controls[i].Name.Equals("lblPosition"))
                    {
                        pictureBox1.Controls[i].Dispose();
                        removed = true;
                        break;
                    }
                }
            }

            int yOffset = 9;
            int leftRightMargin = 12;

            // x1 and x2 lie 9 px outside the bar's left and right edges. Tick marks are drawn from
            // each of them toward the bar, and the labels are placed from them.
            int x1 = thermalBar.Location.X - yOffset;
            int x2 = thermalBar.Location.X + thermalBar.Size.Width + yOffset;
            int stepY = 20;
            Pen GreyPen = new Pen(Brushes.Black, 2.0F);
            Font font3 = new Font(FontFamily.GenericSansSerif, 7.0F, FontStyle.Bold);


            if (redraw)
            {
                pictureBox1.BorderStyle = BorderStyle.None;
                if (_HandsOfCurrentPos.Count > 0)
                {
                    thermalBar.ColorList = new List<Color>();
                    thermalBar.Visible = true;
                }
                else
                {
                    thermalBar.ColorList = null;
                    thermalBar.Visible = false;
                }
            }

            // Spreads the hands evenly over the bar height minus 12 px at each end. Example:
            // height 585 with 6 hands gives (585 - 24) / 5 = 112 px per step. One hand uses half
            // of colorBar1's inner height instead.
            if (_HandsOfCurrentPos.Count != 1)
                stepY = (thermalBar.Height - leftRightMargin - leftRightMargin) / (_HandsOfCurrentPos.Count - 1);
            else
                stepY = (colorBar1.Height - leftRightMargin - leftRightMargin) / 2;

            // The first hand sits 10 px above the bar's bottom, and each later hand is stepY
            // higher.
            int x3 = thermalBar.Bottom - 10;
            _HandsOfCurrentPos = PlayerHandStats.SortByBb100(_HandsOfCurrentPos);

            foreach (PlayerHandStats rec in _HandsOfCurrentPos)
            {
                // Win rate per 100 from bb100Total and handCount. Example: bb100Total -3 over 150
                // hands gives -300 / 150 = -2. Zero hands yield 0.
                double calcWr = (rec.handCount == 0) ? 0 : Math.Round((rec.bb100Total * 100) / rec.handCount, 2);
                // UCHeader.ShowBB100 chooses whether colors and label text use this rate or the
                // rounded NetAmountWon.
                double winrate = (LeakBuster2._5.UCHeader.ShowBB100) ? calcWr : Math.Round(rec.NetAmountWon, 2);
                // Below 0 is red, 0 to 0.5 inclusive is yellow, and above 0.5 is green. ColorList
                // gets one entry per hand in drawing order on a redraw pass, so it is only non-null
                // after a redraw with hands.
                if (redraw)
                    if (winrate < 0)
                        thermalBar.ColorList.Add(Color.Red);
                    else
                        if (winrate >= 0 & winrate <= 0.5)
                            thermalBar.ColorList.Add(Color.Yellow);
                        else
                            thermalBar.ColorList.Add(Color.Green);

                GraphicsObject.DrawLine(GreyPen, x1, x3, x1 + yOffset, x3);
                GraphicsObject.DrawLine(GreyPen, x2 - yOffset, x3, x2, x3);

                GraphicsObject.MeasureString(rec.holeCards, font3);
                if (redraw)
                {
                    Label lbl = new Label();
                    lbl.Font = font3;
                    lbl.AutoSize = false;
                    lbl.Text = rec.holeCards;
                    lbl.Size = new Size(thermalBar.Left - yOffset, 14);
                    // The hole-cards label is centered vertically on the tick and placed to the
                    // left of the bar. The value label starts at x2, on the right.
                    lbl.Location = new Point(x1 - 30, x3 - lbl.Height / 2);
                    lbl.BackColor = Color.Transparent;
                    lbl.TextAlign = ContentAlignment.MiddleCenter;
                    GraphicsObject.MeasureString(calcWr.ToString(), font3);
                    Label lbl1 = new System.Windows.Forms.Label();
                    lbl1.Font = font3;
                    lbl1.AutoSize = false;
                    lbl1.Text = (LeakBuster2._5.UCHeader.ShowBB100) ? calcWr.ToString() : (Math.Round(rec.NetAmountWon, 2)).ToString();
                    lbl1.Location = new Point(x2, x3 - lbl.Height / 2);
                    // In bb/100 mode the tooltip shows the rate to one decimal with " / 100".
                    // Otherwise it shows NetAmountWon divided by 100 in "0.00" format.
                    toolTip1.SetToolTip(lbl1, (LeakBuster2._5.UCHeader.ShowBB100)
                        ? (Math.Round(calcWr, 1)).ToString() + " / 100"
                        : (Math.Round(rec.NetAmountWon / 100, 2)).ToString("0.00"));

                    // Uses the same thresholds as the bar colors, except that the 0 to 0.5 band is
                    // shown in black text.
                    if (winrate < 0)
                        lbl.ForeColor = lbl1.ForeColor = Color.Red;
                    else
                        if (winrate >= 0 & winrate <= 0.5)
                            lbl.ForeColor = lbl1.ForeColor = Color.Black;
                        else
                            lbl.ForeColor = lbl1.ForeColor = Color.Green;

                    lbl1.Size = new System.Drawing.Size(this.Width - thermalBar.Right - yOffset, 14);
                    lbl1.TextAlign = ContentAlignment.MiddleCenter;


                    // Both labels carry the hand record in Tag, so a BarClicked handler can read
                    // the clicked hand from the sender.
                    lbl.Tag = rec;
                    lbl1.Tag = rec;
                    lbl.MouseEnter += new System.EventHandler(lblName_MouseEnter);
                    lbl.MouseLeave += new System.EventHandler(lblName_MouseLeave);

                    lbl1.MouseEnter += new System.EventHandler(lblName_MouseEnter);
                    lbl1.MouseLeave += new System.EventHandler(lblName_MouseLeave);
                    lbl.MouseClick += new MouseEventHandler(lblName_Click);
                    lbl1.MouseClick += new MouseEventHandler(lblName_Click);

                    pictureBox1.Controls.Add(lbl);
                    pictureBox1.Controls.Add(lbl1);
                }
                x3 -= stepY;
            }
            if (redraw)
            {
                // ShowHands sets Value to 0 before the refresh. The redraw pass then fills the
                // thermometer to the maximum of 100.
                thermalBar.Value = 100;
                thermalBar.Smoothness = 4;
            }
        }

        /// <summary>
        /// Restores the 7 pt bold font that UpdateLevel gives every hand label.
        /// </summary>
        private void lblName_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
            (sender as Label).Font = new Font(FontFamily.GenericSansSerif, 7.0F, FontStyle.Bold);
        }

        /// <summary>
        /// Enlarges the hovered hand label to 9 pt and shows a hand cursor as a click cue.
        /// </summary>
        private void lblName_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            (sender as Label).Font = new Font(FontFamily.GenericSansSerif, 9.0F, FontStyle.Bold);
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // Any exception thrown while UpdateLevel builds labels or draws is discarded, so the
            // panel then paints without the failed parts.
            try
            {
                UpdateLevel(e.Graphics);
            }
            catch (Exception)
            {

            }
        }

        private void progressBar1_Load(object sender, EventArgs e)
        {
        }

        public ResultBarPanel()
        {
            _HandsOfCurrentPos = new List<PlayerHandStats>();
            InitializeComponent();

            _HandsOfCurrentPos = new List<PlayerHandStats>();


            thermalBar.BorderStyle = BorderStyle.None;
            thermalBar.Style = ColorBar.ColorBar.BarStyle.Thermometer;
            thermalBar.Visible = false;
        }


        /// <summary>
        /// Replaces the hand list by reference and requests one rebuild pass. Refresh paints at
        /// once, so the labels exist when this returns.
        /// </summary>
        public void ShowHands(PositionType pos, List<PlayerHandStats> allHands)
        {
            thermalBar.Value = 0;
            ShowPositionName(pos);
            _HandsOfCurrentPos = allHands;
            lblPosition.BringToFront();
            _RedrawThermal = true;
            this.Refresh();
        }

        /// <summary>
        /// Raises the control's own Click first and then BarClicked with the hand label as sender.
        /// </summary>
        private void lblName_Click(object sender, MouseEventArgs e)
        {
            base.OnClick(e);
            BarClicked(sender, e);
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            base.OnClick(e);
        }

        private void thermalBar1_Click(object sender, EventArgs e)
        {
            base.OnClick(e);
        }

        private void lblPosition_Click(object sender, EventArgs e)
        {
            base.OnClick(e);
        }

        /// <summary>
        /// Rebuilds labels and colors from the current list, for example after UCHeader.ShowBB100
        /// changes.
        /// </summary>
        internal void RequestRedraw()
        {
            _RedrawThermal = true;
            this.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// lblPosition is the only label the designer places inside pictureBox1. UpdateLevel's
        /// clearing loop spares it by its Name, so renaming it here would get it disposed on the
        /// next redraw.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.colorBar1 = new ColorBar.ColorBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.thermalBar = new ColorBar.ColorBar();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblPosition = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pictureBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // colorBar1
            // 
            this.colorBar1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.colorBar1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.colorBar1.ColorList = null;
            this.colorBar1.HeightThickness = 0.2F;
            this.colorBar1.Location = new System.Drawing.Point(49, 0);
            this.colorBar1.Maximum = 100;
            this.colorBar1.Minimum = 0;
            this.colorBar1.Name = "colorBar1";
            this.colorBar1.Orientation = ColorBar.ColorBar.enumOrientation.Vertical;
            this.colorBar1.Reversed = false;
            this.colorBar1.Size = new System.Drawing.Size(13, 221);
            this.colorBar1.Smoothness = 0;
            this.colorBar1.Style = ColorBar.ColorBar.BarStyle.Solid;
            this.colorBar1.TabIndex = 0;
            this.colorBar1.Value = 0;
            this.colorBar1.WidthThickness = 0.2F;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.thermalBar);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(96, 654);
            this.panel1.TabIndex = 4;
            // 
            // thermalBar
            // 
            this.thermalBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.thermalBar.BackColor = System.Drawing.SystemColors.ControlLight;
            this.thermalBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.thermalBar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.thermalBar.ColorList = null;
            this.thermalBar.HeightThickness = 0.1F;
            this.thermalBar.Location = new System.Drawing.Point(41, 16);
            this.thermalBar.Maximum = 100;
            this.thermalBar.Minimum = 0;
            this.thermalBar.Name = "thermalBar";
            this.thermalBar.Orientation = ColorBar.ColorBar.enumOrientation.Vertical;
            this.thermalBar.Reversed = false;
            this.thermalBar.Size = new System.Drawing.Size(14, 585);
            this.thermalBar.Smoothness = 0;
            this.thermalBar.Style = ColorBar.ColorBar.BarStyle.Thermometer;
            this.thermalBar.TabIndex = 5;
            this.thermalBar.Value = 0;
            this.thermalBar.WidthThickness = 0.1F;
            this.thermalBar.Load += new System.EventHandler(this.progressBar1_Load);
            this.thermalBar.Click += new System.EventHandler(this.thermalBar1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Controls.Add(this.lblPosition);
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = LeakBuster2._5.Properties.Resources.thermFinal;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(96, 654);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            // 
            // lblPosition
            // 
            this.lblPosition.BackColor = System.Drawing.Color.Transparent;
            this.lblPosition.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblPosition.Location = new System.Drawing.Point(21, 597);
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new System.Drawing.Size(54, 47);
            this.lblPosition.TabIndex = 4;
            this.lblPosition.Text = "";
            this.lblPosition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPosition.Click += new System.EventHandler(this.lblPosition_Click);
            // 
            // ResultBarPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panel1);
            this.Name = "ResultBarPanel";
            this.Size = new System.Drawing.Size(96, 654);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pictureBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
