using System.Drawing;
using System.Windows.Forms;

namespace HandAnalysis
{
    internal partial class HandAnalysisControl
    {
        // The selector index of the last view that loaded; a cancelled stake pick returns to it.
        private int lastLoadedIndex;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.TitleCaption = new ToggleButtons.ToggleButton();
            this.SubtitleCaption = new ToggleButtons.ToggleButton();
            this.Selector = new System.Windows.Forms.ComboBox();
            this.holeCardsPanel = new System.Windows.Forms.Panel();
            this.optionsGroup = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.ActionRadio = new System.Windows.Forms.RadioButton();
            this.RangeRadio = new System.Windows.Forms.RadioButton();
            this.ByStakeRadio = new System.Windows.Forms.RadioButton();
            this.ByPositionRadio = new System.Windows.Forms.RadioButton();
            this.ByHandRadio = new System.Windows.Forms.RadioButton();
            this.ByDayRadio = new System.Windows.Forms.RadioButton();
            this.ByMonthRadio = new System.Windows.Forms.RadioButton();
            this.ByYearRadio = new System.Windows.Forms.RadioButton();
            this.FilterRadio = new System.Windows.Forms.RadioButton();
            this.DepthRadio = new System.Windows.Forms.RadioButton();
            this.MonthlyRadio = new System.Windows.Forms.RadioButton();
            this.ViewRadio = new System.Windows.Forms.RadioButton();
            this.HeaderLabel = new System.Windows.Forms.Label();
            this.footerPanel = new System.Windows.Forms.Panel();
            this.CountLabel = new System.Windows.Forms.Label();
            this.NoteLabel = new System.Windows.Forms.Label();
            this.FooterLabel = new System.Windows.Forms.Label();
            this.comboGrid = new GridControls.ResultsGrid();
            this.RankColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IconColumnA = new System.Windows.Forms.DataGridViewImageColumn();
            this.ValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IconColumnB = new System.Windows.Forms.DataGridViewImageColumn();
            this.OddsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IconColumnC = new System.Windows.Forms.DataGridViewImageColumn();
            this.EquityColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IconColumnD = new System.Windows.Forms.DataGridViewImageColumn();
            this.StackColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PotColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PositionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RangeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ScoreColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TotalColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NoteColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IconColumnE = new System.Windows.Forms.DataGridViewImageColumn();
            this.HintColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.optionsGroup.SuspendLayout();
            this.footerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // TitleCaption: the filter
            // 
            this.TitleCaption.Location = new Point(5, 5);
            this.TitleCaption.Name = "TitleCaption";
            this.TitleCaption.Size = new Size(260, 25);
            this.TitleCaption.TabIndex = 0;
            this.TitleCaption.Text = "Filter";
            this.TitleCaption.UseVisualStyleBackColor = true;
            this.TitleCaption.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // Selector: table size or one stake
            // 
            this.Selector.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Selector.Items.AddRange(new object[] { "6-Max", "9-Max", "Off-Line" });
            this.Selector.Location = new Point(275, 7);
            this.Selector.Name = "Selector";
            this.Selector.Size = new Size(110, 21);
            this.Selector.TabIndex = 1;
            this.Selector.SelectedIndexChanged += new System.EventHandler(this.OnStakeSelectionChanged);
            // 
            // SubtitleCaption: the details
            // 
            this.SubtitleCaption.Location = new Point(395, 5);
            this.SubtitleCaption.Name = "SubtitleCaption";
            this.SubtitleCaption.Size = new Size(117, 25);
            this.SubtitleCaption.TabIndex = 2;
            this.SubtitleCaption.Text = "Details";
            this.SubtitleCaption.UseVisualStyleBackColor = true;
            this.SubtitleCaption.Visible = false;
            this.SubtitleCaption.Click += new System.EventHandler(this.OnDetailsClick);
            // 
            // holeCardsPanel: the 13 x 13 tiles of BuildTiles
            // 
            this.holeCardsPanel.Location = new Point(5, 35);
            this.holeCardsPanel.Name = "holeCardsPanel";
            this.holeCardsPanel.Size = new Size(507, 390);
            this.holeCardsPanel.TabIndex = 3;
            this.holeCardsPanel.Paint += new PaintEventHandler(this.PaintPanelBorder);
            // 
            // optionsGroup: situations 1-8 and 9-12
            // 
            RadioButton[] radios = { this.ActionRadio, this.RangeRadio, this.ByStakeRadio, this.ByPositionRadio, this.ByHandRadio, this.ByDayRadio, this.ByMonthRadio, this.ByYearRadio,
                this.FilterRadio, this.DepthRadio, this.MonthlyRadio, this.ViewRadio };
            for (int i = 0; i < radios.Length; i++)
            {
                // The handlers check and clear the radios themselves.
                radios[i].AutoCheck = false;
                radios[i].Location = new Point(8, 22 + i * 26 + (i >= 8 ? 12 : 0));
                radios[i].Size = new Size(220, 22);
                radios[i].TabIndex = i;
                radios[i].Text = GetPeriodLabel(i + 1);
                if (i < 8)
                    radios[i].Click += new System.EventHandler(this.OnStakeRadioChecked);
                else
                    radios[i].Click += new System.EventHandler(this.OnPeriodRadioChecked);
                this.optionsGroup.Controls.Add(radios[i]);
            }
            this.optionsGroup.Location = new Point(520, 35);
            this.optionsGroup.Name = "optionsGroup";
            this.optionsGroup.Size = new Size(240, 390);
            this.optionsGroup.TabIndex = 4;
            // 
            // HeaderLabel, footerPanel with CountLabel: the groupings of the situation
            // 
            this.HeaderLabel.Location = new Point(768, 35);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.Size = new Size(225, 18);
            this.CountLabel.AutoSize = true;
            this.CountLabel.MaximumSize = new Size(205, 0);
            this.CountLabel.Location = new Point(0, 0);
            this.CountLabel.Name = "CountLabel";
            this.footerPanel.AutoScroll = true;
            this.footerPanel.Controls.Add(this.CountLabel);
            this.footerPanel.Location = new Point(768, 55);
            this.footerPanel.Name = "footerPanel";
            this.footerPanel.Size = new Size(225, 370);
            this.footerPanel.TabIndex = 5;
            // 
            // NoteLabel and FooterLabel: the total of the situation
            // 
            this.NoteLabel.AutoSize = true;
            this.NoteLabel.Location = new Point(5, 432);
            this.NoteLabel.Name = "NoteLabel";
            this.NoteLabel.Visible = false;
            this.FooterLabel.AutoSize = true;
            this.FooterLabel.Font = new Font(this.Font, FontStyle.Bold);
            this.FooterLabel.Location = new Point(100, 432);
            this.FooterLabel.Name = "FooterLabel";
            this.FooterLabel.Visible = false;
            // 
            // comboGrid: the hands of a clicked tile, in FillHandGrid's column order
            // 
            SetColumn(this.RankColumn, "Date");
            SetColumn(this.NameColumn, "Game");
            SetColumn(this.IconColumnA, "Hand");
            SetColumn(this.ValueColumn, "");
            SetColumn(this.IconColumnB, "Flop");
            SetColumn(this.OddsColumn, "");
            SetColumn(this.IconColumnC, "Turn");
            SetColumn(this.EquityColumn, "");
            SetColumn(this.IconColumnD, "River");
            SetColumn(this.StackColumn, "");
            SetColumn(this.PotColumn, "$");
            this.PotColumn.Name = LocalText.StringTable.Get(751480);
            SetColumn(this.ActionColumn, "BB");
            SetColumn(this.PositionColumn, "EV Diff");
            SetColumn(this.RangeColumn, "Pos");
            SetColumn(this.ScoreColumn, "Facing Action");
            SetColumn(this.CountColumn, "Action");
            SetColumn(this.TotalColumn, "All-In");
            SetColumn(this.DetailColumn, "Equity");
            SetColumn(this.NoteColumn, "Winner");
            SetColumn(this.IconColumnE, "Cards");
            SetColumn(this.HintColumn, "Won");
            this.comboGrid.AllowUserToAddRows = false;
            this.comboGrid.AllowUserToDeleteRows = false;
            this.comboGrid.Columns.AddRange(new DataGridViewColumn[] { this.RankColumn, this.NameColumn, this.IconColumnA, this.ValueColumn, this.IconColumnB, this.OddsColumn,
                this.IconColumnC, this.EquityColumn, this.IconColumnD, this.StackColumn, this.PotColumn, this.ActionColumn, this.PositionColumn, this.RangeColumn,
                this.ScoreColumn, this.CountColumn, this.TotalColumn, this.DetailColumn, this.NoteColumn, this.IconColumnE, this.HintColumn });
            this.comboGrid.CustomStyle = true;
            this.comboGrid.DrawCustomHeaders = true;
            this.comboGrid.Location = new Point(5, 455);
            this.comboGrid.Name = "comboGrid";
            this.comboGrid.ReadOnly = true;
            this.comboGrid.Size = new Size(988, 240);
            this.comboGrid.TabIndex = 6;
            this.comboGrid.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.OnResultsCellClick);
            // 
            // HandAnalysisControl
            // 
            this.Controls.Add(this.TitleCaption);
            this.Controls.Add(this.Selector);
            this.Controls.Add(this.SubtitleCaption);
            this.Controls.Add(this.holeCardsPanel);
            this.Controls.Add(this.optionsGroup);
            this.Controls.Add(this.HeaderLabel);
            this.Controls.Add(this.footerPanel);
            this.Controls.Add(this.NoteLabel);
            this.Controls.Add(this.FooterLabel);
            this.Controls.Add(this.comboGrid);
            this.Name = "HandAnalysisControl";
            this.Size = new Size(1000, 700);
            this.Load += new System.EventHandler(this.OnBannerLoad);
            this.VisibleChanged += new System.EventHandler(this.OnPanelShown);
            this.optionsGroup.ResumeLayout(false);
            this.footerPanel.ResumeLayout(false);
            this.footerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private static void SetColumn(DataGridViewColumn column, string header)
        {
            column.HeaderText = header;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        #endregion
    }
}
