/*
 * Shows an exception's text in a fixed-size error window and writes the same text to the error
 * log. ShowError builds the dialog from an exception and blocks until the user closes it. The
 * first constructor fills the disabled detail box with ex.ToString() and appends Source when
 * present. The copy link puts that same text on the clipboard.
 */
using System;
using System.Windows.Forms;


namespace ErrorReporting
{
    internal class ExceptionDialog : JaldaVio.FrmDPI
    {
        //constructor
        public ExceptionDialog(System.Exception ex)
        {
            InitializeComponent();
            // Any failure while formatting or logging is swallowed, so construction still
            // completes and ShowError can display the window.
            try
            {
                this.txtExceptionDetail.Text = ex.ToString();
                if (ex.Source != null)
                {
                    this.txtExceptionDetail.Text += "\r\nSource:\r\n" + ex.Source;
                }
                // Logging runs after Source is appended, so the log entry matches what the box
                // shows.
                ErrorLog.AddTempListNode(this.txtExceptionDetail.Text);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only overwrites the exception's Source with Msg; InitializeComponent is not called here,
        /// so no controls are created.
        /// </summary>
        public ExceptionDialog(System.Exception ex, string Msg)
        {
            ex.Source = Msg;
        }

        //show error window
        public static void ShowError(System.Exception ex)
        {
            ExceptionDialog ed = new ExceptionDialog(ex);
            ed.ShowDialog();
        }

        //copy messages to clipboard
        private void lblCopyMesage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Clipboard.SetText(this.txtExceptionDetail.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionDialog));
            this.lblCopyMesage = new System.Windows.Forms.LinkLabel();
            this.txtExceptionDetail = new System.Windows.Forms.RichTextBox();
            this.lblMoreInfo = new System.Windows.Forms.Label();
            this.lblExceptionOccurred = new System.Windows.Forms.Label();
            this.pcbCopyErrorMsg = new System.Windows.Forms.PictureBox();
            this.pcbIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pcbCopyErrorMsg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCopyMesage
            // 
            this.lblCopyMesage.AutoSize = true;
            this.lblCopyMesage.Location = new System.Drawing.Point(511, 199);
            this.lblCopyMesage.Name = "lblCopyMesage";
            this.lblCopyMesage.Size = new System.Drawing.Size(94, 13);
            this.lblCopyMesage.TabIndex = 9;
            this.lblCopyMesage.TabStop = true;
            this.lblCopyMesage.Text = "Copy error details";
            this.lblCopyMesage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCopyMesage_LinkClicked);
            // 
            // txtExceptionDetail
            // 
            this.txtExceptionDetail.Enabled = false;
            this.txtExceptionDetail.Location = new System.Drawing.Point(12, 77);
            this.txtExceptionDetail.Name = "txtExceptionDetail";
            this.txtExceptionDetail.Size = new System.Drawing.Size(593, 119);
            this.txtExceptionDetail.TabIndex = 8;
            this.txtExceptionDetail.Text = "";
            // 
            // lblMoreInfo
            // 
            this.lblMoreInfo.AutoSize = true;
            this.lblMoreInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMoreInfo.Location = new System.Drawing.Point(9, 61);
            this.lblMoreInfo.Name = "lblMoreInfo";
            this.lblMoreInfo.Size = new System.Drawing.Size(50, 13);
            this.lblMoreInfo.TabIndex = 7;
            this.lblMoreInfo.Text = "Details:";
            // 
            // lblExceptionOccurred
            // 
            this.lblExceptionOccurred.AutoSize = true;
            this.lblExceptionOccurred.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExceptionOccurred.Location = new System.Drawing.Point(50, 20);
            this.lblExceptionOccurred.Name = "lblExceptionOccurred";
            this.lblExceptionOccurred.Size = new System.Drawing.Size(499, 13);
            this.lblExceptionOccurred.TabIndex = 6;
            this.lblExceptionOccurred.Text = "An exception has occurred while processing, please help capture and report to mac" +
    "hine manufacturer.";
            // 
            // pcbCopyErrorMsg
            // 
            this.pcbCopyErrorMsg.Image = global::JaldaVio.Properties.Resources.copy;
            this.pcbCopyErrorMsg.Location = new System.Drawing.Point(494, 198);
            this.pcbCopyErrorMsg.Name = "pcbCopyErrorMsg";
            this.pcbCopyErrorMsg.Size = new System.Drawing.Size(16, 16);
            this.pcbCopyErrorMsg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pcbCopyErrorMsg.TabIndex = 10;
            this.pcbCopyErrorMsg.TabStop = false;
            // 
            // pcbIcon
            // 
            this.pcbIcon.Image = global::JaldaVio.Properties.Resources.stop_error1;
            this.pcbIcon.Location = new System.Drawing.Point(12, 12);
            this.pcbIcon.Name = "pcbIcon";
            this.pcbIcon.Size = new System.Drawing.Size(32, 32);
            this.pcbIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pcbIcon.TabIndex = 0;
            this.pcbIcon.TabStop = false;
            // 
            // ExceptionDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(613, 221);
            this.Controls.Add(this.pcbCopyErrorMsg);
            this.Controls.Add(this.lblCopyMesage);
            this.Controls.Add(this.txtExceptionDetail);
            this.Controls.Add(this.lblMoreInfo);
            this.Controls.Add(this.lblExceptionOccurred);
            this.Controls.Add(this.pcbIcon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExceptionDetail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Error report";
            ((System.ComponentModel.ISupportInitialize)(this.pcbCopyErrorMsg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pcbIcon;
        private System.Windows.Forms.LinkLabel lblCopyMesage;
        private System.Windows.Forms.RichTextBox txtExceptionDetail;
        private System.Windows.Forms.Label lblMoreInfo;
        private System.Windows.Forms.Label lblExceptionOccurred;
        private System.Windows.Forms.PictureBox pcbCopyErrorMsg;
    }
}
