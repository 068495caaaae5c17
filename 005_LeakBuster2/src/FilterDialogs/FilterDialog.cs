using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LeakBuster2._5;

namespace FilterDialogs
{
    /// <summary>
    /// The "run analysis" dialog of a step: the step's filter settings (edited through its
    /// DisplayOptions), the table size, the stake, and the step's run options.
    /// </summary>
    internal class FilterDialog : Form
    {
        private readonly DisplayOptions options;

        internal ComboBox TableSizeComboBox;
        private ComboBox stakeBox;
        private CheckBox generateGraphsBox;
        private CheckBox includeOffTableBox;
        private CheckBox offTableOnlyBox;
        private CheckBox excludeVillainBox;
        private Button settingsButton;
        private Button okButton;
        private Button cancelButton;

        internal FilterDialog(DisplayOptions options)
        {
            this.options = options;
            InitializeComponent();
            TableSizeComboBox.SelectedIndex = 0;
        }

        // null: every stake.
        internal Stake SelectedStake
        {
            get { return stakeBox.SelectedItem as Stake; }
        }

        internal bool GenerateGraphs
        {
            get { return generateGraphsBox.Checked; }
        }

        internal bool IncludeOffTableHands
        {
            get { return includeOffTableBox.Checked; }
        }

        internal bool OffTableOnly
        {
            get { return offTableOnlyBox.Checked; }
        }

        internal bool ExcludeVillain
        {
            get { return excludeVillainBox.Checked; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadStakes();
        }

        // When the stakes can't be read from the hand data, the error is reported and the dialog
        // ends as cancelled.
        private void LoadStakes()
        {
            stakeBox.Items.Clear();
            stakeBox.Items.Add("All stakes");
            try
            {
                foreach (Stake stake in Stake.GetAllStakes(options.AllDates, options.FromDate, options.ToDate, options.PlayerName, options.HandCount, TableSizeComboBox.SelectedIndex == 0))
                {
                    stakeBox.Items.Add(stake);
                }
            }
            catch (Exception ex)
            {
                Diagnostics2.ErrorReporter.Report(ex, "FilterDialog.LoadStakes");
                DialogResult = DialogResult.Cancel;
            }
            stakeBox.SelectedIndex = 0;
        }

        private void OnSettingsClick(object sender, EventArgs e)
        {
            if (options.ShowDialog(this) == DialogResult.OK)
            {
                LoadStakes();
            }
        }

        private void InitializeComponent()
        {
            this.TableSizeComboBox = new ComboBox();
            this.stakeBox = new ComboBox();
            this.generateGraphsBox = new CheckBox();
            this.includeOffTableBox = new CheckBox();
            this.offTableOnlyBox = new CheckBox();
            this.excludeVillainBox = new CheckBox();
            this.settingsButton = new Button();
            this.okButton = new Button();
            this.cancelButton = new Button();
            Label tableLabel = new Label();
            Label stakeLabel = new Label();
            this.SuspendLayout();
            tableLabel.Location = new Point(12, 15);
            tableLabel.Size = new Size(90, 20);
            tableLabel.Text = "Table size";
            this.TableSizeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.TableSizeComboBox.Items.AddRange(new object[] { "6-Max", "9-Max" });
            this.TableSizeComboBox.Location = new Point(108, 12);
            this.TableSizeComboBox.Size = new Size(180, 21);
            stakeLabel.Location = new Point(12, 42);
            stakeLabel.Size = new Size(90, 20);
            stakeLabel.Text = "Stake";
            this.stakeBox.DisplayMember = "NameAndCurrencyAndGameType";
            this.stakeBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.stakeBox.Location = new Point(108, 39);
            this.stakeBox.Size = new Size(180, 21);
            this.generateGraphsBox.Checked = true;
            this.generateGraphsBox.Location = new Point(108, 66);
            this.generateGraphsBox.Size = new Size(180, 20);
            this.generateGraphsBox.Text = "Generate graphs";
            this.includeOffTableBox.Location = new Point(108, 88);
            this.includeOffTableBox.Size = new Size(180, 20);
            this.includeOffTableBox.Text = "Include off-table hands";
            this.offTableOnlyBox.Location = new Point(108, 110);
            this.offTableOnlyBox.Size = new Size(180, 20);
            this.offTableOnlyBox.Text = "Off-table hands only";
            this.excludeVillainBox.Location = new Point(108, 132);
            this.excludeVillainBox.Size = new Size(180, 20);
            this.excludeVillainBox.Text = "Exclude villain";
            this.settingsButton.Location = new Point(12, 164);
            this.settingsButton.Size = new Size(75, 23);
            this.settingsButton.Text = "Settings...";
            this.settingsButton.Click += new EventHandler(this.OnSettingsClick);
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(132, 164);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(213, 164);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(300, 199);
            this.Controls.AddRange(new Control[] { tableLabel, this.TableSizeComboBox, stakeLabel, this.stakeBox, this.generateGraphsBox, this.includeOffTableBox, this.offTableOnlyBox, this.excludeVillainBox, this.settingsButton, this.okButton, this.cancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Run analysis";
            this.ResumeLayout(false);
        }
    }
}
