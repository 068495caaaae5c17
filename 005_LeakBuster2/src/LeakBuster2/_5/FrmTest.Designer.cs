namespace LeakBuster2._5
{
    partial class FrmTest
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private UCStep8 ucOldPayOptions;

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
            this.ucOldPayOptions = new LeakBuster2._5.UCStep8();
            this.SuspendLayout();
            // 
            // ucOldPayOptions
            // 
            this.ucOldPayOptions.BackColor = System.Drawing.Color.Gray;
            this.ucOldPayOptions.Location = new System.Drawing.Point(0, 0);
            this.ucOldPayOptions.Name = "ucOldPayOptions";
            this.ucOldPayOptions.Size = new System.Drawing.Size(933, 663);
            this.ucOldPayOptions.TabIndex = 0;
            // 
            // FrmTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(936, 264);
            this.Controls.Add(this.ucOldPayOptions);
            this.Name = "FrmTest";
            this.Text = "FrmTest";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmTest_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
