namespace LeakBuster2._5
{
    partial class FrmTestSimpleStep1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private StatPreviewForms.ReportPanel ucOldPayOptions;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucOldPayOptions = new StatPreviewForms.ReportPanel();
            this.SuspendLayout();
            //
            // ucOldPayOptions
            // 
            this.ucOldPayOptions.BackColor = System.Drawing.SystemColors.Control;
            this.ucOldPayOptions.Location = new System.Drawing.Point(49, 208);
            this.ucOldPayOptions.Name = "ucOldPayOptions";
            this.ucOldPayOptions.Size = new System.Drawing.Size(914, 156);
            this.ucOldPayOptions.TabIndex = 0;
            // 
            // FrmTestSimpleStep1
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1014, 494);
            this.Controls.Add(this.ucOldPayOptions);
            this.Name = "FrmTestSimpleStep1";
            this.Text = "FrmTestSimpleStep1";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
