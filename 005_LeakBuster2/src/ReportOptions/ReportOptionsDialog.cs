using System.Drawing;
using System.Windows.Forms;

namespace ReportOptions
{
    /// <summary>
    /// The options of the report card (ReportPanel): the table size of a run without a chosen
    /// stake, and whether an entry's advice shows both directions (the extended view).
    /// </summary>
    internal class ReportOptionsDialog : Form
    {
        private CheckBox sixMaxBox;
        private CheckBox extendedBox;
        private Button okButton;
        private Button cancelButton;

        internal ReportOptionsDialog(bool showTableSize, bool extended, bool sixMax)
        {
            InitializeComponent();
            // A hidden box still keeps the passed value, so IsSixMax returns sixMax unchanged.
            sixMaxBox.Visible = showTableSize;
            extendedBox.Checked = extended;
            sixMaxBox.Checked = sixMax;
        }

        /// <summary>
        /// Reflects the box even after Cancel; the boxes are not reset on close.
        /// </summary>
        internal bool IsSixMax
        {
            get { return sixMaxBox.Checked; }
        }

        // The extended view.
        internal bool IsExtended
        {
            get { return extendedBox.Checked; }
        }

        private void InitializeComponent()
        {
            this.sixMaxBox = new CheckBox();
            this.extendedBox = new CheckBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            this.sixMaxBox.AutoSize = true;
            this.sixMaxBox.Location = new Point(12, 12);
            this.sixMaxBox.Text = "6-max tables";
            this.extendedBox.AutoSize = true;
            this.extendedBox.Location = new Point(12, 38);
            this.extendedBox.Text = "Show advice in both directions";
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(112, 70);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(193, 70);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(280, 105);
            this.Controls.AddRange(new Control[] { this.sixMaxBox, this.extendedBox, this.okButton, this.cancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
