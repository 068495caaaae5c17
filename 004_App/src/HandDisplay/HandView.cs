/*
 * Shows one hand in a fixed-size panel: its title, a summary of its entries, two card pictures
 * when it has a notation, and a progress bar for its ratio. The ScoreCalculator in the hand field
 * is the shared state, and ShowName, UpdateEntries, UpdateProgress and RefreshView copy its values
 * into the controls. The edit button opens a dialog on that object together with the main form's
 * other active hands, then redraws the entries and asks the main form to reset all hands.
 */
using System;
using System.Windows.Forms;
using Scoring;
using HandEditing;
using HandFormatting;
using Bootstrap;
using SwhgXoAbe4fFDBcub5V;
using JaldaVio;
using System.Collections.Generic;
using CardImaging;
using EquityStatsUi;

namespace HandDisplay
{
    internal class HandView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Calculator whose values this view shows; SetHand and ResetHand replace it, while
        /// ShowName and the edit dialog change it in place.
        /// </summary>
        private ScoreCalculator hand;
        private string name;
        /// <summary>
        /// When false, EditButton_Click returns at once; SetEditable is the only place that changes
        /// it after construction.
        /// </summary>
        private bool editable;
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.PanelEx mainPanel;
        private DevComponents.DotNetBar.Controls.ProgressBarX progressBar;
        private System.Windows.Forms.Label nameLabel;
        private DevComponents.DotNetBar.PanelEx editButton;
        private System.Windows.Forms.Label entriesLabel;
        private DevComponents.DotNetBar.PanelEx statsButton;
        private System.Windows.Forms.PictureBox firstCardPicture;
        private System.Windows.Forms.PictureBox secondCardPicture;
        private System.Windows.Forms.ToolTip toolTip;
        internal ScoreCalculator GetHand()
        {
            return this.hand;
        }
        internal void SetHand(ScoreCalculator e)
        {
            this.hand = e;
            // ShowName writes the title back into the same object and also updates the label and
            // its tooltip.
            this.ShowName(this.hand.Title);
        }
        public HandView(string e)
        {
            StartupHelper.Initialize();
            this.hand = new ScoreCalculator();
            this.editable = true;
            this.InitializeComponent();
            this.ShowName(e);
        }

