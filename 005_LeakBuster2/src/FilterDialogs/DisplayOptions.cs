using System;
using System.Drawing;
using System.Windows.Forms;

namespace FilterDialogs
{
    /// <summary>
    /// The filter settings of a step, and the dialog that edits them. The six values are the record
    /// that XmlStateStore saves with every result (UpsertSettingsRecord / ReadSettings): the game-type
    /// label the hands are selected by, all dates or the date range, the hand count, the option, and
    /// the dates. RangeText is the caption of the chosen range.
    /// </summary>
    internal class DisplayOptions : Form
    {
        internal static readonly string[] GameTypeLabels = { "1 Table NLHE", "1 Table PLO", "1 Table LHE", "1 Table 2-7 Trip", "1 Table Stud" };

        internal string PlayerName;
        internal bool AllDates;
        internal int HandCount;
        internal bool CashGamesOnly;
        internal DateTime FromDate;
        internal DateTime ToDate;
        internal string RangeText;

        private ComboBox gameTypeBox;
        private CheckBox allDatesBox;
        private NumericUpDown handCountBox;
        private CheckBox optionBox;
        private DateTimePicker fromPicker;
        private DateTimePicker toPicker;
        private Button okButton;
        private Button cancelButton;

        internal DisplayOptions()
            : this(true, true, true)
        {
        }

        internal DisplayOptions(string title, bool showCount, bool showOption)
            : this(true, showCount, showOption)
        {
            Text = title;
        }

        internal DisplayOptions(bool showDates, bool showCount, bool showOption)
        {
            InitializeComponent();
            fromPicker.Enabled = toPicker.Enabled = allDatesBox.Enabled = showDates;
            handCountBox.Enabled = showCount;
            optionBox.Enabled = showOption;
            Reset();
        }

        internal void Reset()
        {
            PlayerName = GameTypeLabels[0];
            AllDates = true;
            HandCount = 0;
            CashGamesOnly = false;
            ToDate = DateTime.Today;
            FromDate = ToDate.AddMonths(-1);
            RefreshRangeText();
        }

        internal void RefreshRangeText()
        {
            RangeText = AllDates ? "All dates" : FromDate.ToShortDateString() + " - " + ToDate.ToShortDateString();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            gameTypeBox.Text = PlayerName;
            allDatesBox.Checked = AllDates;
            handCountBox.Value = Math.Max(handCountBox.Minimum, Math.Min(handCountBox.Maximum, HandCount));
            optionBox.Checked = CashGamesOnly;
            fromPicker.Value = FromDate < fromPicker.MinDate ? DateTime.Today : FromDate;
            toPicker.Value = ToDate < toPicker.MinDate ? DateTime.Today : ToDate;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            PlayerName = gameTypeBox.Text;
            AllDates = allDatesBox.Checked;
            HandCount = (int)handCountBox.Value;
            CashGamesOnly = optionBox.Checked;
            FromDate = fromPicker.Value.Date;
            ToDate = toPicker.Value.Date;
            RefreshRangeText();
        }

        private void InitializeComponent()
        {
            this.gameTypeBox = new ComboBox();
            this.allDatesBox = new CheckBox();
            this.handCountBox = new NumericUpDown();
            this.optionBox = new CheckBox();
            this.fromPicker = new DateTimePicker();
            this.toPicker = new DateTimePicker();
            this.okButton = new Button();
            this.cancelButton = new Button();
            Label gameLabel = new Label();
            Label countLabel = new Label();
            Label fromLabel = new Label();
            Label toLabel = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.handCountBox)).BeginInit();
            this.SuspendLayout();
            gameLabel.Location = new Point(12, 15);
            gameLabel.Size = new Size(90, 20);
            gameLabel.Text = "Game type";
            this.gameTypeBox.Items.AddRange(GameTypeLabels);
            this.gameTypeBox.Location = new Point(108, 12);
            this.gameTypeBox.Size = new Size(180, 21);
            this.allDatesBox.Location = new Point(108, 40);
            this.allDatesBox.Size = new Size(180, 20);
            this.allDatesBox.Text = "All dates";
            fromLabel.Location = new Point(12, 69);
            fromLabel.Size = new Size(90, 20);
            fromLabel.Text = "From";
            this.fromPicker.Format = DateTimePickerFormat.Short;
            this.fromPicker.Location = new Point(108, 66);
            this.fromPicker.Size = new Size(180, 20);
            toLabel.Location = new Point(12, 95);
            toLabel.Size = new Size(90, 20);
            toLabel.Text = "To";
            this.toPicker.Format = DateTimePickerFormat.Short;
            this.toPicker.Location = new Point(108, 92);
            this.toPicker.Size = new Size(180, 20);
            countLabel.Location = new Point(12, 121);
            countLabel.Size = new Size(90, 20);
            countLabel.Text = "Hands (0: all)";
            this.handCountBox.Maximum = 10000000;
            this.handCountBox.Location = new Point(108, 118);
            this.handCountBox.Size = new Size(180, 20);
            this.optionBox.Location = new Point(108, 144);
            this.optionBox.Size = new Size(180, 20);
            this.optionBox.Text = "Option";
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(132, 176);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.OnOkClick);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(213, 176);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(300, 211);
            this.Controls.AddRange(new Control[] { gameLabel, this.gameTypeBox, this.allDatesBox, fromLabel, this.fromPicker, toLabel, this.toPicker, countLabel, this.handCountBox, this.optionBox, this.okButton, this.cancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Filter";
            ((System.ComponentModel.ISupportInitialize)(this.handCountBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
