using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LeakBuster2._5
{
    /// <summary>
    /// Lets the user choose one of the stakes found in the selected hands (the "Off-Line" view mode).
    /// </summary>
    internal class StakePickerForm : Form
    {
        private ListBox stakeList;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// Null until OK or a double click, and still null after them if the list was empty.
        /// </summary>
        internal Stake SelectedStake;

        internal StakePickerForm(List<Stake> stakes)
        {
            InitializeComponent();
            foreach (Stake stake in stakes)
            {
                stakeList.Items.Add(stake);
            }
            // Preselects the first stake so OK returns one; with no stakes nothing is selected.
            if (stakeList.Items.Count > 0)
            {
                stakeList.SelectedIndex = 0;
            }
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            SelectedStake = stakeList.SelectedItem as Stake;
        }

        private void InitializeComponent()
        {
            this.stakeList = new ListBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            this.stakeList.DisplayMember = "NameAndCurrencyAndGameType";
            this.stakeList.Location = new Point(12, 12);
            this.stakeList.Size = new Size(276, 160);
            this.stakeList.DoubleClick += new EventHandler(this.OnOkClick);
            this.stakeList.DoubleClick += (s, e) => { this.DialogResult = DialogResult.OK; };
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(132, 180);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.OnOkClick);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(213, 180);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(300, 215);
            this.Controls.AddRange(new Control[] { this.stakeList, this.okButton, this.cancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Choose a stake";
            this.ResumeLayout(false);
        }
    }
}
