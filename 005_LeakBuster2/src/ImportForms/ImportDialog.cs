using System.Drawing;
using System.Windows.Forms;

namespace ImportForms
{
    /// <summary>
    /// Asks how many opponents the opponents view loads (OpponentCount) and the load's option (PrimaryOption).
    /// </summary>
    internal class ImportDialog : Form
    {
        private NumericUpDown countBox;
        private CheckBox optionBox;
        private Button okButton;
        private Button cancelButton;

        internal ImportDialog()
        {
            InitializeComponent();
        }

        internal bool PrimaryOption
        {
            get { return optionBox.Checked; }
        }

        /// <summary>
        /// Always within 1 to 1000, the spin box's range, and 10 unless the user changed it.
        /// </summary>
        internal int OpponentCount
        {
            get { return (int)countBox.Value; }
        }

        private void InitializeComponent()
        {
            this.countBox = new NumericUpDown();
            this.optionBox = new CheckBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            Label countLabel = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.countBox)).BeginInit();
            this.SuspendLayout();
            countLabel.Location = new Point(12, 15);
            countLabel.Size = new Size(90, 20);
            countLabel.Text = "Opponents";
            this.countBox.Location = new Point(108, 12);
            this.countBox.Minimum = 1;
            this.countBox.Maximum = 1000;
            this.countBox.Value = 10;
            this.countBox.Size = new Size(120, 20);
            this.optionBox.Location = new Point(108, 40);
            this.optionBox.Size = new Size(180, 20);
            this.optionBox.Text = "Option";
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(132, 72);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(213, 72);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(300, 107);
            this.Controls.AddRange(new Control[] { countLabel, this.countBox, this.optionBox, this.okButton, this.cancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Opponents";
            ((System.ComponentModel.ISupportInitialize)(this.countBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
