using System.Windows.Forms;

namespace BestEquityPicker
{
    /// <summary>
    /// Asks how many players the "best N equities" view shows.
    /// </summary>
    internal class ValuePickerDialog : JaldaVio.FrmDPI
    {
        internal ValuePickerDialog()
        {
            InitializeComponent();
        }

        /// <summary>The number of best equities to show, as picked.</summary>
        internal int EqCountToShow
        {
            get { return (int)countPicker.Value; }
            // Values outside the picker's 1 to 9 range throw instead of being clamped.
            set { countPicker.Value = value; }
        }

        private void InitializeComponent()
        {
            this.countLabel = new System.Windows.Forms.Label();
            this.countPicker = new System.Windows.Forms.NumericUpDown();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.countPicker)).BeginInit();
            this.SuspendLayout();
            // 
            // countLabel
            // 
            this.countLabel.AutoSize = true;
            this.countLabel.Location = new System.Drawing.Point(12, 14);
            this.countLabel.Name = "countLabel";
            this.countLabel.Text = "Best equities to show:";
            // 
            // countPicker
            // 
            this.countPicker.Location = new System.Drawing.Point(140, 12);
            this.countPicker.Minimum = 1;
            this.countPicker.Maximum = 9;
            this.countPicker.Value = 3;
            this.countPicker.Name = "countPicker";
            this.countPicker.Size = new System.Drawing.Size(50, 20);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(34, 44);
            this.okButton.Name = "okButton";
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(115, 44);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Text = "Cancel";
            // 
            // ValuePickerDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(204, 80);
            this.Controls.Add(this.countLabel);
            this.Controls.Add(this.countPicker);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ValuePickerDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Best equities";
            ((System.ComponentModel.ISupportInitialize)(this.countPicker)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label countLabel;
        private System.Windows.Forms.NumericUpDown countPicker;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