        /// <summary>
        /// Leaves the name label showing its initial designer text until ShowName or SetHand is
        /// called.
        /// </summary>
        public HandView()
        {
            StartupHelper.Initialize();
            this.hand = new ScoreCalculator();
            this.editable = true;
            this.InitializeComponent();
        }
        internal void ShowName(string e)
        {
            this.name = e;
            // Writing the title into the hand keeps a renamed view and its calculator in step.
            this.GetHand().Title = e;
            this.nameLabel.Text = e + StringTable.YRbBRh3si7(307464);
            this.toolTip.SetToolTip(this.nameLabel, e);
        }
        private void UpdateEntries()
        {
            // With no entries the unformatted entry string goes straight to the label; otherwise
            // it is formatted as a range and passed to Truncate first.
            if (this.GetHand().Entries.Count > 0)
            {
                this.entriesLabel.Text = CardHelper.Truncate(HandFormatter.FormatRange(this.GetHand().BuildEntryString(false, false)), -1);
                return;
            }
            this.entriesLabel.Text = this.GetHand().BuildEntryString(false, false);
        }
        internal void SetEditable(bool e)
        {
            this.editable = e;
        }
        private void EditButton_Click(object e, EventArgs o)
        {
            if (!this.editable)
            {
                return;
            }
            HandEditDialog dialog = new HandEditDialog();
            List<ScoreCalculator> source = FrmMain.Instance.GetActiveHands();
            // Removing this hand means the dialog receives only the other active hands.
            source.Remove(GetHand());
            dialog.SetHandToEdit(GetHand(), source);
            // ShowDialog blocks until the dialog closes, so UpdateEntries below already sees the
            // edits.
            dialog.ShowDialog(this.Parent);
            this.UpdateEntries();
            FrmMain.Instance.ResetHands(true);
        }
        private void Button_MouseEnter(object e, EventArgs o)
        {
            this.Cursor = Cursors.Hand;
        }
        private void Button_MouseLeave(object e, EventArgs o)
        {
            this.Cursor = Cursors.Default;
        }
        internal void ResetHand(bool e)
        {
            this.progressBar.Value = 0;
            this.progressBar.Text = "";
            this.SetStatsVisible(false);
            // True clears only the results; false also swaps in a fresh calculator that keeps the
            // title, clears the entries and hides the bar.
            if (e)
            {
                return;
            }
            string title = GetHand().Title;
            // SetHand first shows the fresh calculator's title, so the saved title is restored
            // afterwards; the label then has no suffix and the tooltip keeps the fresh title.
            SetHand(new ScoreCalculator());
            GetHand().Title = title;
            nameLabel.Text = title;
            entriesLabel.Text = "";
            progressBar.Hide();
        }
        internal void SetStatsVisible(bool e)
        {
            statsButton.Visible = e;
        }
        internal void LoadHand(ScoreCalculator e)
        {
            SetHand(e);
            nameLabel.Text = e.Title;
        }
        internal void UpdateProgress()
        {
            // A ratio of -1 means no result. Otherwise, for 47.256 the text is 47.26 plus a suffix
            // and the bar value is 47.
            if (GetHand().Ratio == -1d)
            {
                this.progressBar.Text = "";
                this.progressBar.Value = 0;
                this.progressBar.Hide();
                return;
            }
            this.progressBar.Show();
            this.progressBar.Text = Math.Round(GetHand().Ratio, 2).ToString() + StringTable.YRbBRh3si7(307470);
            this.progressBar.Value = (int)Math.Round(GetHand().Ratio);
        }
        internal void RefreshView()
        {
            this.UpdateEntries();
            this.ShowName(GetHand().Title);
            // Characters 0–1 of the notation pick the first card image and 2–3 the second, so a
            // notation needs at least four characters.
            if (GetHand().Notation != null)
            {
                firstCardPicture.Image = CardHelper.GetCardImage(GetHand().Notation.Substring(0, 2));
                secondCardPicture.Image = CardHelper.GetCardImage(GetHand().Notation.Substring(2, 2));
            }
            firstCardPicture.Visible = secondCardPicture.Visible = (GetHand().Notation != null);
        }
        private void StatsButton_Click(object e, EventArgs o)
        {
            // The count passed is the number of active hands minus this one.
            EquityStatsDialog dialog = new EquityStatsDialog((float)this.GetHand().Ratio, FrmMain.Instance.GetActiveHands().Count - 1);
            dialog.ShowDialog();
        }
        protected override void Dispose(bool e)
        {
            if (e && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(e);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainPanel = new DevComponents.DotNetBar.PanelEx();
            this.firstCardPicture = new System.Windows.Forms.PictureBox();
            this.secondCardPicture = new System.Windows.Forms.PictureBox();
            this.statsButton = new DevComponents.DotNetBar.PanelEx();
            this.entriesLabel = new System.Windows.Forms.Label();
            this.editButton = new DevComponents.DotNetBar.PanelEx();
            this.nameLabel = new System.Windows.Forms.Label();
            this.progressBar = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.firstCardPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondCardPicture)).BeginInit();
            this.SuspendLayout();
            this.mainPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.mainPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.mainPanel.Controls.Add(this.firstCardPicture);
            this.mainPanel.Controls.Add(this.secondCardPicture);
            this.mainPanel.Controls.Add(this.statsButton);
            this.mainPanel.Controls.Add(this.entriesLabel);
            this.mainPanel.Controls.Add(this.editButton);
            this.mainPanel.Controls.Add(this.nameLabel);
            this.mainPanel.Controls.Add(this.progressBar);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = StringTable.YRbBRh3si7(307476);
            this.mainPanel.Size = new System.Drawing.Size(359, 90);
            this.mainPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.mainPanel.Style.BackColor1.Color = System.Drawing.Color.FromArgb(19, 19, 19);
            this.mainPanel.Style.BackColor2.Color = System.Drawing.Color.DarkGray;
            this.mainPanel.Style.BackgroundImage = global::JaldaVio.Properties.Resources.btBack;
            this.mainPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.mainPanel.Style.BorderColor.Color = System.Drawing.Color.Black;
            this.mainPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedText;
            this.mainPanel.Style.GradientAngle = 30;
            this.mainPanel.TabIndex = 0;
            // 
            // firstCardPicture
            // 
            this.firstCardPicture.Image = global::JaldaVio.Properties.Resources.TwoOfHearts;
            this.firstCardPicture.Location = new System.Drawing.Point(213, 3);
            this.firstCardPicture.Name = StringTable.YRbBRh3si7(307496);
            this.firstCardPicture.Size = new System.Drawing.Size(18, 22);
            this.firstCardPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.firstCardPicture.TabIndex = 9;
            this.firstCardPicture.TabStop = false;
            this.firstCardPicture.Visible = false;
            // 
            // secondCardPicture
            // 
            this.secondCardPicture.Image = global::JaldaVio.Properties.Resources.TwoOfHearts;
            this.secondCardPicture.Location = new System.Drawing.Point(232, 3);
            this.secondCardPicture.Name = StringTable.YRbBRh3si7(307518);
            this.secondCardPicture.Size = new System.Drawing.Size(18, 22);
            this.secondCardPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.secondCardPicture.TabIndex = 8;
            this.secondCardPicture.TabStop = false;
            this.secondCardPicture.Visible = false;
            // 
            // statsButton
            // 
            this.statsButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.statsButton.CanvasColor = System.Drawing.SystemColors.Control;
            this.statsButton.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.statsButton.Font = new System.Drawing.Font(StringTable.YRbBRh3si7(307540), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statsButton.Location = new System.Drawing.Point(263, 7);
            this.statsButton.Name = StringTable.YRbBRh3si7(307584);
            this.statsButton.Size = new System.Drawing.Size(90, 14);
            this.statsButton.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.statsButton.Style.BackColor1.Color = System.Drawing.SystemColors.ControlDarkDark;
            this.statsButton.Style.BackColor2.Color = System.Drawing.Color.FromArgb(24, 19, 19);
            this.statsButton.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.statsButton.Style.BorderColor.Color = System.Drawing.Color.FromArgb(51, 0, 0);
            this.statsButton.Style.Font = new System.Drawing.Font(StringTable.YRbBRh3si7(307622), 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statsButton.Style.ForeColor.Color = System.Drawing.Color.White;
            this.statsButton.Style.GradientAngle = 90;
            this.statsButton.Style.MarginBottom = 3;
            this.statsButton.StyleMouseDown.Alignment = System.Drawing.StringAlignment.Center;
            this.statsButton.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            this.statsButton.StyleMouseOver.ForeColor.Color = System.Drawing.Color.Gainsboro;
            this.statsButton.TabIndex = 19;
            this.statsButton.Text = StringTable.YRbBRh3si7(307666);
            this.statsButton.Visible = false;
            this.statsButton.Click += new System.EventHandler(this.StatsButton_Click);
            this.statsButton.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            this.statsButton.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            // 
            // entriesLabel
            // 
            this.entriesLabel.AutoEllipsis = true;
            this.entriesLabel.Font = new System.Drawing.Font(StringTable.YRbBRh3si7(307704), 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.entriesLabel.ForeColor = System.Drawing.Color.White;
            this.entriesLabel.Location = new System.Drawing.Point(5, 28);
            this.entriesLabel.Name = StringTable.YRbBRh3si7(307748);
            this.entriesLabel.Size = new System.Drawing.Size(274, 26);
            this.entriesLabel.TabIndex = 19;
            // 
            // editButton
            // 
            this.editButton.CanvasColor = System.Drawing.SystemColors.Control;
            this.editButton.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.editButton.Font = new System.Drawing.Font(StringTable.YRbBRh3si7(307766), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editButton.Location = new System.Drawing.Point(82, 7);
            this.editButton.Name = StringTable.YRbBRh3si7(307810);
            this.editButton.Size = new System.Drawing.Size(50, 14);
            this.editButton.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.editButton.Style.BackColor1.Color = System.Drawing.SystemColors.ControlDarkDark;
            this.editButton.Style.BackColor2.Color = System.Drawing.Color.FromArgb(24, 19, 19);
            this.editButton.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.editButton.Style.BorderColor.Color = System.Drawing.Color.FromArgb(51, 0, 0);
            this.editButton.Style.Font = new System.Drawing.Font(StringTable.YRbBRh3si7(307828), 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editButton.Style.ForeColor.Color = System.Drawing.Color.White;
            this.editButton.Style.GradientAngle = 90;
            this.editButton.Style.MarginBottom = 3;
            this.editButton.StyleMouseDown.Alignment = System.Drawing.StringAlignment.Center;
            this.editButton.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            this.editButton.StyleMouseOver.ForeColor.Color = System.Drawing.Color.Gainsboro;
            this.editButton.TabIndex = 18;
            this.editButton.Text = StringTable.YRbBRh3si7(307872);
            this.editButton.Click += new System.EventHandler(this.EditButton_Click);
            this.editButton.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            this.editButton.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            // 
            // nameLabel
            // 
            this.nameLabel.AutoEllipsis = true;
            this.nameLabel.Font = new System.Drawing.Font(StringTable.YRbBRh3si7(307886), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nameLabel.ForeColor = System.Drawing.Color.White;
            this.nameLabel.Location = new System.Drawing.Point(5, 7);
            this.nameLabel.Name = StringTable.YRbBRh3si7(307930);
            this.nameLabel.Size = new System.Drawing.Size(71, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = StringTable.YRbBRh3si7(307958);
            // 
            // progressBar
            // 
            this.progressBar.BackgroundStyle.Class = "";
            this.progressBar.ChunkColor = System.Drawing.Color.Red;
            this.progressBar.ChunkColor2 = System.Drawing.Color.DarkRed;
            this.progressBar.Font = new System.Drawing.Font(StringTable.YRbBRh3si7(307980), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.progressBar.Location = new System.Drawing.Point(8, 57);
            this.progressBar.Name = StringTable.YRbBRh3si7(308024);
            this.progressBar.Size = new System.Drawing.Size(271, 23);
            this.progressBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.progressBar.TabIndex = 0;
            this.progressBar.TextVisible = true;
            this.progressBar.Visible = false;
            // 
            // HandView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainPanel);
            this.Name = StringTable.YRbBRh3si7(308044);
            this.Size = new System.Drawing.Size(359, 90);
            this.mainPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.firstCardPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondCardPicture)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
