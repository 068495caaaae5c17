using System;
using System.Drawing;
using System.Windows.Forms;

namespace LeakBuster2._5
{
    /// <summary>
    /// Tells an unregistered user that the chosen analysis needs a licence.
    /// </summary>
    public class RegisterDialog : Form
    {
        private Label messageLabel;
        private Button okButton;

        public RegisterDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OK is the only result: the single button, also bound to Enter.
        /// </summary>
        private void InitializeComponent()
        {
            this.messageLabel = new Label();
            this.okButton = new Button();
            this.SuspendLayout();
            this.messageLabel.Location = new Point(12, 12);
            this.messageLabel.Size = new Size(336, 48);
            this.messageLabel.Text = "This analysis is available with a registered licence.";
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(273, 68);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.AcceptButton = this.okButton;
            this.ClientSize = new Size(360, 103);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Register";
            this.ResumeLayout(false);
        }
    }
}
