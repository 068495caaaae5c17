using System;
using System.Drawing;
using System.Windows.Forms;

namespace LeakBuster2._5
{
    /// <summary>
    /// Shows the values of a licence that must move to the new licence server, before the registration
    /// form opens (LicenseChecker.CheckLicenseStatus). The serial is already on the clipboard.
    /// </summary>
    public class InfoMessage_NewLicenseServer : Form
    {
        private Label infoLabel;
        private Button okButton;

        public InfoMessage_NewLicenseServer(string licensedTo, string seats, string expires, string serial)
        {
            InitializeComponent();
            // Set after InitializeComponent creates the label; one value per line, in parameter
            // order, and a null value prints as empty.
            infoLabel.Text = string.Format("Licensed to: {0}\r\nSeats: {1}\r\nExpires: {2}\r\nSerial: {3}", licensedTo, seats, expires, serial);
        }

        private void InitializeComponent()
        {
            this.infoLabel = new Label();
            this.okButton = new Button();
            this.SuspendLayout();
            this.infoLabel.Location = new Point(12, 12);
            this.infoLabel.Size = new Size(356, 72);
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(293, 92);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.AcceptButton = this.okButton;
            this.ClientSize = new Size(380, 127);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "New licence server";
            this.ResumeLayout(false);
        }
    }
}
